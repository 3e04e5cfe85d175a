/*
 * Toggles the camera manager's follow mode when the attached UI element is clicked.
 */
using UnityEngine;

public class SwitchCameraCommand : MonoBehaviour {
	
	private void OnClick() {
		GameRoot.Cameras.SwitchFollowMode();
	}
}
