/*
 * Every physics step writes the mission's remaining time into the child label as minutes and
 * two-digit seconds.
 */
using UnityEngine;

public class TimerLabel : MonoBehaviour {
	private UILabel _label;
	
	private void Start() {
		_label = GetComponentInChildren<UILabel>();
	}
	
	private void FixedUpdate() {
		var timeF = GameRoot.Missions.timeLeft;
		var minutes = Mathf.FloorToInt( timeF / 60.0f );
		// Example: 125.7 s gives 2 minutes and floor(5.7) = 5 seconds, shown as "2:05".
		var seconds = Mathf.FloorToInt( timeF - minutes * 60 );
		_label.text = string.Format( "{0:0}:{1:00}", minutes, seconds );
	}
}
