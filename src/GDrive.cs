using System;
using UnityEngine;

/// <summary>
/// An engine part of the aircraft: propeller, rotor, tail rotor, the simplified rotor_basic, or a
/// plain shaft (basic, sin, cos). GAircraft spins it each physics step from its control input,
/// turns the rpm into thrust and applies it at this part, and publishes the shaft revolutions and
/// rpm as named pivot values. The fields mirror GAircraft.LabeledSurfaceDriveDesc.
/// </summary>
public class GDrive : MonoBehaviour
{
	public enum TDriveType
	{
		basic,
		propeller,
		rotor,
		tailrotor,
		rotor_basic,
		forward_rotor2,
		up_rotor2,
		right_rotor2,
		sin,
		cos
	}

	/// <summary>
	/// The input that drives a power channel. defaultvalue: throttle for the power (rudder for tail
	/// rotors), elevator for forward cyclic, ailerons for side cyclic. pivot reads the named value
	/// given in the matching ...Pivot field.
	/// </summary>
	public enum TDrivePowerControlBy
	{
		defaultvalue,
		throttle,
		elevator,
		ailerons,
		rudder,
		pivot
	}

	public TDriveType type = TDriveType.basic;
	public bool powered = true;
	[NonSerialized]
	public float poweredFactor = 0.0f;
	public float poweredFactorFilter = 0.01f;
	public TDrivePowerControlBy powerControlBy;
	public string powerControlByPivot = string.Empty;
	public TDrivePowerControlBy powerCyclicForwardControlBy;
	public string powerCyclicForwardControlByPivot = string.Empty;
	public TDrivePowerControlBy powerCyclicSideControlBy;
	public string powerCyclicSideControlByPivot = string.Empty;
	public string shaftOutputPivotId = string.Empty;

	// throttle: rpm = (idle + (max - idle) * throttle) * ratio, eased by the filter each step
	public float throttleIdle = 0.0f;
	public float throttleMax = 1.0f;
	public float throttleAfterburner = 1.5f;
	public float throttleRpmConversionRatio = 2000.0f;
	public float throttleRpmConversionFilter = 0.05f;
	public float throttleBiasOffset = 0.0f;
	public float throttleBiasMultiplier = 1.0f;
	public float throttleForwardRearOffset = 0.0f;
	public float throttleLeftRightOffset = 0.0f;

	// blades
	public float bladeLength = 1.0f;
	public float bladeWidthMin = 0.1f;
	public float bladeWidthMax = 0.2f;
	public int bladeNumber = 2;
	public float bladeAngleYaw = 15.0f;
	public float bladeAnglePitch = 0.0f;
	public float bladeShapeCoefficient = 1.0f;
	public float bladeMass = 20.0f;
	[NonSerialized]
	public float bladeWashSpeed = 0.0f;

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
	public float overspeedYawFactorOffsetSpeed = 0.0f;
	public float overspeedYawFactorOffsetValue = 0.0f;
	public float overspeedYawFactorVibration = 0.0f;
	public int overspeedYawFactorVibratorId = 2;

	[NonSerialized]
	public float drive_rpm = 0.0f;
	[NonSerialized]
	public float drive_shaft = 0.0f;
	[NonSerialized]
	public float drive_output = 0.0f;
	[NonSerialized]
	public Vector3 lastPosition = Vector3.zero;
	[NonSerialized]
	public LineRenderer lineRenderer = null;
}
