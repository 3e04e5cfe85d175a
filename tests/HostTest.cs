using UnityEngine;

/// <summary>Base of the tests that drive the game through the host's commands.</summary>
public abstract class HostTest : EngineTest {
	protected readonly Host host;

	protected HostTest() {
		host = new Host();
		// The unlock-all item is a static of the game's: each test starts unpaid.
		StoreItem.UNLOCK_ALL.isBought = false;
		Application.lastOpenedUrl = null;
	}

	/// <summary>Runs the commands and returns what the last one printed.</summary>
	protected string Run(params string[] lines) {
		string output = "";
		foreach (string line in lines) output = host.Execute(line);
		return output;
	}

	/// <summary>Starts the main scene as the free version, which only a test may set.</summary>
	protected void StartFree() {
		Engine.LoadScene(1, false);
		GameRoot.instance.freeVersion = true;
		Engine.Run(0.1f);
	}

	/// <summary>The text of the named label in a screen print, or null when it is not shown.</summary>
	protected static string Line(string screen, string name) {
		foreach (string line in screen.Split('\n')) if (line.StartsWith(name + ": ")) return line.Substring(name.Length + 2);
		return null;
	}

	/// <summary>
	/// Starts the game and a mission at the location with the given objectives (ids of
	/// gamedesign.xml; none keeps the generated mission), up to the HUD with the hint overlay
	/// dismissed.
	/// </summary>
	protected void StartMission(string location, params string[] objectiveIds) {
		host.Start();
		MissionData mission = GameRoot.Missions.playerProgress.mission;
		for (int i = 0; i < objectiveIds.Length; i++) mission.objectives[i] = LanguageManager.GetObjectiveById(objectiveIds[i]);
		Run("click PlayButton", "click SelectAircraftButton", "click " + location, "click StartMissionButton", "wait 6");
		DismissHints();
	}

	/// <summary>Taps the hint overlay until its last page closes it.</summary>
	protected void DismissHints() {
		while (GameObject.Find("HintOverlay") != null) Run("click HintOverlay");
	}
}
