/*
 * Fills the mission briefing panel each time it is enabled, using the current mission's data and
 * the player's progress. It shows the aircraft name, current rank, next rank, total XP and an
 * optional timer, then the three objective rows. When there is no current mission, the labels are
 * left as they were.
 */
using System;
using UnityEngine;

public class MissionBriefing : MonoBehaviour {
	
	public UILabel aircraftNameLabel;
	public UILabel titleLabel;
	public UILabel timerAmountLabel;
	public UILabel scoreAmountLabel;
	public UILabel descriptionLabel;
	public GameObject timerGroup;
	
	public ObjectiveListItem objective1;
	public ObjectiveListItem objective2;
	public ObjectiveListItem objective3;
	
	private void OnEnable() {
		
		Debug.Log("MissionBriefing > enabled, prepare data");
		MissionBase mission = GameRoot.Missions.currentMission;
		if (mission == null) {
			return;
		}
		MissionData data = mission.missionData;
		
		PlayerProgress progress = GameRoot.Missions.playerProgress;
		
		aircraftNameLabel.text = GameRoot.Language.GetDroneName(GameRoot.Missions.selectedDrone);
		
		titleLabel.text = progress.rank.title;
		descriptionLabel.text = String.Format("Complete these objectives to advance to {0}", progress.nextRank.title);
		
		scoreAmountLabel.text = data.totalXp.ToString("N0");
		// A timer of zero or less hides the whole timer group.
		if ( data.timer > 0) {
			timerGroup.SetActive(true);
			int seconds = data.timer;
			// Splits the seconds into m:ss; for example, 135 seconds gives 2 minutes and 15
			// remaining, shown as 2:15.
			int minutes = Mathf.FloorToInt(seconds / 60.0f);
			int remainingSeconds = Mathf.FloorToInt(seconds - minutes * 60);
						
			timerAmountLabel.text = String.Format("{0:0}:{1:00}", minutes, remainingSeconds);
		} else {
			timerGroup.SetActive(false);
		}
		
		Debug.Log("MissionBriefing > update objectives " + data.objectives.Length);
		// Reads exactly the first three objectives, so the data needs at least three entries.
		objective1.UpdateData(data.objectives[0]);
		objective2.UpdateData(data.objectives[1]);
		objective3.UpdateData(data.objectives[2]);
	}
}
