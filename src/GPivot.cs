using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A moving part of the aircraft (control surface, gear leg, propeller spinner). GAircraft turns it
/// each physics step about its rotationPivotAxis by the sum of its three channels, clamped to
/// [limitMin, limitMax], on top of its rest pose (localEulerAngles, taken when the aircraft
/// starts) and the fixed offsets. The fields mirror GAircraft.LabeledSurfacePivotDesc.
/// </summary>
public class GPivot : MonoBehaviour
{
	/// <summary>
	/// The local axis the part turns about.
	/// </summary>
	public enum TAxisOrientation
	{
		right,
		up,
		forward
	}

	/// <summary>
	/// What a channel follows. The control inputs (0 to 1) map to the channel's angle between
	/// PivotAngleWhenMin and PivotAngleWhenMax; pivot reads the named value SourceName (for
	/// example a drive's shaft revolutions) and turns PivotTurnsPerUnit turns per unit from
	/// PivotAngleWhenMin.
	/// </summary>
	public enum TAxisSource
	{
		none,
		elevator,
		ailerons,
		rudder,
		throttle,
		flaps,
		gears,
		brakes,
		trails,
		pivot
	}

	public float rotationAroundForwardOffset = 0.0f;
	public float rotationAroundRightOffset = 0.0f;
	public float rotationAroundUpOffset = 0.0f;
	public TAxisOrientation rotationPivotAxis = TAxisOrientation.right;
	public TAxisSource ch1Source;
	public string ch1SourceName = "none";
	public float ch1PivotAngleWhenMin = 0.0f;
	public float ch1PivotAngleWhenMax = 0.0f;
	public float ch1PivotTurnsPerUnit = 1.0f;
	public TAxisSource ch2Source;
	public string ch2SourceName = "none";
	public float ch2PivotAngleWhenMin = 0.0f;
	public float ch2PivotAngleWhenMax = 0.0f;
	public float ch2PivotTurnsPerUnit = 1.0f;
	public TAxisSource ch3Source;
	public string ch3SourceName = "none";
	public float ch3PivotAngleWhenMin = 0.0f;
	public float ch3PivotAngleWhenMax = 0.0f;
	public float ch3PivotTurnsPerUnit = 1.0f;
	[NonSerialized]
	public Vector3 localEulerAngles = Vector3.zero;
	public float limitMin = -1e9f;
	public float limitMax = 1e9f;

	private static Dictionary<string, float> anyPivot = new Dictionary<string, float>();

	/// <summary>
	/// The named value id, 0 when it was never set. Drives publish their shaft revolutions under
	/// their shaftOutputPivotId and their rpm under that id plus ".rpm".
	/// </summary>
	public static float getAnyPivot(string id)
	{
		float value;
		return anyPivot.TryGetValue(id, out value) ? value : 0.0f;
	}

	public static void setAnyPivot(string id, float value)
	{
		anyPivot[id] = value;
	}
}
