// Stand-in for the NGUI plug-in's UISlider: holds a value in 0..1 and reports every change to onValueChange.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float val);

	public OnValueChange onValueChange;

	[SerializeField]
	float rawValue = 1f;

	/// <summary>
	/// Setting stores the value clamped to 0..1 and calls onValueChange with it.
	/// </summary>
	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (onValueChange != null)
				onValueChange(rawValue);
		}
	}
}
