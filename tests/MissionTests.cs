/*
 * Flies missions through Host commands and checks the flight model, the HUD and the tasks:
 * throttle, steering and afterburner with buttons and with the accelerometer, the landing gear
 * near the airport, each kind of task completing in order, failure by landing away from the
 * airport or by timeout, and a full mission from a command file that ends in promotion. Place
 * teleports the drone with a set velocity so a task's condition is met without flying there. Short
 * waits then let the game's update notice the change.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8, 9 and 13 through the host's commands: flying, the tasks, the mission's end.</summary>
public class MissionTests : HostTest {
	/// <summary>
	/// Both read GameRoot each time, so after a retry they follow the newly running drone and
	/// mission.
	/// </summary>
	static PlayerUFS Drone { get { return GameRoot.Player; } }
	static MissionBase Mission { get { return GameRoot.Missions.currentMission; } }

	/// <summary>Moves the drone to a point, flying north at the given speed (at rest: 0).</summary>
	static void Place(float x, float y, float z, float speed = 50f) {
		Drone.transform.position = new Vector3(x, y, z);
		Drone.transform.rotation = Quaternion.identity;
		Drone.rigidbody.velocity = new Vector3(0f, 0f, speed);
	}

	/// <summary>Full throttle down the runway until the take-off task's hint overlay, which it closes.</summary>
	void TakeOff() {
		// The click printing nothing shows the hint overlay was there to click, since an absent
		// object prints an error.
		Run("slide ThrottleSlider 1", "wait 16");
		Assert.Equal("", Run("click HintOverlay"));
	}

	[Fact]
	public void HintOverlayTurnsItsPagesWhileTheGameWaits() {
		host.Start();
		// The throttle is set while the hint shows; the drone must stay at 0 knots until the third
		// page closes the overlay, and only then gain speed.
		Run("click PlayButton", "click SelectAircraftButton", "click DesertStorm", "click StartMissionButton", "wait 6", "slide ThrottleSlider 1");
		string[] pages = new string[3];
		for (int i = 0; i < 3; i++) {
			pages[i] = Line(Run("wait 2", "screen"), "HintOverlayLabel");
			Run("click HintOverlay");
		}
		Assert.Equal(3, pages.Distinct().Count());
		Assert.Contains("indicator", pages[0]);
		Assert.Equal(0f, Drone.speedKnots);
		Assert.Null(GameObject.Find("HintOverlay"));
		Run("wait 2");
		Assert.True(Drone.speedKnots > 5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ThrottleButtonsAndAfterburnerFlyTheDroneAndTheHudFollows() {
		StartMission("DesertStorm");
		string screen = Run("screen");
		Assert.Equal("Spd: 0 kts", Line(screen, "SpeedLabel"));
		TakeOff();
		UFSProxy proxy = Drone.GetComponent<UFSProxy>();
		Assert.Equal(1f, proxy.throttle);
		Assert.True(proxy.engineIginition);
		screen = Run("wait 5", "screen");
		Assert.Equal("Alt: " + Drone.altitude.ToString("N0") + " m.", Line(screen, "AltLabel"));
		// Five seconds after take-off the drone must be 11 to 40 m up and doing 70 to 120 knots,
		// and the HUD labels show the same values formatted with N0.
		Assert.InRange(Drone.altitude, 11f, 40f);
		Assert.InRange(Drone.speedKnots, 70f, 120f);
		Assert.Equal("Spd: " + Drone.speedKnots.ToString("N0") + " kts", Line(screen, "SpeedLabel"));
		// Auto-level holds the climb near its 60 ft/min target with no pitch input.
		Assert.InRange(Drone.rateOfClimb, 0f, 400f);

		Transform arrow = GameObject.Find("RadarArrow").transform, fill = GameObject.Find("AttitudeFill").transform;
		float arrowBefore = arrow.eulerAngles.z;
		// In the air the steering spans the aileron range; the rudder's range is for the ground.
		Drone.rudderRange = new RangeFloat(-0.2f, 0.2f);
		Run("press SteerRight", "wait 1");
		Assert.InRange(GameRoot.Controls.aileronOutput, 0.5f, 1f);
		// A negative z of GetAIVector is taken as a right bank; the attitude fill rotates with it,
		// and the radar arrow turns with the new heading.
		Assert.True(Drone.GetAIVector().z < -0.1f, "banked right");
		Assert.NotEqual(0f, fill.eulerAngles.z);
		Run("release SteerRight", "wait 3");
		Assert.InRange(Drone.transform.eulerAngles.y, 10f, 60f);
		Assert.NotEqual(arrowBefore, arrow.eulerAngles.z);

		Run("press AfterburnerButton", "wait 10");
		// Ten seconds of afterburner must push the speed above 65, and on release the throttle
		// output is back at the slider's 1.
		Assert.True(Drone.rigidbody.velocity.magnitude > 65f, "afterburner");
		Run("release AfterburnerButton");
		Assert.Equal(1f, GameRoot.Controls.throttleOutput);
		// SteerDown raises the nose, SteerUp lowers it.
		Run("press SteerDown", "wait 0.5", "release SteerDown", "wait 1");
		Assert.True(Drone.rateOfClimb > 1000f, "climbing");
		Run("press SteerUp", "wait 1", "release SteerUp", "wait 1");
		Assert.True(Drone.rateOfClimb < -1000f, "diving");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void GearsRetractAwayFromTheAirportAndComeDownNearIt() {
		StartMission("DesertStorm", "flight3");	// no take-off task, whose hint would stop the game
		Run("slide ThrottleSlider 1");
		Transform gear = Drone.transform.Find("GearFront"), closed = Drone.transform.Find("GearFrontClosed");
		Quaternion open = gear.localRotation;
		// At z 1400 and 100 m up the gear is still open after one second and reaches the closed
		// pose within four.
		Place(0f, 100f, 1400f, 60f);
		Run("wait 1");
		Assert.Equal(open, gear.localRotation);
		Run("wait 3");
		Assert.True(Quaternion.Angle(closed.localRotation, gear.localRotation) < 1f, "retracted");
		// Back at z 1000, still 100 m up, the gear returns to within 1 degree of its open rotation
		// in two seconds.
		Place(0f, 100f, 1000f, 60f);
		Run("wait 2");
		Assert.True(Quaternion.Angle(open, gear.localRotation) < 1f, "lowered");
	}

	[Fact]
	public void AccelerometerModeFliesWithTheAxesInsteadOfTheButtons() {
		host.Start();
		Run("click SettingsButton", "click ControlMethodSwitch");
		StartMission("DesertStorm");
		// In accelerometer mode the steering buttons are not created; Roll 0.5 gives an aileron
		// output of exactly 0.5 and a right turn, and a positive Pitch puts the nose down.
		Assert.Null(GameObject.Find("SteerLeft"));
		TakeOff();
		Run("axis Roll 0.5", "wait 2");
		Assert.Equal(0.5f, GameRoot.Controls.aileronOutput);
		Assert.InRange(Drone.transform.eulerAngles.y, 5f, 60f);
		Run("axis Roll 0", "axis Pitch 0.2", "wait 1");
		Assert.True(Drone.rateOfClimb < 0f, "nose down");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TakeOffFlyAboveAndTimedFlightCompleteInTurn() {
		StartMission("DesertStorm", "takeoff", "above150", "flight1");
		TakeOff();
		Assert.IsType<FlyAboveTask>(Mission.currentTask);
		// At 200 m the fly-above task completes within one step; the timed flight is still current
		// after 30 seconds and has given way to the landing task by 60.5.
		Place(0f, 200f, 0f);
		Run("wait 0.1");
		Assert.IsType<TimedFlightTask>(Mission.currentTask);
		Assert.Equal("Fly for 30 seconds without crashing", Line(Run("wait 30", "screen"), "HintLabel"));
		Run("wait 30.5");
		Assert.IsType<LandTask>(Mission.currentTask);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FlyThroughTheGateThenPhotographTheCampHoldingTheShotButton() {
		StartMission("DesertStorm", "gate", "photo_camp", "landing");
		// A location without the requested kind of gate leaves the task without a target.
		Assert.Equal(Vector3.zero, new FlyThroughTask("Balloon").target);
		Run("slide ThrottleSlider 1");
		// From here the drone passes the gate within three seconds, and then the photo task
		// becomes current.
		Place(0f, 60f, 1400f);
		Run("wait 1");
		Assert.IsType<FlyThroughTask>(Mission.currentTask);
		Run("wait 2");
		Assert.IsType<PhotoTask>(Mission.currentTask);
		// The photo button is absent at the gate; the drone is moved near the camp before the
		// button is held.
		Assert.Null(GameObject.Find("PhotoButton"));
		Place(2000f, 150f, 900f);
		// Releasing early cancels the shot; a new hold takes three seconds again.
		Run("press PhotoButton", "wait 2", "release PhotoButton", "press PhotoButton", "wait 2.5");
		Assert.IsType<PhotoTask>(Mission.currentTask);
		// The second hold completes between 2.5 and 3.5 seconds, when the landing task becomes
		// current.
		Run("wait 1");
		Assert.IsType<LandTask>(Mission.currentTask);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LocateTheConvoyHoldingTheMarkerThenDestroyTheTruckWithAMissile() {
		StartMission("DesertStorm", "locate_convoy", "destroy_small", "landing");
		Run("slide ThrottleSlider 1");
		Place(-1000f, 100f, 2500f);
		Run("wait 0.1");
		// The empty output shows the marker button exists at this spot; holding it for 3.1 seconds
		// locates the convoy.
		Assert.Equal("", Run("press MarkerButton"));
		Run("wait 3.1");
		Assert.IsType<BombTask>(Mission.currentTask);
		Place(800f, 50f, 1400f);
		Run("wait 1");
		// Near the truck the missile button shows two missiles; one click and 0.1 seconds bring
		// the truck to 0 HP and complete the destroy task.
		Assert.Equal("Missiles x2", Line(Run("screen"), "MissileButtonLabel"));
		Run("click MissileButton", "wait 0.1");
		Assert.IsType<LandTask>(Mission.currentTask);
		Assert.Equal(0, GameObject.Find("Truck").GetComponent<DamageManager>().HP);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TasksGoInOrderAndALandingAtRestOffTheAirportFailsTheMission() {
		StartMission("DesertStorm", "takeoff", "landing", "above150");
		Place(0f, 200f, 0f);
		Run("wait 0.1", "click HintOverlay", "wait 1");
		// Above 150 m, but the landing comes first.
		Assert.IsType<LandTask>(Mission.currentTask);
		Assert.False(Mission.tasks[2].isComplete);
		// At rest 121 m across, just past the 120 m that the airport check accepts with a 100 m
		// margin, the landing fails the mission as a primary task.
		Place(121f, 1f, 0f, 0f);
		Run("wait 0.1");
		Assert.True(GameRoot.Missions.isFailed);
		Assert.Equal(MissionFailReason.PrimaryTaskFailed, GameRoot.Missions.failReason);
		Assert.IsType<LandTask>(Mission.currentTask);
		Assert.StartsWith("panels: MenuBackground, MissionFailPanel\n", Run("wait 5", "screen"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LandingSucceedsAtRestWithinTheAirportsMargin() {
		StartMission("DesertStorm", "above150", "landing", "flight1");
		Place(0f, 200f, 0f);
		Run("wait 0.1");
		Assert.IsType<LandTask>(Mission.currentTask);
		// The point lies 119 m across and 599 m along, just inside the runway's 20 by 500 m
		// half-extents plus the 100 m margin, so a landing there at rest completes.
		Place(-119f, 1f, 599f, 0f);
		Run("wait 0.1");
		Assert.IsType<TimedFlightTask>(Mission.currentTask);
		// The runway is 40 x 1000 m at the origin; the margin widens it on every side, at any height.
		World world = GameRoot.World;
		Assert.True(world.CheckValidAirport(new Vector3(120f, 500f, -600f), 100f));
		Assert.False(world.CheckValidAirport(new Vector3(120.1f, 0f, 0f), 100f));
		Assert.False(world.CheckValidAirport(new Vector3(0f, 0f, -600.1f), 100f));
		// With no margin argument, only the runway's own 20 m half-width counts.
		Assert.True(world.CheckValidAirport(new Vector3(-20f, 0f, 500f)));
		Assert.False(world.CheckValidAirport(new Vector3(-20.1f, 0f, 0f)));
	}

	[Fact]
	public void TimeoutShowsTheFailPanelAndRetryStartsTheMissionAgain() {
		host.Start();
		// With a 3 second timer the HUD shows 0:02 after half a second and reports the timeout by
		// 3.1 seconds.
		GameRoot.Missions.playerProgress.mission.timer = 3;
		Run("click PlayButton", "click SelectAircraftButton", "click DesertStorm", "click StartMissionButton", "wait 6");
		DismissHints();
		Assert.Equal("0:02", Line(Run("wait 0.5", "screen"), "TimerLabel"));
		Assert.Equal("Time out!", Line(Run("wait 2.6", "screen"), "HintLabel"));
		Assert.Equal(MissionFailReason.Timeout, GameRoot.Missions.failReason);
		string screen = Run("wait 5", "screen");
		Assert.StartsWith("panels: MenuBackground, MissionFailPanel\n", screen);
		// Retry restarts the mission with its full timer: the first task is current again and
		// about 3 seconds remain.
		Run("click RetryButton", "wait 6");
		DismissHints();
		Assert.StartsWith("panels: HUDPanel\n", Run("screen"));
		Assert.IsType<TakeoffTask>(Mission.currentTask);
		Assert.InRange(GameRoot.Missions.timeLeft, 2.9f, 3f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheStarterMissionFlownFromTheCommandFileEndsInPromotionAndANewMissionToReplay() {
		host.Start();
		PlayerProgress progress = GameRoot.Missions.playerProgress;
		// Two exp before the mission's 4 XP reach rank 1 with 0 left over, as the saved values
		// show.
		progress.AddExp(2);
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "example/commands/success.txt"))) dir = Path.GetDirectoryName(dir);
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "example/commands/success.txt"))) {
			Assert.DoesNotContain("error", host.Execute(line));
		}
		string screen = Run("screen");
		Assert.StartsWith("panels: MenuBackground, MissionSuccessPanel\n", screen);
		Assert.Equal("You have completed all the tasks and gained 4 XP", Line(screen, "ResultLabel"));
		Assert.Equal("New rank:", Line(screen, "NewRankMessageLabel"));
		Assert.Equal("Trainee Pilot", Line(screen, "NewRankLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("rank_idx"));
		Assert.Equal(0, PlayerPrefs.GetInt("exp"));

		// A new mission, saved, replaces the starter; the replay flies it.
		ObjectiveData[] next = progress.mission.objectives;
		// The new mission's objective ids are saved as objective0 to objective2, and they must
		// differ from the starter's.
		Assert.Equal(next.Select(o => o.id), Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("objective" + i)));
		Assert.NotEqual(new[] { "takeoff", "destroy_small", "landing" }, next.Select(o => o.id));
		Run("click ReplayButton", "wait 6");
		Assert.StartsWith("panels: HUDPanel", Run("screen"));
		Type[] tasks = { typeof(TakeoffTask), typeof(LandTask), typeof(TimedFlightTask), typeof(FlyAboveTask),
			typeof(FlyThroughTask), typeof(PhotoTask), typeof(LocateTask), typeof(BombTask) };
		ObjectiveType[] types = { ObjectiveType.TakeOff, ObjectiveType.Landing, ObjectiveType.Flight, ObjectiveType.FlyAbove,
			ObjectiveType.FlyThrough, ObjectiveType.Photo, ObjectiveType.Locate, ObjectiveType.Destroy };
		// The two arrays pair each objective type with its task class, so each replayed task is
		// checked against the class its objective's type maps to.
		for (int i = 0; i < 3; i++) Assert.IsType(tasks[Array.IndexOf(types, next[i].type)], Mission.tasks[i]);
		Assert.Empty(Engine.errors);
	}
}
