// Stand-in for the NGUI plug-in's UIAnchor: keeps its object at a fraction of the screen size from the screen centre, in the UI root's pixel units.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	/// <summary>
	/// Offset from the screen centre as a fraction of the screen size: (0.25, 0) is a quarter of the
	/// screen width to the right.
	/// </summary>
	public Vector2 relativeOffset = Vector2.zero;

	void Update()
	{
		// The parent is taken to be the UI root at the screen centre, one unit a pixel.
		Vector3 pos = transform.localPosition;
		pos.x = relativeOffset.x * Screen.width;
		pos.y = relativeOffset.y * Screen.height;
		transform.localPosition = pos;
	}
}
