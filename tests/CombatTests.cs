/*
 * The tests drive the game with text commands passed to Run (clicks, presses, key events, mouse
 * moves and waits in game seconds) and read back a "screen" text dump, matching whole lines by
 * exact text or by label through Line and Count. Each CombatTests case reaches a mission through
 * the menus or StartMission, then mixes commands with direct changes to game objects (moving the
 * drone, setting its velocity, disabling the flight model) and single Engine.Frame steps. Every
 * CombatTests case ends by requiring Engine.errors to be empty. SmallComponentTests instead builds
 * one object inside Engine.Build and advances time with Engine.Run or Engine.Frame to check a
 * single component's effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10–12 and 14 through the host's commands, and the crash rules they rest on.</summary>
public class CombatTests : HostTest {
	/// <summary>Full throttle until the drone is 10 m up; the next task's hint dismissed.</summary>
	void TakeOff() {
		// Only leaving the ground is asserted after 18 s at full throttle, so callers that need
		// height or speed get whatever the climb reached in that time.
		Run("slide ThrottleSlider 1", "wait 18");
		DismissHints();
		Assert.False(GameRoot.Player.isOnGround);
	}

	/// <summary>
	/// Counts whole lines equal to the text, so trailing characters (even a "\r" left by the split)
	/// stop a match; two labels each reading "TargetHpLabel: HP: 100 | " give 2.
	/// </summary>
	static int Count(string screen, string line) { return screen.Split('\n').Count(l => l == line); }

	[Fact]
	public void MissilesLockOnAndReloadAndTheGunFiresAndAims() {
		host.Start();
		// AircraftRightButton picks a different aircraft from the one StartMission gives in the
		// crash test: the labels below expect four missiles and a 500-round gun, where that test
		// expects two missiles and no gun.
		Run("click PlayButton", "click AircraftRightButton", "click SelectAircraftButton", "click DesertStorm", "click StartMissionButton", "wait 6");
		DismissHints();
		string screen = Run("click MissileButton", "screen");
		Assert.Equal("Missiles x4", Line(screen, "MissileButtonLabel"));
		Assert.Equal("Ammo x500", Line(screen, "GunButtonLabel"));

		// A frame hides when its point leaves the screen, and stays hidden.
		Transform camera = Camera.main.transform;
		// Placed 500 m straight ahead of the camera, the point starts on-screen, so the frame must
		// show after one short wait.
		TargetFrame frame = GameRoot.Gui.ShowTargetFrame(camera.position + camera.forward * 500f);
		frame.SetPrimary();
		Run("wait 0.1");
		Assert.True(frame.objectFrame.gameObject.activeSelf);
		// At 500 m depth, 3000 m to the camera's left lies far outside the view; checking three
		// separate frames catches a frame that hides once and then comes back.
		frame.targetPosition = camera.position + camera.forward * 500f - camera.right * 3000f + camera.up * 50f;
		for (int i = 0; i < 3; i++) {
			Engine.Frame();
			Assert.False(frame.objectFrame.gameObject.activeSelf, "frame " + i);
		}
		GameRoot.Gui.HideTargetFrame(frame);

		// The truck 2 km ahead has the destroy task's frame; the targeting system marks it too.
		TakeOff();
		Transform truck = GameObject.Find("Truck").transform;
		screen = Run("screen");
		// Far from the truck only one HP label shows its full health; the count rises to 2 once
		// within lock range below.
		Assert.Equal(1, Count(screen, "TargetHpLabel: HP: 100 | "));
		Assert.EndsWith(" km", Line(screen, "TargetDistanceLabel"));
		Assert.NotNull(GameObject.Find("TargetFrame (Used)"));
		// A one-second right turn puts the truck off the nose, so the hit below cannot depend on
		// the drone pointing at it; the angle check later confirms it is over 5 degrees off.
		Run("press SteerRight", "wait 1", "release SteerRight");
		// Polls every half second, at most 60 times (30 s), until within 650 m; if the loop runs
		// out it does not fail here, only the assertions after it do.
		for (int i = 0; i < 60 && Vector3.Distance(GameRoot.Player.position, truck.position) > 650f; i++) Run("wait 0.5");
		// Within lock range its frame shows the labels too, and a missile hits it off the nose.
		screen = Run("wait 1", "screen");
		Assert.Equal(2, Count(screen, "TargetHpLabel: HP: 100 | "));
		Assert.EndsWith(" m", Line(screen, "TargetDistanceLabel"));
		Assert.True(Vector3.Angle(GameRoot.Player.transform.forward, truck.position - GameRoot.Player.position) > 5f);
		screen = Run("key Space", "keyup Space", "screen");
		Assert.Equal(0, truck.GetComponent<DamageManager>().HP);
		Assert.Equal("Missiles x3", Line(screen, "MissileButtonLabel"));
		Assert.Equal("HP: 0 | ", Line(screen, "TargetHpLabel"));
		DismissHints();
		// Three more clicks spend the three missiles left after the Space shot, emptying the
		// launcher; the next 10.1 s wait must see it refilled to its starting four.
		Assert.Equal("Reloading...", Line(Run("click MissileButton", "click MissileButton", "click MissileButton", "screen"), "MissileButtonLabel"));
		Assert.Equal("Missiles x4", Line(Run("wait 10.1", "screen"), "MissileButtonLabel"));

		// The gun fires one round a frame while held, and turns toward a touch on the right.
		Assert.Equal("Ammo x449", Line(Run("press GunButton", "wait 1", "release GunButton", "screen"), "GunButtonLabel"));
		Transform gun = GameRoot.Player.machineGun.transform;
		// x 900 is right of the 512 centre of the 1024-wide screen and y 384 is the middle of 768;
		// a dot of over 0.3 with the drone's right means the gun turned more than about 17 degrees
		// that way.
		Run("press TouchPlane", "mouse 900 384", "wait 0.5");
		Assert.True(Vector3.Dot(gun.forward, GameRoot.Player.transform.right) > 0.3f);
		// 449 to 422 is 27 more rounds while the touch was held; two seconds after release the gun
		// must be back within 1 degree of its rest rotation.
		Assert.Equal("Ammo x422", Line(Run("release TouchPlane", "wait 2", "screen"), "GunButtonLabel"));
		Assert.True(Quaternion.Angle(gun.localRotation, Quaternion.identity) < 1f);
		// A hold that empties the gun low over the ground, where the button is off, ends at the
		// release: the reloaded gun stays quiet.
		Transform drone = GameRoot.Player.transform;
		Run("press GunButton", "wait 8");
		// Moving down by distanceToGround minus 5 leaves the drone 5 m above the point that
		// distance was measured to, low enough for the button to be off while still pressed.
		drone.position += Vector3.down * (GameRoot.Player.distanceToGround - 5f);
		Assert.Equal("Ammo x0", Line(Run("wait 0.5", "screen"), "GunButtonLabel"));
		Run("release GunButton");
		drone.position += Vector3.up * 25f;
		// Six seconds cover the reload started when the ammo reached 0; seeing the full 500 proves
		// no round was fired after it.
		Assert.Equal("Ammo x500", Line(Run("wait 6", "screen"), "GunButtonLabel"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DivingIntoTheGroundCrashesWithExplosionAndSmokeAndFailsTheMission() {
		StartMission("DesertStorm");
		string screen = Run("screen");
		// The Predator carries two missiles and no gun.
		Assert.Equal("Missiles x2", Line(screen, "MissileButtonLabel"));
		// Line gives null when no label of that name is on the screen, which is how a missing gun
		// button is checked.
		Assert.Null(Line(screen, "GunButtonLabel"));
		TakeOff();
		// Five seconds of SteerUp after take-off must end in a crash with the drone upside down
		// (its up vector pointing below the horizon).
		Run("press SteerUp", "wait 5");
		PlayerUFS player = GameRoot.Player;
		Assert.True(player.isCrashed);
		Assert.True(player.transform.up.y < 0f);
		GameObject explosion = GameObject.Find("PlaneExplosion(Clone)");
		Assert.True(Vector3.Distance(explosion.transform.position, player.position) < 10f);
		// Searched under the drone's own transform, so the smoke must be parented to the drone,
		// not merely near it.
		Assert.NotNull(player.transform.Find("PlaneSmoke(Clone)"));
		// Five seconds after the crash the game is back on the menu with the failure panel; the
		// panel list is the dump's first line.
		Assert.StartsWith("panels: MenuBackground, MissionFailPanel\n", Run("wait 5", "screen"));
		Assert.Equal(MissionFailReason.PlaneCrashed, GameRoot.Missions.failReason);
		Assert.Empty(Engine.errors);
	}

	/// <summary>Velocity changes of dv each step for the given time, as PlayerUFS's crash check reads them.</summary>
	bool Jolts(PlayerUFS player, float dv, float seconds) {
		// Frames of 0.02 s: 1.2 s gives about 60 frames. Velocity alternates between plus and
		// minus dv/2 along forward, so each step changes it by exactly dv.
		for (int i = 0; i < seconds / 0.02f; i++) {
			player.rigidbody.velocity = player.transform.forward * (i % 2 == 0 ? dv : -dv) * 0.5f;
			Engine.Frame();
		}
		// One frame at rest ends the shaking before the crash flag is read.
		player.rigidbody.velocity = Vector3.zero;
		Engine.Frame();
		return player.isCrashed;
	}

	[Fact]
	public void JoltsCrashOnlyAboveTheDifficultysThresholdForLongerThanTheHoldTime() {
		StartMission("DesertStorm");
		Run("wait 1.1");
		PlayerUFS player = GameRoot.Player;
		Assert.True(player.isReady);
		// The flight model never shakes like this: the test sets the velocity itself.
		player.GetComponent<Aircraft>().enabled = false;
		// At the starting difficulty, steps of 11 for 1.2 s do not crash.
		Assert.False(Jolts(player, 11f, 1.2f));
		// Switching the difficulty in the pause settings changes the threshold or hold time for
		// the rest of the test.
		Run("click PauseButton", "click PauseSettingsButton", "click DifficultySwitch", "click SettingsBackButton", "click ResumeButton");
		// After the switch, 0.5 s of 11 is too short and 1.2 s of 9 too weak; only 1.2 s of 11
		// crashes, so both the size and the duration must be exceeded.
		Assert.False(Jolts(player, 11f, 0.5f));
		Assert.False(Jolts(player, 9f, 1.2f));
		Assert.Null(GameObject.Find("PlaneExplosion(Clone)"));
		Assert.True(Jolts(player, 11f, 1.2f));
		Assert.NotNull(GameObject.Find("PlaneExplosion(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PauseStopsTheFlightAndExitFailsTheMissionAsCancelled() {
		StartMission("DesertStorm");
		// Two seconds at full throttle give the drone speed, so a position that stays put proves
		// the pause froze it.
		Run("slide ThrottleSlider 1", "wait 2", "click PauseButton");
		Vector3 at = GameRoot.Player.position;
		Assert.StartsWith("panels: HUDPanel, PauseOverlay\n", Run("wait 2", "screen"));
		// Assert.Equal uses Vector3.Equals, which compares each component exactly rather than with
		// the tolerance of ==, so any movement at all fails.
		Assert.Equal(at, GameRoot.Player.position);
		Assert.StartsWith("panels: HUDPanel\n", Run("click ResumeButton", "wait 1", "screen"));
		// Progress is checked along +z, the direction the drone flies from its start here.
		Assert.True(GameRoot.Player.position.z > at.z + 1f);

		// The engine sends OnApplicationPause when the app goes to the background.
		Engine.SendToAll("OnApplicationPause", true);
		at = GameRoot.Player.position;
		Assert.StartsWith("panels: HUDPanel, PauseOverlay\n", Run("wait 1", "screen"));
		Assert.Equal(at, GameRoot.Player.position);
		Assert.StartsWith("panels: MenuBackground, MissionFailPanel\n", Run("click ExitMissionButton", "wait 6", "screen"));
		Assert.Equal(MissionFailReason.UserCancelled, GameRoot.Missions.failReason);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CamerasFollowBehindOrOverheadTakePhotosAndCircleTheWreck() {
		StartMission("DesertStorm", "photo_camp", "takeoff", "landing");
		TakeOff();
		Transform player = GameRoot.Player.transform;
		Camera follow = Camera.main;
		// The follow camera trails more than 5 m behind the drone along z, which relies on the
		// drone heading +z.
		Assert.True(follow.transform.position.z < player.position.z - 5f);
		// Each switch gets 1.5 s to settle; the overhead view must be over 20 m above and look
		// within about 8 degrees of straight down (forward.y below -0.99).
		Run("click CameraSwitchButton", "wait 1.5");
		Assert.True(follow.transform.position.y > player.position.y + 20f);
		Assert.True(follow.transform.forward.y < -0.99f);
		Run("click CameraSwitchButton", "wait 1.5");
		Assert.True(follow.transform.position.z < player.position.z - 5f);

		// Over the camp the photo button shows; holding it looks down from under the drone.
		player.position = GameObject.Find("Camp").transform.position + new Vector3(0f, 60f, -100f);
		string screen = Run("wait 0.1", "press PhotoButton", "wait 0.5", "screen");
		Assert.Contains("PhotoPanel", screen.Split('\n')[0]);
		Assert.Same(GameRoot.Cameras.photo, Camera.main);
		// The photo camera must sit 5 m under the drone, within 0.1 m.
		Assert.True(Vector3.Distance(Camera.main.transform.position, player.position + Vector3.down * 5f) < 0.1f);
		Assert.DoesNotContain("PhotoPanel", Run("release PhotoButton", "screen").Split('\n')[0]);
		Assert.Same(follow, Camera.main);

		// After the mission ends the follow camera circles the drone, looking at it.
		Run("key End", "keyup End", "wait 0.5");
		Vector3 from = follow.transform.position;
		Run("wait 1");
		Assert.True(Vector3.Distance(from, follow.transform.position) > 1f);
		// A dot above 0.99 means the camera looks at the drone within about 8 degrees while it
		// moves.
		Assert.True(Vector3.Dot(follow.transform.forward, (player.position - follow.transform.position).normalized) > 0.99f);
		Assert.Equal(MissionFailReason.PlaneCrashed, GameRoot.Missions.failReason);
		Run("wait 4");
		// Four seconds later no enabled camera tagged MainCamera is left.
		Assert.Null(Camera.main);
		Assert.Empty(Engine.errors);
	}
}

/// <summary>Job 18: the small components, each built alone in the engine.</summary>
public class SmallComponentTests : EngineTest {
	[Fact]
	public void BlinkingLightFlashesToItsIntensityEveryThreeSeconds() {
		Light light = null;
		Engine.Build(() => {
			light = new GameObject("Light").AddComponent<Light>();
			light.intensity = 2f;
			light.gameObject.AddComponent<BlinkingLight>();
		});
		// Expected intensities within 0.25: dark at 1 s, full (2) at 2.24 s and again at 5.24 s,
		// three seconds apart, about half at 2.6 s and dark at 3.5 s.
		float[] at = { 1f, 2.24f, 2.6f, 3.5f, 5.24f };
		float[] expected = { 0f, 2f, 1f, 0f, 2f };
		float time = 0f;
		for (int i = 0; i < at.Length; i++) {
			// Runs only the time since the previous sample, so the clock reaches each at[i] in
			// turn.
			Engine.Run(at[i] - time);
			time = at[i];
			Assert.True(Mathf.Abs(light.intensity - expected[i]) < 0.25f, "at " + time + ": " + light.intensity);
		}
	}

	[Fact]
	public void ExplosionPartsFlyOutwardAndUp() {
		Rigidbody[] parts = new Rigidbody[2];
		Engine.Build(() => {
			GameObject root = new GameObject("Explosion");
			root.transform.position = new Vector3(100f, 0f, 0f);
			root.AddComponent<ExplosionParts>();
			for (int i = 0; i < 2; i++) {
				parts[i] = new GameObject("Part").AddComponent<Rigidbody>();
				parts[i].transform.parent = root.transform;
				// One part 1 m either side of the root on x, without gravity, so any velocity
				// after one frame comes from the explosion component alone.
				parts[i].transform.localPosition = new Vector3(i == 0 ? -1f : 1f, 0f, 0f);
				parts[i].useGravity = false;
				parts[i].mass = 20f;
			}
		});
		Engine.Frame();
		foreach (Rigidbody part in parts) {
			// A velocity.x with the same sign as localPosition.x means each part moves away from
			// the centre.
			Assert.True(part.velocity.x * part.transform.localPosition.x > 0f);
			Assert.True(part.velocity.y > 0f);
			Assert.InRange(part.velocity.magnitude, 5f, 10f);
		}
	}

	[Fact]
	public void NightVisionTintsTheAmbientLightAndRestoresIt() {
		// A colour unlike the default 0.2 grey lets the restore check tell it apart from both the
		// tint and the default.
		Color ambient = new Color(0.3f, 0.2f, 0.1f, 1f);
		RenderSettings.ambientLight = ambient;
		NightVision vision = null;
		Engine.Build(() => vision = new GameObject("PhotoCamera").AddComponent<NightVision>());
		// The component's _nightvisionColor field is read directly as the expected tint.
		Assert.Equal(vision._nightvisionColor, RenderSettings.ambientLight);
		vision.gameObject.SetActive(false);
		Assert.Equal(ambient, RenderSettings.ambientLight);
	}

	[Fact]
	public void UIViewportFramesTheCameraBetweenItsMarkers() {
		Camera source = null, viewport = null;
		Transform topLeft = null, bottomRight = null;
		Engine.Build(() => {
			source = new GameObject("Source").AddComponent<Camera>();
			topLeft = new GameObject("TopLeft").transform;
			bottomRight = new GameObject("BottomRight").transform;
			viewport = new GameObject("Viewport").AddComponent<Camera>();
			UIViewport ui = viewport.gameObject.AddComponent<UIViewport>();
			ui.sourceCamera = source;
			ui.topLeft = topLeft;
			ui.bottomRight = bottomRight;
			ui.fullSize = 2f;
		});
		// Markers at viewport (0.25, 0.75) and (0.75, 0.5), 10 m out, give the expected rect: x
		// 0.25, y 0.5 from the lower marker, width 0.5, height 0.25.
		topLeft.position = source.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 10f));
		bottomRight.position = source.ViewportToWorldPoint(new Vector3(0.75f, 0.5f, 10f));
		Engine.Frame();
		Rect r = viewport.rect;
		// Rounding to four decimals absorbs float error from the projection round trip.
		Assert.Equal(new[] { 0.25f, 0.5f, 0.5f, 0.25f }, new[] { r.x, r.y, r.width, r.height }.Select(v => Mathf.Round(v * 1e4f) / 1e4f));
		// 0.5 is the 0.25 height fraction times fullSize 2.
		Assert.Equal(0.5f, viewport.orthographicSize, 4);
	}

	[Fact]
	public void DisableOnWakeRemovesItsObjectWhenItWakes() {
		GameObject placeholder = null;
		Engine.Build(() => {
			placeholder = new GameObject("Placeholder");
			new GameObject("Child").transform.parent = placeholder.transform;
			placeholder.AddComponent<DisableOnWake>();
			// Made inactive at build time, so the child must survive a frame and be removed only
			// once the object is activated.
			placeholder.SetActive(false);
		});
		Engine.Frame();
		Assert.NotNull(placeholder.transform.Find("Child"));
		placeholder.SetActive(true);
		Engine.Frame();
		// Checked scene-wide with GameObject.Find rather than under the placeholder.
		Assert.Null(GameObject.Find("Child"));
		Assert.Empty(Engine.errors);
	}
}
