// Stand-in for the NGUI plug-in's UIDraggablePanel: scrolls its content (its own transform) by the momentum it is given.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Movement still to apply to the content, in its parent's units. Applied whole in the next
	/// LateUpdate, unless a UICenterOnChild recenters first and uses it up.
	/// </summary>
	public Vector3 currentMomentum = Vector3.zero;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}

	void LateUpdate()
	{
		if (currentMomentum != Vector3.zero)
		{
			MoveRelative(currentMomentum);
			currentMomentum = Vector3.zero;
		}
	}
}
