/*
 * Replays the mission through GameRoot when this widget is clicked.
 */
using UnityEngine;

public class ReplayMissionCommand : MonoBehaviour
{
	public ReplayMissionCommand()
	{}
	
	void OnClick() {
		GameRoot.ReplayMission();
	}
}
