/*
 * Tracks whether the button is held, from its press events, and clears the flag on enable and
 * disable so a hidden button never reads as held.
 */
using UnityEngine;

public class SteeringButton : MonoBehaviour {
	
	private bool _isDown;

	private void OnPress( bool isDown) {
		_isDown = isDown;
	}
	
	public bool isDown { get { return _isDown; } }
	
	private void OnEnable() {
		_isDown = false;
	}
	
	private void OnDisable() {
		_isDown = false;
	}
}
