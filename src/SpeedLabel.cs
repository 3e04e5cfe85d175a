/*
 * Rewrites the attached label every frame with the player's speed in knots, rounded to whole
 * numbers with group separators.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SpeedLabel : MonoBehaviour {
	private UILabel _label;
	
	private void Awake() {
		_label = GetComponent<UILabel>();
	}
	
	private void Update() {
		_label.text = "Spd: " + GameRoot.Player.speedKnots.ToString( "N0") + " kts";
	}
}
