using System;
using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
	/// <summary>
	/// Where an input channel comes from: its keys, a Unity axis, or a Unity axis inverted.
	/// </summary>
	public enum TAxisSource
	{
		keys,
		unity_axis,
		inv_unity_axis
	}

	/// <summary>
	/// How the airflow at a part is measured: the rigidbody's point velocity, or the part's own
	/// filtered position change per step; the WithPropwash variants add the prop wash along the
	/// aircraft's forward axis.
	/// </summary>
	public enum TSurfaceMethod
	{
		rigidbodyGetPointVelocity,
		rigidbodyGetPointVelocityWithPropwash,
		deltaFiltered,
		deltaFilteredWithPropwash
	}

	/// <summary>
	/// The ground effect near the ground: none, or one of the airplane and helicopter models.
	/// </summary>
	public enum TGroundEffectType
	{
		none,
		airplane,
		airplanesoft,
		airplanesoft2,
		helicopter,
		helicoptersoft
	}

	/// <summary>
	/// airplane keeps flying after a crash, helicopter loses its forces, nonested turns the crash
	/// check off.
	/// </summary>
	public enum TCrashType
	{
		airplane,
		helicopter,
		nonested
	}

	/// <summary>
	/// One vibrator of vibration(): the limits its sub-vibrators are rolled within, and the bound
	/// of their sum.
	/// </summary>
	public class VibratorDesc
	{
		public int subvibratorsCount = 0;
		public VibratorSubvibratorDesc[] subvibrators;
		public float maxTime = 2.0f;
		public float minFrequency = 5.0f;
		public float maxFrequency = 30.0f;
		public float expFrequency = 2.0f;
		public float maxAmplitude = 1.0f;
		public float amplitudeToFrequencyRatio = 0.5f;
		public float saturationAt = 1.0f;
	}

	public class VibratorSubvibratorDesc
	{
		public float totalTime = 0;
		public float remainingTime = 0;
		public float frequency = 0;
		public float amplitude = 0;
	}

	private class LabeledSurfaceTrailDesc
	{
		public GameObject gameObject = null;

		public GTrail.TTrailMode mode = GTrail.TTrailMode.standard;
		public float heightThreshold = 100000f;
		[NonSerialized]
		public int linePoint = 0;
		[NonSerialized]
		public Vector3[] linePoints;
		[NonSerialized]
		public bool[] linePointsEnabled;
		[NonSerialized]
		public LineRenderer lineRenderer = null;
	}

	private partial class LabeledSurfaceDriveDesc
	{
		public Transform transform { get { return gameObject.transform; } }

		public bool powered = true;
		public float poweredFactorFilter = 0.01f;
		public string powerControlByPivot = string.Empty;
		public string powerCyclicForwardControlByPivot = string.Empty;
		public string powerCyclicSideControlByPivot = string.Empty;
		public string shaftOutputPivotId = string.Empty;
		// throttle: rpm = (idle + (max - idle) * throttle) * ratio, eased by the filter each step
		public float throttleMax = 1.0f;
		public float throttleAfterburner = 1.5f;
		public float throttleRpmConversionRatio = 2000.0f;
		public float throttleRpmConversionFilter = 0.05f;
		public float throttleBiasOffset = 0.0f;
		public float throttleBiasMultiplier = 1.0f;
		public float throttleForwardRearOffset = 0.0f;
		// blades
		public float bladeLength = 1.0f;
		public float bladeWidthMin = 0.1f;
		public float bladeWidthMax = 0.2f;
		public int bladeNumber = 2;
		public float bladeAngleYaw = 15.0f;
		public float bladeAnglePitch = 0.0f;
		public float bladeShapeCoefficient = 1.0f;
		public float bladeMass = 20.0f;
		// rotor
		public float rotorCollectiveBias = 0.0f;
		public float rotorCollectiveCoefficient = 1.0f;
		public float rotorCyclicForwardCoefficient = 1.0f;
		public float rotorCyclicSideCoefficient = 1.0f;
		public float rotorAutorotationCoefficient = 0.0f;
		[NonSerialized]
		public float rotorGyroscopicCoefficient = 0.0f;
		[NonSerialized]
		public Vector3 rotorGyroscopicLastUp = Vector3.up;
		// rotor_basic
		public float theoreticalTargetRpms = 300.0f;
		public float basicRotorAirdensityBias = 1.196f;
		public float basicRotorAirdensityExp = 1.0f;
		public float basicRotorBladeForcePoint = 0.5f;
		public float basicRotorVelocityFactor = 2.0f;
		public float basicRotorProjectedVelocityFactor = 1.0f;
		public float basicRotorProjectedVelocityMultiplier = 1.0f;
		public float basicRotorProjectedVelocityForwardOffset = 0.25f;
		public float basicRotorProjectedVelocityRearOffset = 0.25f;
		public float basicRotorProjectedVelocityLeftOffset = 0.25f;
		public float basicRotorProjectedVelocityRightOffset = 0.25f;
		public Vector3 basicRotorTailOffset = new Vector3(0.0f, 0.0f, -5.0f);
		public float basicRotorVariationMultiplier = 0.1f;
		public float climbReductionWithSpeed = 0.5f;
		public float climbReductionWithSpeedAtSpeed = 50.0f;
		public float climbReductionWithVerticalSpeed = 0.5f;
		public float climbReductionWithVerticalSpeedAtSpeed = 10.0f;
		public float dumperForceMultiplier = 1.0f;
		public float yawForceMultiplier = 100.0f;
		public float commonFilter = 0.1f;
		public float pitchFilter = 0.1f;
		public float rollFilter = 0.1f;
		public float yawFilter = 0.1f;
		public float dumperFilter = 0.1f;
		public float overspeedPitchFactorAtSpeed = 10.0f;
		public float overspeedPitchFactorExponent = 2.0f;
		public float overspeedPitchFactorMin = 0.0f;
		public float overspeedPitchFactorMax = 1.0f;
		public float overspeedPitchFactorMultiplier = 0.0f;
		public float overspeedPitchFactorOffsetSpeed = 0.0f;
		public float overspeedPitchFactorOffsetValue = 0.0f;
		public float overspeedPitchFactorVibration = 0.0f;
		public int overspeedPitchFactorVibratorId = 0;
		public float overspeedRollFactor = 1.0f;
		public float overspeedRollFactorAtSpeed = 10.0f;
		public float overspeedRollFactorExponent = 2.0f;
		public float overspeedRollFactorMin = 0.0f;
		public float overspeedRollFactorMax = 1.0f;
		public float overspeedRollFactorMultiplier = 0.0f;
		public float overspeedRollFactorOffsetSpeed = 0.0f;
		public float overspeedRollFactorOffsetValue = 0.0f;
		public float overspeedRollFactorVibration = 0.0f;
		public int overspeedRollFactorVibratorId = 1;
		public float overspeedYawFactorAtSpeed = 10.0f;
		public float overspeedYawFactorExponent = 2.0f;
		public float overspeedYawFactorMin = 0.0f;
		public float overspeedYawFactorMax = 1.0f;
		public float overspeedYawFactorMultiplier = 0.0f;
		public float overspeedYawFactorOffsetValue = 0.0f;
		public float overspeedYawFactorVibration = 0.0f;
		public int overspeedYawFactorVibratorId = 2;
		[NonSerialized]
		public Vector3 lastPosition = Vector3.zero;
		// prop wash drawn on the trails
		public bool bladeWashEnabled = true;
		public float bladeWashRadiusTangent = 2.0f;
	}
}
