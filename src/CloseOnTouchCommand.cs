/*
 * Deactivates this widget's own game object when it is clicked.
 */
using UnityEngine;

public class CloseOnTouchCommand : MonoBehaviour
{
	void OnClick() {
		this.gameObject.SetActive(false);
	}
}
