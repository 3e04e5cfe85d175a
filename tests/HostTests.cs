/*
 * Drives the game through Host commands as a player would: the title screen, menu navigation,
 * settings read back by a second host, aircraft and location choice, the briefing, the start of a
 * mission, the free version's store and ads, and the progress reset. Each test reads the text of
 * the "screen" command, whose first line lists the open panels and whose label lines Line picks
 * out by name. It also reads game objects and PlayerPrefs directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1–7, 15 and 16 through the host's commands, and the rules they rest on.</summary>
public class HostTests : HostTest {
	[Fact]
	public void StartShowsTheTitleWithMusicAndSavesProgress() {
		host.Start();
		string screen = Run("screen");
		Assert.StartsWith("panels: MenuBackground, TitlePanel\n", screen);
		Assert.Contains("music: title_theme", screen);
		// The -1 default fails the test if starting never wrote rank_idx at all.
		Assert.Equal(0, PlayerPrefs.GetInt("rank_idx", -1));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MenuNavigationChangesScreensAndGoesBack() {
		host.Start();
		Assert.StartsWith("panels: MenuBackground, SelectAircraftPanel\n", Run("click PlayButton", "screen"));
		Assert.StartsWith("panels: MenuBackground, TitlePanel\n", Run("click AircraftBackButton", "screen"));
		Assert.StartsWith("panels: MenuBackground, SettingsPanel\n", Run("click SettingsButton", "screen"));
		Assert.StartsWith("panels: MenuBackground, TitlePanel\n", Run("click SettingsBackButton", "screen"));
		Assert.StartsWith("error: no active object", Run("click NoSuchButton"));
		Assert.StartsWith("error: unknown command", Run("fly away"));
	}

	[Fact]
	public void SettingsAreKeptAcrossRuns() {
		host.Start();
		// The Pitch axis value set before CalibrateButton becomes the stored accelerometer offset,
		// checked as -0.25 on z in the second run.
		Run("click SettingsButton", "click ControlMethodSwitch", "click DifficultySwitch", "click MusicSwitch", "axis Pitch 0.25", "click CalibrateButton");
		string screen = Run("screen");
		Assert.Equal("Music: off", Line(screen, "MusicSwitch_music_off"));
		Assert.DoesNotContain("music: title_theme", screen);
		Assert.Equal("Controls: accelerometer", Line(screen, "ControlMethodSwitch_accelerometer"));
		Assert.NotNull(Line(screen, "CalibrateButtonLabel"));

		// The second run reads a copy of the file, so what it finds was written to disk.
		string copy = prefsFile + ".copy";
		File.Copy(prefsFile, copy);
		// The first run's file is left for Dispose to delete, and the finally block removes the
		// copy.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", copy);
		try {
			Host second = new Host();
			second.Start();
			screen = second.Execute("click SettingsButton") + second.Execute("screen");
			Assert.Equal("Difficulty: simulator", Line(screen, "DifficultySwitch_simulator"));
			Assert.Equal("Controls: accelerometer", Line(screen, "ControlMethodSwitch_accelerometer"));
			Assert.Equal("Music: off", Line(screen, "MusicSwitch_music_off"));
			// These Config statics are read after the second start, so they come from the copied
			// file: one click on the difficulty switch gave simulator and turned arcade mode off.
			Assert.False(Config.ARCADE_MODE);
			Assert.Equal(-0.25f, Config.ACCELEROMETER_OFFSET.z);
		} finally {
			File.Delete(copy);
		}
	}

	[Fact]
	public void AircraftCarouselMovesWithTheArrowsAndSelects() {
		host.Start();
		string screen = Run("click PlayButton", "screen");
		// At the first aircraft the left arrow's label is absent, so the arrow is hidden; two
		// clicks to the right make it show.
		Assert.Null(Line(screen, "AircraftLeftButtonLabel"));
		screen = Run("click AircraftRightButton", "click AircraftRightButton", "screen");
		Assert.NotNull(Line(screen, "AircraftLeftButtonLabel"));
		// Two steps right from the start reach GlobalHawk, and two more reach X47, where the right
		// arrow disappears.
		Assert.Equal(DroneType.GlobalHawk, GameRoot.Missions.selectedDrone);
		screen = Run("click AircraftRightButton", "click AircraftRightButton", "screen");
		Assert.Null(Line(screen, "AircraftRightButtonLabel"));
		Assert.Equal(DroneType.X47, GameRoot.Missions.selectedDrone);
		Assert.StartsWith("panels: MenuBackground, SelectLocationPanel\n", Run("click SelectAircraftButton", "screen"));
	}

	[Fact]
	public void LockedAircraftAndLocationsOpenThePurchaseOverlay() {
		StartFree();
		Run("click PlayButton", "click AircraftRightButton", "click AircraftRightButton");
		string screen = Run("screen");
		// In the free version GlobalHawk needs a rank that the new player lacks, so the select
		// button is disabled and the selection stays on Reaper.
		Assert.Equal("Locked: reach Drone Operator", Line(screen, "GlobalHawkLockedLabel"));
		Assert.False(GameObject.Find("SelectAircraftButton").GetComponent<UIImageButton>().enabled);
		Assert.Equal(DroneType.Reaper, GameRoot.Missions.selectedDrone);
		// Only the first line of the print, the panel list, is searched.
		Assert.Contains("PurchaseOverlay", Run("click SelectAircraftButton", "screen").Split('\n')[0]);
		Assert.DoesNotContain("PurchaseOverlay", Run("click PurchaseCloseButton", "screen").Split('\n')[0]);

		// FijiIsland is locked in the free version and opens the overlay; DesertStorm is open and
		// becomes the selection.
		Run("click AircraftLeftButton", "click SelectAircraftButton", "click FijiIsland");
		Assert.StartsWith("panels: MenuBackground, SelectLocationPanel, PurchaseOverlay", Run("screen"));
		Run("click PurchaseCloseButton", "click DesertStorm");
		Assert.Equal(LocationType.DesertStorm, GameRoot.Missions.selectedLocation);
	}

	[Fact]
	public void BriefingShowsDroneRankXpTimerAndObjectives() {
		host.Start();
		// LoadRank(2) sets the rank directly, so the briefing shows rank 2's name and names the
		// next rank in its description.
		GameRoot.Missions.playerProgress.LoadRank(2);
		string screen = Run("click PlayButton", "click AircraftRightButton", "click SelectAircraftButton", "click LocationRightButton", "click FijiIsland", "screen");
		Assert.Equal(LocationType.FijiIsland, GameRoot.Missions.selectedLocation);
		Assert.Equal("Reaper", Line(screen, "AircraftNameLabel"));
		Assert.Equal("Drone Operator", Line(screen, "RankLabel"));
		Assert.Equal("Complete these objectives to advance to Senior Operator", Line(screen, "DescriptionLabel"));
		Assert.Equal("12:00", Line(screen, "BriefingTimerLabel"));
		MissionData mission = GameRoot.Missions.playerProgress.mission;
		Assert.Equal(mission.totalXp.ToString(), Line(screen, "XpLabel"));
		// Objective text that spans several lines is printed on one line, with each newline shown
		// as " | ".
		Assert.Equal(mission.objectives[1].ToDoubleString().Replace("\n", " | "), Line(screen, "Objective2Label"));
		Transform objective = GameObject.Find("Objective2").transform;
		// Exactly one star is active, the one whose number equals the objective's exp; exp 2, for
		// example, shows mission_stars_2 only.
		for (int i = 1; i <= 3; i++) Assert.Equal(i == mission.objectives[1].exp, objective.Find("mission_stars_" + i).gameObject.activeSelf);
	}

	[Fact]
	public void StartMissionReachesTheHudWithTheDroneAtTheSpawnPoint() {
		host.Start();
		Run("click PlayButton", "click SelectAircraftButton", "click DesertStorm", "click StartMissionButton");
		// Right after the start click only the loading overlay shows; six seconds of game time
		// then reach the HUD.
		Assert.StartsWith("panels: LoadingOverlay", Run("screen"));
		string screen = Run("wait 6", "screen");
		// The first task's hint overlay shows over the HUD.
		Assert.StartsWith("panels: HUDPanel, HintOverlay\n", screen);
		Assert.Contains("music: game_theme", screen);
		Assert.NotEmpty(Line(screen, "HintLabel"));
		Assert.True(Vector3.Distance(GameRoot.World.spawnPoint.transform.position, GameRoot.Player.position) < 3f);
		Assert.True(GameRoot.Controls.gameObject.activeSelf);
		Assert.Same(GameRoot.Missions.currentMission.tasks[0], GameRoot.Missions.currentMission.currentTask);

		// Settings from the pause overlay lead back to it.
		Run("click PauseButton", "click PauseSettingsButton", "click SettingsBackButton");
		Assert.StartsWith("panels: HUDPanel, PauseOverlay", Run("screen"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ProVersionHidesTheStoreAndResetNeedsAThreeSecondHold() {
		host.Start();
		string screen = Run("screen");
		// Without StartFree the host runs the pro version, so the store buttons' labels are
		// absent.
		Assert.Null(Line(screen, "UnlockAllButtonLabel"));
		Assert.Null(Line(screen, "ProVersionButtonLabel"));
		// Adding exactly the next rank's exp promotes the player to rank 1, which gives the reset
		// something to undo.
		GameRoot.Missions.playerProgress.AddExp(GameRoot.Missions.playerProgress.nextRank.exp);
		// A 2 second hold keeps rank 1, while a 3.1 second hold resets rank_idx to 0 and shows the
		// completion overlay, which a click closes.
		Run("press ResetProgressButton", "wait 2", "release ResetProgressButton");
		Assert.Equal(1, PlayerPrefs.GetInt("rank_idx"));
		screen = Run("press ResetProgressButton", "wait 3.1", "release ResetProgressButton", "screen");
		Assert.Equal(0, PlayerPrefs.GetInt("rank_idx"));
		Assert.Equal("Progress reset", Line(screen, "ResetCompleteLabel"));
		Assert.Null(Line(Run("click ResetCompleteOverlay", "screen"), "ResetCompleteLabel"));
	}

	[Fact]
	public void FreeVersionOffersTheStoreAndTheProUrl() {
		StartFree();
		string screen = Run("screen");
		Assert.NotNull(Line(screen, "UnlockAllButtonLabel"));
		Run("click ProVersionButton");
		Assert.Equal(Config.ProVersionUrlAndroid, Application.lastOpenedUrl);
		Assert.Contains("PurchaseOverlay", Run("click UnlockAllButton", "screen").Split('\n')[0]);
	}

	[Fact]
	public void PurchaseIsRestoredFromPlayerPrefs() {
		// The store key is set before the scene starts, so the purchase is read back at start and
		// unlocks GlobalHawk without the rank.
		PlayerPrefs.SetInt("StoreHelper_" + StoreItem.UNLOCK_ALL.itemID, 1);
		StartFree();
		string screen = Run("click PlayButton", "click AircraftRightButton", "click AircraftRightButton", "screen");
		Assert.Null(Line(screen, "GlobalHawkLockedLabel"));
		Assert.True(GameObject.Find("SelectAircraftButton").GetComponent<UIImageButton>().enabled);
	}

	[Fact]
	public void AnUnknownRankNameKeepsAnItemLocked() {
		StartFree();
		GameRoot.Missions.playerProgress.LoadRank(13);
		// At the top rank GlobalHawk unlocks, but a rank name that matches no rank keeps X47
		// locked.
		UnlockableItem item = GameObject.Find("UI").transform.Find("SelectAircraftPanel/AircraftList/X47").GetComponent<UnlockableItem>();
		item.unlockingRankName = "No such rank";
		Run("click PlayButton");
		Assert.True(item.isLocked);
		Assert.False(GameObject.Find("UI").transform.Find("SelectAircraftPanel/AircraftList/GlobalHawk").GetComponent<UnlockableItem>().isLocked);
	}

	[Fact]
	public void AdsShowOnlyInTheFreeVersion() {
		string[] mission = { "wait 4", "click PlayButton", "click SelectAircraftButton", "click DesertStorm", "click StartMissionButton", "wait 6" };
		// Ads are traced by text written to the console, so Console.Out is captured and then
		// restored in finally, even when an assertion fails.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			StartFree();
			Run(mission);
			string before = log.ToString();
			Assert.Contains("show startup ads", before);
			Assert.Contains("show take-off ads", before);
			Run("click PauseButton");
			// Only the output written after the mission start is searched, so the loadAd has to
			// come from the pause click.
			Assert.Contains("loadAd", log.ToString().Substring(before.Length));

			log.GetStringBuilder().Clear();
			// Time scale is set back to 1 before the second start, which came after a pause;
			// host.Start then runs the pro version, whose mission and pause must print no loadAd.
			Time.timeScale = 1f;
			host.Start();
			Run(mission);
			Run("click PauseButton");
			Assert.DoesNotContain("loadAd", log.ToString());
		} finally {
			Console.SetOut(console);
		}
	}
}
