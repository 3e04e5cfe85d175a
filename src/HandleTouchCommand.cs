/*
 * While the widget is held, aims the player's machine gun every frame at the pointer's viewport
 * position, and clears the aim on release. Mouse button 0 takes priority over the first touch.
 */
using UnityEngine;

public class HandleTouchCommand : MonoBehaviour 
{
	private bool _pressed;
	void Update() {
		if (_pressed) {
			if (Camera.main != null) {
				Vector3 scrPos = Vector3.zero;
				if (Input.GetMouseButton(0)) {
					scrPos = Input.mousePosition;
				} else if (Input.touchCount > 0) {
					Vector2 touchPos = Input.GetTouch(0).position;
					scrPos.x = touchPos.x;
					scrPos.y = touchPos.y;
				}
				scrPos = Camera.main.ScreenToViewportPoint(scrPos);
				GameRoot.Player.TargetMachineGun(scrPos);
			}
		}
	}
	
	void OnPress(bool pressed) {
		// Only a release that follows a press clears the target.
		if (_pressed && !pressed) {
			GameRoot.Player.ResetMachineGunTarget();
		}
		_pressed = pressed;
	}
	
	void OnEnable() {
		_pressed = false;
	}
	
	void OnDisable() {
		_pressed = false;
	}
}
