using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The GAircraft flight library (job 17): an aircraft built from parts on its children.</summary>
public class GAircraftTests : EngineTest {
	private GAircraft plane;

	/// <summary>An aircraft of 100 kg without gravity, forces from the first step, and its parts.</summary>
	private void Build(bool kinematic, Action<GameObject> parts) {
		Engine.Build(() => {
			GameObject go = new GameObject("plane");
			go.AddComponent<Rigidbody>().mass = 100f;
			go.rigidbody.useGravity = false;
			go.rigidbody.isKinematic = kinematic;
			plane = go.AddComponent<GAircraft>();
			plane.simulationFirstFrames = 0;
			plane.globalDebugNodes = false;
			parts(go);
		});
	}

	private static T Part<T>(GameObject parent, string name, Vector3 position, Vector3 scale) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		return go.AddComponent<T>();
	}

	private void Hold(KeyCode key, float seconds) {
		Input.SetKey(key, true);
		Engine.Run(seconds);
		Input.SetKey(key, false);
	}

	[Fact]
	public void WingLiftGrowsWithSpeedAndStallsPastItsAngle() {
		GSurface wing = null;
		GWindBasic wind = null;
		Build(true, go => {
			wing = Part<GSurface>(go, "wing", Vector3.zero, new Vector3(4f, 0.1f, 1f));
			wind = new GameObject("wind").AddComponent<GWindBasic>();
		});
		// The aircraft stands still; the wind blows from ahead, from below at the angle of attack.
		Func<float, float, float> lift = (speed, angle) => {
			// The wind, (0, sin a, -cos a) times speed, blows toward -z and upward, against a nose
			// on +z.
			wind.wind = new Vector3(0f, Mathf.Sin(angle * Mathf.Deg2Rad), -Mathf.Cos(angle * Mathf.Deg2Rad)) * speed;
			Engine.Run(0.1f);
			return wing.lift.y;
		};
		// Lift grows with the square of the speed: twice the speed gives 4 times the lift, checked
		// as more than 3.5.
		float slow = lift(10f, 5f), fast = lift(20f, 5f);
		Assert.Equal(0f, plane.stall);
		// Past the stall angle, lift falls under a tenth and plane.stall reads 1.
		float stalled = lift(20f, 40f);
		Assert.True(slow > 0f && fast > 3.5f * slow, slow + " then " + fast);
		Assert.True(stalled < 0.1f * fast, "stalled lift " + stalled);
		Assert.Equal(1f, plane.stall);
	}

	[Fact]
	public void ThrottleKeySpinsTheDriveAndPushesTheBody() {
		GDrive propeller = null;
		Build(false, go => {
			propeller = Part<GDrive>(go, "propeller", new Vector3(0f, 0f, 1f), Vector3.one);
			propeller.type = GDrive.TDriveType.propeller;
			propeller.shaftOutputPivotId = "prop";
		});
		Engine.Run(0.5f);
		Assert.Equal(0f, propeller.drive_rpm);
		Assert.Equal(0f, plane.rigidbody.velocity.z);
		// R raises the throttle, held here for 2 s.
		Hold(KeyCode.R, 2f);
		Assert.True(propeller.drive_rpm > 300f, "rpm " + propeller.drive_rpm);
		// The drive publishes its rpm under its pivot id followed by ".rpm".
		Assert.Equal(propeller.drive_rpm, GPivot.getAnyPivot("prop.rpm"));
		Assert.True(plane.rigidbody.velocity.z > 0.2f, "speed " + plane.rigidbody.velocity.z);
	}

	[Fact]
	public void ElevatorKeyTurnsItsPivotWithinLimits() {
		GPivot elevator = null;
		Build(true, go => {
			elevator = Part<GPivot>(go, "elevator", new Vector3(0f, 0f, -3f), Vector3.one);
			elevator.ch1Source = GPivot.TAxisSource.elevator;
			elevator.ch1PivotAngleWhenMin = -30f;
			elevator.ch1PivotAngleWhenMax = 30f;
			// The channel maps to ±30 degrees, but these limits clamp it to ±20, so S ends at +20
			// and W at -20.
			elevator.limitMin = -20f;
			elevator.limitMax = 20f;
			plane.inputElevatorSource = GAircraft.TAxisSource.keys;
		});
		Func<float, bool> at = angle => Quaternion.Angle(elevator.transform.localRotation, Quaternion.Euler(angle, 0f, 0f)) < 0.5f;
		Engine.Run(0.2f);
		Assert.True(at(0f));
		Hold(KeyCode.S, 2f);
		Assert.True(at(20f), "S: " + elevator.transform.localEulerAngles);
		Hold(KeyCode.W, 2f);
		Assert.True(at(-20f), "W: " + elevator.transform.localEulerAngles);
	}

	[Fact]
	public void LabelledChildrenTakeTheirFieldsAndSkipUnknownOrBadOnes() {
		Transform elevator = null;
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			Build(false, go => {
				// The scene's fuselage, with an unknown field and a bad boolean.
				Transform fuselage = new GameObject("surface:fuselage surfaceEnableThin=false coefficientZDragWhenZNegativeFlow=0.1 coefficientYLiftWhenZNegativeFlow=0 colour=red surfaceEnable=maybe").transform;
				fuselage.parent = go.transform;
				fuselage.localScale = new Vector3(0.8f, 0.8f, 5f);
				elevator = new GameObject("pivot:elevator ch1Source=elevator ch1PivotAngleWhenMin=-30 ch1PivotAngleWhenMax=30 limitMax=twenty").transform;
				elevator.parent = go.transform;
				new GameObject("wind").AddComponent<GWindBasic>().wind = new Vector3(0f, 0f, -20f);
				plane.inputElevatorSource = GAircraft.TAxisSource.keys;
			});
			Hold(KeyCode.S, 2f);
		} finally {
			// This runs in finally so that a failing build does not leave the console redirected
			// for later tests.
			Console.SetOut(console);
		}
		// The headwind pushes the box back and does not lift it; the pivot turns unclamped.
		Assert.True(plane.rigidbody.velocity.z < -0.1f, plane.rigidbody.velocity.ToString());
		Assert.Equal(0f, plane.rigidbody.velocity.y, 3);
		Assert.True(Quaternion.Angle(elevator.localRotation, Quaternion.Euler(30f, 0f, 0f)) < 0.5f, elevator.localEulerAngles.ToString());
		foreach (string word in new[] { "colour=red", "surfaceEnable=maybe", "limitMax=twenty" }) Assert.Contains("cannot set '" + word + "'", log.ToString());
	}

	[Fact]
	public void PlaceAtMovesTheBodyWithoutTheCrashCheckFiring() {
		Build(false, go => {
			Part<GSurface>(go, "wing", Vector3.zero, new Vector3(4f, 0.1f, 1f));
			// The ground on the default layer, as in the host's GAircraft scene.
			GameObject ground = new GameObject("ground");
			ground.transform.position = new Vector3(0f, -0.5f, 0f);
			ground.AddComponent<BoxCollider>().size = new Vector3(10000f, 1f, 10000f);
		});
		// With no hold time, any jolt past the threshold crashes at once, so a 500 m jump read as
		// motion would crash.
		plane.crashAcceleration2HoldTime = 0f;
		plane.rigidbody.velocity = new Vector3(0f, 0f, 20f);
		Engine.Run(1f);
		plane.placeAt(new Vector3(500f, 200f, 0f), Vector3.zero);
		Engine.Frame();
		Assert.True((plane.transform.position - new Vector3(500f, 200f, 0f)).magnitude < 1f, plane.transform.position.ToString());
		// The ground's top is at y 0, so the drone is about 200 m above it.
		Assert.InRange(plane.distanceToGround, 199f, 201f);
		Engine.Run(1f);
		Assert.False(plane.isCrashed);
		Assert.True(plane.rigidbody.velocity.magnitude < 40f, plane.rigidbody.velocity.ToString());
	}

	[Fact]
	public void RotorTurnsTheBodyBackTowardItsLastAxisWhenYawedAndBanked() {
		GDrive rotor = null;
		Build(true, go => {
			rotor = Part<GDrive>(go, "rotor", new Vector3(0f, 1f, 0f), Vector3.one);
			rotor.type = GDrive.TDriveType.rotor;
		});
		plane.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.Frame();
		// Banked 30 degrees at once, the rotor (blades of 40 of 140 kg) pulls it part of the way back.
		plane.transform.rotation = Quaternion.Euler(0f, 90f, 30f);
		Engine.Frame();
		float tilt = Vector3.Angle(rotor.transform.up, Vector3.up);
		Assert.InRange(tilt, 15f, 25f);
		// Its axis, tilted toward +z, swings back in that plane, not sideways.
		Assert.InRange(rotor.transform.up.x, -0.01f, 0.01f);
	}

	[Fact]
	public void VibrationStaysWithinItsSaturation() {
		GAircraft g = new GameObject("vibrating").AddComponent<GAircraft>();
		g.vibration(0);
		g.vibrators[0].maxAmplitude = 5f;
		g.vibrators[0].saturationAt = 0.05f;
		float peak = 0f;
		// 2000 steps of 0.01 s make 20 s. Even with amplitude 5 the output never passes the 0.05
		// saturation, and its peak reaches it exactly.
		for (int i = 0; i < 2000; i++) {
			float v = Mathf.Abs(g.vibration(0, 0.01f));
			Assert.True(v <= 0.05f, "vibration " + v);
			peak = Mathf.Max(peak, v);
		}
		Assert.Equal(0.05f, peak);
	}

	[Fact]
	public void CrashCheckFiresOnlyPastThresholdAndHoldTime() {
		Build(false, go => { });
		Func<float, int, bool> jolts = (size, frames) => {
			for (int i = 0; i < frames; i++) {
				// The velocity flips by ±size/2 each frame: a change of size every 0.02 s.
				plane.rigidbody.velocity = Vector3.right * (i % 2 == 0 ? size : -size) / 2f;
				Engine.Frame();
			}
			return plane.isCrashed;
		};
		Assert.False(jolts(9f, 100));   // below crashAcceleration1Threshold (9.5) for 2 s
		Assert.False(jolts(12f, 40));   // above it for 0.8 s, under the 1 s hold time
		// This call continues the previous run: 40 + 20 frames is 1.2 s above the threshold.
		Assert.True(jolts(12f, 20));    // and past it
	}
}
