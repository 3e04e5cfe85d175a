/*
 * When enabled, shows the finished mission's objectives and the XP earned, and says whether that
 * XP reaches the next rank. It then credits the XP and regenerates the mission.
 */
using UnityEngine;

public class MissionSuccessPanel : MonoBehaviour {

	public UILabel resultLabel;
	public UILabel newRankLabelMessage;
	public UILabel newRankLabel;
	
	public ObjectiveListItem objective1;
	public ObjectiveListItem objective2;
	public ObjectiveListItem objective3;

	
	private void OnEnable() {

		PlayerProgress progress = GameRoot.Missions.playerProgress;
		
		Debug.Log("MissionSuccessPanel > prepare success info");
		
		objective1.UpdateData(progress.mission.objectives[0]);
		objective2.UpdateData(progress.mission.objectives[1]);
		objective3.UpdateData(progress.mission.objectives[2]);
		
		int earnedXp = progress.mission.totalXp;
		int needXp = progress.nextRank.exp;
		
		resultLabel.text = string.Format(GameRoot.Language.GetString(Strings.MissionSuccessLabel), earnedXp);
		newRankLabel.text = progress.nextRank.title;

		// Compares against the XP held before crediting; for example, 400 needed, 300 earned and
		// 50 held leaves 50 still needed.
		if ( needXp <= earnedXp + progress.exp) {
			newRankLabelMessage.text = GameRoot.Language.GetString(Strings.NextRankLabel);
		} else {
			newRankLabelMessage.text = string.Format(GameRoot.Language.GetString(Strings.NeedExpLabel), (needXp - earnedXp - progress.exp).ToString("F0"));
		}
		
		// The rank lines are hidden when the next rank is the same object as the current one.
		if (progress.rank == progress.nextRank) {
			newRankLabelMessage.gameObject.SetActive(false);
			newRankLabel.gameObject.SetActive(false);
		} else {
			newRankLabelMessage.gameObject.SetActive(true);
			newRankLabel.gameObject.SetActive(true);
		}
		
		// These calls run last, after every label has already read progress.exp, nextRank and
		// mission.
		progress.AddExp(earnedXp);
		progress.RegenerateMission();
	}
}
