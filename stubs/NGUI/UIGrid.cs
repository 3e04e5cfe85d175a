// Stand-in for the NGUI plug-in's UIGrid: lays its children out in a row, one cell apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>
	/// Laid out on waking, so a UICenterOnChild on the same object centres the laid-out children
	/// when it starts.
	/// </summary>
	void Awake()
	{
		Reposition();
	}

	/// <summary>
	/// The row runs to the right from the grid's origin; each child keeps its z.
	/// </summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			float z = child.localPosition.z;
			child.localPosition = new Vector3(cellWidth * i, 0f, z);
		}
	}
}
