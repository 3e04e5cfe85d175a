/*
 * On click, gives the draggable panel momentum in the chosen direction, scaled by scrollPower. It
 * then recenters the panel if a UICenterOnChild is on the same object.
 */
using UnityEngine;

public class ScrollListButtonGeneric : MonoBehaviour 
{
	public enum ScrollDirection {
		ScrollUp,
		ScrollDown,
		ScrollLeft,
		ScrollRight
	};
	
	public UIDraggablePanel draggablePanel;
	public ScrollDirection scrollingDirection;
	public float scrollPower = 1f;
	
	void OnClick() {
		Vector3 scrollDir = Vector3.zero;
		switch (scrollingDirection) {
		// Momentum points opposite to the named direction; for example, ScrollDown uses
		// Vector3.up.
		case ScrollDirection.ScrollDown:
			scrollDir = Vector3.up;
			break;
		case ScrollDirection.ScrollLeft:
			scrollDir = Vector3.right;
			break;
		case ScrollDirection.ScrollRight:
			scrollDir = Vector3.left;
			break;
		case ScrollDirection.ScrollUp:
			scrollDir = Vector3.down;
			break;
		}
		draggablePanel.currentMomentum =  scrollDir * scrollPower;
		
		UICenterOnChild centerScript = draggablePanel.GetComponent<UICenterOnChild>();
		if (centerScript != null) {
			centerScript.Recenter();
		}
	}
}
