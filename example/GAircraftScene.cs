// The host's code building the GAircraft scene (`dotnet run --project example -- gaircraft`): a
// ground and one small propeller aircraft made of parts, started in flight. Keys: R/T or 1..0 the
// throttle, W/S the elevator, Z the smoke trail; `inspect aircraft` shows it move.
using UnityEngine;

public static class GAircraftScene {
	public static void Build() {
		GameObject ground = new GameObject("ground");
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(10000f, 1f, 10000f);

		GameObject aircraft = new GameObject("aircraft");
		aircraft.transform.position = new Vector3(0f, 100f, 0f);
		Rigidbody body = aircraft.AddComponent<Rigidbody>();
		body.mass = 500f;
		GAircraft plane = aircraft.AddComponent<GAircraft>();
		plane.globalDebugNodes = false;
		plane.globalDebugMore = false;
		plane.simulationFirstFrames = 0;
		plane.kineticsInertiaTensor = new Vector3(1200f, 2000f, 1000f);
		plane.inputElevatorSource = GAircraft.TAxisSource.keys;
		plane.inputAileronsSource = GAircraft.TAxisSource.keys;
		// Starts nose level at 24 m/s with the throttle at 75%, where it sinks slowly.
		plane.placeAt(aircraft.transform.position, Vector3.zero, 24f, 0.75f);

		GSurface wing = Part<GSurface>("wing", aircraft, new Vector3(0f, 0f, 0f), new Vector3(10f, 0.1f, 1.5f));
		wing.propWashFactor = 0f;
		GSurface tail = Part<GSurface>("tail", aircraft, new Vector3(0f, 0.3f, -4.5f), new Vector3(3f, 0.05f, 0.8f));
		tail.coefficientYLiftWhenZNegativeFlow = 0f;
		GSurface fin = Part<GSurface>("fin", aircraft, new Vector3(0f, 0.8f, -4.8f), new Vector3(1.2f, 0.05f, 1f));
		fin.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		fin.coefficientYLiftWhenZNegativeFlow = 0f;

		GPivot elevator = Part<GPivot>("elevator", aircraft, new Vector3(0f, 0.3f, -5.2f), new Vector3(3f, 0.05f, 0.6f));
		elevator.ch1Source = GPivot.TAxisSource.elevator;
		elevator.ch1PivotAngleWhenMin = -25f;
		elevator.ch1PivotAngleWhenMax = 25f;
		elevator.limitMin = -20f;
		elevator.limitMax = 20f;
		elevator.gameObject.AddComponent<GSurface>().coefficientYLiftWhenZNegativeFlow = 0f;

		GDrive propeller = Part<GDrive>("propeller", aircraft, new Vector3(0f, 0f, 2.6f), Vector3.one);
		propeller.type = GDrive.TDriveType.propeller;
		propeller.bladeAngleYaw = 25f;
		propeller.shaftOutputPivotId = "propeller";

		Part<GTrail>("smoke", aircraft, new Vector3(0f, 0f, -5.5f), Vector3.one);

		// A labelled part: the fuselage as a box that takes drag on all six faces and no lift.
		Part<Transform>("surface:fuselage surfaceEnableThin=false coefficientZDragWhenZNegativeFlow=0.1 coefficientYLiftWhenZNegativeFlow=0", aircraft, Vector3.zero, new Vector3(0.8f, 0.8f, 5f));
	}

	private static T Part<T>(string name, GameObject parent, Vector3 localPosition, Vector3 localScale) where T : Component {
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.transform.localPosition = localPosition;
		part.transform.localScale = localScale;
		return typeof(T) == typeof(Transform) ? (T)(Component)part.transform : part.AddComponent<T>();
	}
}
