/*
 * Each frame copies the player's debug string into this object's GUIText.
 */
using UnityEngine;

public class DebugAirplane : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		var str = GameRoot.instance.player.GetDebugString();
		guiText.text = str;
	}
}
