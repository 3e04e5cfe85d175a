// Stand-in for the NGUI plug-in's UIGrid: lays its children out in a row or a column, one cell apart, optionally sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;

	/// <summary>
	/// Laid out on waking, so a UICenterOnChild on the same object centres the laid-out children
	/// when it starts.
	/// </summary>
	void Awake()
	{
		Reposition();
	}

	/// <summary>
	/// A row runs to the right from the grid's origin, a column downwards; each child keeps its z.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			children.Add(transform.GetChild(i));

		if (sorted)
			children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		for (int i = 0; i < children.Count; i++)
		{
			Transform child = children[i];
			float z = child.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
				child.localPosition = new Vector3(cellWidth * i, 0f, z);
			else
				child.localPosition = new Vector3(0f, -cellHeight * i, z);
		}
	}
}
