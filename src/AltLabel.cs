/*
 * Rewrites the attached label every frame with the player's altitude, using group separators and
 * no decimals.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class AltLabel : MonoBehaviour {
	private UILabel _label;

	private void Awake() {
		_label = GetComponent<UILabel>();
	}
	
	private void Update() {
		_label.text = "Alt: " + GameRoot.Player.altitude.ToString( "N0") + " m.";
	}
}
