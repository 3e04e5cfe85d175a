/*
 * Resets all player progress once the widget has been held for three seconds, then shows the
 * confirmation overlay.
 */
using UnityEngine;

public class ResetProgressCommand : MonoBehaviour
{
	public GameObject resetCompleteOverlay;
	
	private float _holdTime;
	private bool _isHolding;
	
	void Update() {
		if (_isHolding) {
			// Both the start and the check use Time.fixedTime, so the three seconds follow game
			// time.
			if (Time.fixedTime - _holdTime >= 3f) {
				GameRoot.Missions.playerProgress.ResetProgress();
				resetCompleteOverlay.SetActive(true);
			}
		}
	}
	
	void OnPress(bool hold) {
		if (hold) {
			_isHolding = true;
			_holdTime = Time.fixedTime;
		} else {
			_isHolding = false;
		}
	}
}
