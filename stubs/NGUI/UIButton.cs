// Stand-in for the NGUI plug-in's UIButton: holds the object its hover and press tints go to (the tints are visual only and not rebuilt).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null)
			tweenTarget = gameObject;
	}
}
