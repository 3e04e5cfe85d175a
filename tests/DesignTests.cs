using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>gamedesign.xml through the game's own code: ranks, promotion and mission generation.</summary>
public class DesignTests : EngineTest {
	readonly GameDesignData design;

	public DesignTests() {
		Engine.Build(() => {
			// GameRoot stays inactive (no Awake): only its language reference is used here.
			GameObject root = new GameObject("root");
			root.SetActive(false);
			GameRoot.instance = root.AddComponent<GameRoot>();
			GameRoot.instance.language = new GameObject("lang").AddComponent<LanguageManager>();
		});
		design = GameRoot.Language.gameDesign;
		Random.seed = 7;
	}

	[Fact]
	public void PromotionCarriesSurplusUpToTheTopRank() {
		PlayerProgress progress = new PlayerProgress();
		progress.GenerateMission();
		Assert.DoesNotContain(null, progress.mission.objectives);

		progress.AddExp(progress.nextRank.exp - 1);
		Assert.Equal(0, progress.rank.idx);
		progress.AddExp(3);
		Assert.Equal(1, progress.rank.idx);
		Assert.Equal(2, progress.exp);
		Assert.Equal(2, PlayerPrefs.GetInt("exp"));
		Assert.Equal(1, PlayerPrefs.GetInt("rank_idx"));

		while (progress.rank.idx < 13) {
			int idx = progress.rank.idx;
			progress.AddExp(progress.nextRank.exp);
			Assert.Equal(idx + 1, progress.rank.idx);
			Assert.Equal(2, progress.exp);
		}
		Assert.Same(progress.rank, progress.nextRank);

		// Loaded at the top rank, the player stays there whatever the experience.
		PlayerProgress loaded = PlayerProgress.LoadProgress();
		Assert.Same(loaded.rank, loaded.nextRank);
		loaded.AddExp(10);
		Assert.Equal(13, loaded.rank.idx);
	}

	[Fact]
	public void GeneratedMissionsFitTheRankAndNeverRepeatAType() {
		foreach (PlayerRank rank in design.ranks) {
			int bound = Mathf.CeilToInt(rank.exp / 3f);
			// Fewer than three eligible types would make the generator loop or fall back.
			Assert.True(design.objectives.Where(o => !o.hide && o.exp <= bound).Select(o => o.type).Distinct().Count() >= 3, rank.ToString());
			for (int i = 0; i < 100; i++) {
				MissionData mission = new MissionData();
				mission.GenerateForRank(rank);
				Assert.All(mission.objectives, o => Assert.InRange(o.exp, 1, bound));
				Assert.Equal(3, mission.objectives.Select(o => o.type).Distinct().Count());
				Assert.Equal(rank.timer * 60, mission.timer);
			}
		}
		// A rank with no objective within its bound gets the first objective.
		PlayerRank none = new PlayerRank();
		none.exp = 0;
		ObjectiveData picked = null;
		Thread pick = new Thread(() => picked = LanguageManager.GenerateObjectiveForRank(none, new ObjectiveData[3])) { IsBackground = true };
		pick.Start();
		Assert.True(pick.Join(5000), "the generator hangs");
		Assert.Same(design.objectives[0], picked);
	}

	[Fact]
	public void EveryVisibleObjectiveCanBeGenerated() {
		PlayerRank top = LanguageManager.GetRankByIdx(13);
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 2000; i++) {
			seen.Add(LanguageManager.GenerateObjectiveForRank(top, new ObjectiveData[3]).id);
		}
		Assert.Equal(design.objectives.Where(o => !o.hide).Select(o => o.id).OrderBy(id => id), seen.OrderBy(id => id));
		Assert.False(design.objectives.Last().hide);
	}
}
