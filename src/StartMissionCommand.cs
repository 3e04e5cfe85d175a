/*
 * Starts the mission through GameRoot when the attached UI element receives a click.
 */
using UnityEngine;

public class StartMissionCommand : MonoBehaviour {
	
	private void OnClick() {
		Debug.Log("Start mission now!");
		GameRoot.StartMission();
	}
}
