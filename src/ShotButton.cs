/*
 * Photo button. While it is held, FixedUpdate lowers the photo camera from 1800 to 1500 over three
 * seconds and mirrors the progress in the GUI slider. Reaching the end releases the button and
 * asks the missions to take a screenshot. Releasing early restores the follow camera and hides the
 * photo panel.
 */
using UnityEngine;

public class ShotButton : MonoBehaviour {
	private const float StartCameraHeight = 1800;
	private const float EndCameraHeight = 1500;
	private const float ShotTime = 3f;
	
	private bool _isPressed;
	private Camera _camera ;
	private float _progress;
	
	private void Start() {
		_camera = GameRoot.Cameras.photo;
	}
	
	private void FixedUpdate() {
		if (_isPressed) {
			// Example: with a step of 0.02 s, each step adds about 0.0067, so progress reaches 1
			// after about 150 steps.
			_progress += Time.deltaTime / ShotTime;
			// Clamping makes progress land exactly on 1, which the equality check below relies on.
			_progress = Mathf.Min( _progress, 1f);
			// Linear interpolation: at progress 0.5 the height is 1800 - 300 * 0.5 = 1650.
			var camHeight = StartCameraHeight + (EndCameraHeight - StartCameraHeight) * _progress ;
			
			Debug.Log("Photo progress: " + _progress );

			var pos = _camera.transform.position;
			pos.y = camHeight;
			_camera.transform.position = pos;
			
			GameRoot.Gui.photoProgress.sliderValue = _progress;

			if (_progress == 1f) {
				OnPress(false);
				GameRoot.Missions.TakeScreenShot();
			}
		}
	}
	
	private void OnPress(bool isDown) {
		_isPressed = isDown;
		
		if (isDown) {
			GameRoot.ActivateSpyCamera(true);
			GameRoot.Gui.ShowPhotoPanel();
			
			var pos = _camera.transform.position;
			pos.y = StartCameraHeight;
			_camera.transform.position = pos;
			_progress = 0;
		}else {
			GameRoot.ActivateSpyCamera(false);
			GameRoot.Gui.HidePhotoPanel();
		}
	}
}
