/*
 * Starts the mission through GameRoot when this widget is clicked.
 */
using UnityEngine;

public class PlayMissionCommand : MonoBehaviour 
{
	void OnClick() {
		GameRoot.StartMission();
	}
}
