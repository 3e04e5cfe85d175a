/*
 * Tracks the player's rank, experience and current mission, saved in PlayerPrefs under rank_idx
 * and exp, with the mission saved by MissionData. Ranks and objectives come from LanguageManager.
 * Leftover experience carries over on promotion. The mission timer is recomputed as the rank's
 * minutes in seconds.
 */
using UnityEngine;

public class PlayerProgress
{
	public PlayerRank rank;
	public PlayerRank nextRank;
	public int exp;
	public MissionData mission;

	public PlayerProgress () {
		LoadRank(0);
		exp = 0;
	}
	
	public void ResetProgress() {
		Debug.Log("PlayerProgress > reset");
		LoadRank(0);
		exp = 0;
		mission = null;
		GenerateMission();
		SaveProgress();
	}

	/// <summary>
	/// Promotes at most one rank per call. Starting at 0 with nextRank.exp 100, adding 250 leaves
	/// 150 after a single promotion.
	/// </summary>
	public void AddExp(int exp) {
		this.exp += exp;
		if (this.exp >= nextRank.exp) {
			PromoteRank();
		}
		SaveProgress();
	}
	
	private void PromoteRank() {
		Debug.Log("PlayerProgress > promote to " + nextRank.title + ", totalExp: " + exp);
		exp -= nextRank.exp;
		LoadRank(nextRank.idx);
		SaveProgress();
	}
	
	/// <summary>
	/// Also resets the current mission's timer to match the new rank.
	/// </summary>
	public void LoadRank(int rankIdx) {
		rank = LanguageManager.GetRankByIdx(rankIdx);
		if (mission != null) {
			mission.timer = rank.timer * 60;
		}
		// Index 13 is treated as the top rank, and is its own next rank.
		if (rankIdx != 13) {
			nextRank = LanguageManager.GetRankByIdx(rankIdx + 1);
		} else {
			nextRank = rank;
		}
	}
	
	/// <summary>
	/// Builds the fixed take-off, destroy and landing mission only when no mission exists yet.
	/// </summary>
	public void GenerateMission() {
		if (mission == null) {
			Debug.Log("PlayerProgress > create default mission");
			mission = new MissionData();
			mission.objectives[0] = LanguageManager.GetObjectiveByType(ObjectiveType.TakeOff, string.Empty);
			mission.objectives[1] = LanguageManager.GetObjectiveByType(ObjectiveType.Destroy, "SmallTarget");
			mission.objectives[2] = LanguageManager.GetObjectiveByType(ObjectiveType.Landing, string.Empty);
			mission.timer = rank.timer * 60;
			SaveProgress();
		}
	}
	
	/// <summary>
	/// Replaces all three objectives in place, so a mission must already exist.
	/// </summary>
	public void RegenerateMission() {
		mission.objectives[0] = LanguageManager.GenerateObjectiveForRank(rank, mission.objectives);
		mission.objectives[1] = LanguageManager.GenerateObjectiveForRank(rank, mission.objectives);
		mission.objectives[2] = LanguageManager.GenerateObjectiveForRank(rank, mission.objectives);
		mission.timer = rank.timer * 60;
		
		Debug.Log("PlayerProgress > generated new mission");
		Debug.Log("\t" + mission.objectives[0].ToString());
		Debug.Log("\t" + mission.objectives[1].ToString());
		Debug.Log("\t" + mission.objectives[2].ToString());
		
		SaveProgress();
	}
	
	public static PlayerProgress LoadProgress() {
		PlayerProgress prog = new PlayerProgress();
		// Without rank_idx, the default rank 0 progress is returned and the mission stays null
		// until GenerateMission runs.
		if (PlayerPrefs.HasKey("rank_idx")) {
			prog.LoadRank(PlayerPrefs.GetInt("rank_idx"));
			prog.exp = PlayerPrefs.GetInt("exp");
			Debug.Log("PlayerProgress > loaded player rank " + prog.rank + ", player xp " + prog.exp);
			
			prog.mission = MissionData.Load();
			// Replaces the saved timer with the rank's full duration.
			prog.mission.timer = prog.rank.timer * 60;
			prog.SaveProgress();
		}
		
		return prog;
	}
	
	public void SaveProgress() {
		PlayerPrefs.SetInt("rank_idx", this.rank.idx);
		PlayerPrefs.SetInt("exp", exp);
		if (mission != null) {
			mission.Save();
		}
	}
}
