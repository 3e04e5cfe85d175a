/*
 * Turns the aircraft's drives into rigidbody forces once per call, using Time.fixedDeltaTime as
 * the step length. Each entry of surfacedrives, then of labeled_surfacedrives, goes through the
 * same pipeline. It estimates the air velocity at the drive, picks its collective and cyclic
 * inputs, updates its rpm, derives its thrust, advances and publishes its shaft value through
 * GPivot, and pushes forces into the rigidbody. Both lists share scratch fields (tmp_v, prop_*),
 * the filtered rotor_basic forces and the kineticsGroundEffectForce sum, so the order of drives
 * changes the results. A last loop shows or hides labeled_surfacemisc renderers from rpm values
 * read back through GPivot.
 */
using System;
using UnityEngine;
public partial class GAircraft : MonoBehaviour
{
	#region drives
	/// <summary>
	/// Reads the rigidbody, the two drive arrays bounded by their count fields rather than their
	/// lengths, and the input*_output values. It returns nothing. Its results land in the rigidbody
	/// and in each drive's drive_rpm, drive_output, drive_shaft and bladeWashSpeed. They also land
	/// in total_engine_force, floor_effect_add, floor_effect_ctr, the shared
	/// engine_force_*_filtered fields and GPivot values.
	/// </summary>
	private void ProcessDrives()
	{
		// These locals carry the selected collective, forward-cyclic and side-cyclic inputs from
		// the selection switches to the rpm and thrust formulas of the same drive. Every iteration
		// overwrites all three before they are read, so they never carry a value from one drive to
		// the next.
		float _throttle = 0f;
		float _forward_throttle = 0f;
		float _side_throttle = 0f;
		// Restarts at zero each call and sums drive_output over both lists. It ends at zero
		// whenever isCrashed is set, because it is cleared after every addition.
		total_engine_force = 0f;
		// Sampled once at the aircraft's position and added to every drive's point velocity below,
		// so all drives see the same wind term regardless of where they sit on the body.
		neg_windspeed = GWindBasic.windAt(base.gameObject.transform.position);
		// Rebuilt during the loops: each rotor-type drive adds to it, and the helicopter ground
		// effect reads the running total. A drive processed before the first rotor therefore sees
		// zero, and later drives see the sum so far.
		kineticsGroundEffectForce = 0f;
		for (int i = 0; i < this.surfacedrives_count; i++)
		{
			// tmp_transform stays set to this drive's transform for the whole iteration; its
			// position is both the velocity sample point and the value stored into lastPosition at
			// the end.
			this.tmp_transform = this.surfacedrives[i].transform;
			// lastPosition is blended toward the current position before the delta velocity is
			// taken. Because the end of the previous iteration stored that step's raw position,
			// the delta velocity becomes (1 - f) times the true displacement rate, with f =
			// kineticsSurfaceDeltaFilter * globalSimulationScale. Example: moved 0 to 1 m in 0.02
			// s with f = 0.5 gives lastPosition 0.5 and 25 m/s instead of 50. With f = 1 the delta
			// velocity is zero.
			this.surfacedrives[i].lastPosition = this.surfacedrives[i].lastPosition * (1f - (this.kineticsSurfaceDeltaFilter * this.globalSimulationScale)) + this.tmp_transform.position * this.kineticsSurfaceDeltaFilter * this.globalSimulationScale;
			// Picks how tmp_v, the drive's air velocity, is measured. It comes from the
			// rigidbody's point velocity or from the filtered position delta, each with or without
			// propwash, and each is then adjusted for ground effect.
			switch (this.kineticsSurfaceMethod)
			{
			case GAircraft.TSurfaceMethod.rigidbodyGetPointVelocity:
				// GetPointVelocity includes the body's spin, so drives far from the centre of mass
				// also get the rotational speed at their position.
				this.tmp_v = base.gameObject.rigidbody.GetPointVelocity(this.tmp_transform.position) + this.neg_windspeed;
				// Ground effect only acts while distanceToGround is under
				// kineticsGroundEffectProbeMaxDistance, but its strength uses this drive's own
				// height above yPositionOfGround, so drives at different heights get different
				// amounts.
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					// Subtracts from the vertical component a share of the horizontal speed.
					// Dividing by Pow(1/c, h/d) equals multiplying by c^(h/d), so with c below 1
					// the share fades with height. Example: horizontal 40 m/s, max 0.1, c 0.5, d
					// 2, height 2 gives a divisor of 2, so tmp_v.y drops by 2 m/s. At height 0 it
					// would drop by 4.
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					// Uses the same height falloff but scales it by kineticsGroundEffectForce
					// instead of horizontal speed. It has no effect until a rotor drive earlier in
					// this call has added to that sum.
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.rigidbodyGetPointVelocityWithPropwash:
				this.tmp_v = base.gameObject.rigidbody.GetPointVelocity(this.tmp_transform.position) + this.neg_windspeed;
				if (this.kineticsPropwash_internal > 0f)
				{
					// Propwash runs along the aircraft's forward axis, not the drive's, scaled by
					// tmp_propWashFactor. A zero or negative kineticsPropwash_internal adds
					// nothing.
					this.tmp_v += this.kineticsPropwash_internal * base.gameObject.transform.forward * this.tmp_propWashFactor;
				}
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.deltaFiltered:
				// Dividing the filtered displacement by Time.fixedDeltaTime gives a speed only if
				// exactly one physics step separates consecutive calls. This method sees only the
				// drive's actual movement, not the body's velocity field.
				this.tmp_v = (this.tmp_transform.position - this.surfacedrives[i].lastPosition) / Time.fixedDeltaTime + this.neg_windspeed;
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.deltaFilteredWithPropwash:
			// Any unlisted kineticsSurfaceMethod falls through to this branch. It is the only
			// method that supports the soft ground-effect types.
			default:
				this.tmp_v = (this.tmp_transform.position - this.surfacedrives[i].lastPosition) / Time.fixedDeltaTime + this.neg_windspeed;
				if (this.kineticsPropwash_internal > 0f)
				{
					this.tmp_v += this.kineticsPropwash_internal * base.gameObject.transform.forward * this.tmp_propWashFactor;
				}
				// The soft types leave tmp_v alone. They compute a lift multiplier, add it to
				// floor_effect_add and count it in floor_effect_ctr, which this method only ever
				// increases.
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplanesoft && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					// The airplanesoft multiplier is c * d / height, floored at 1. Example: c 2, d
					// 1, height 0.5 gives 4; height 4 gives 0.5, raised to 1.
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectCoeficient * this.kineticsGroundEffectCoeficientDistance / (this.tmp_transform.position.y - this.yPositionOfGround);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					this.floor_effect_add += this.ProcessLiftnDragOfElement_klift;
					this.floor_effect_ctr++;
				}
				else if ((this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplanesoft2 || this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicoptersoft) && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					if (Mathf.Abs(this.kineticsGroundEffectCoeficient) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficient = float.MinValue;
					}
					if (Mathf.Abs(this.kineticsGroundEffectCoeficientDistance) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficientDistance = float.MinValue;
					}
					// airplanesoft2 and helicoptersoft use max * (max / c)^(-height / d), clamped
					// between 1 and max. Example: max 2, c 1, d 1 gives 2 at height 0 and 1 at
					// height 1. Height 2 gives 0.5, which becomes 1.
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue * Mathf.Pow(this.kineticsGroundEffectMaxValue / this.kineticsGroundEffectCoeficient, -(this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					if (this.ProcessLiftnDragOfElement_klift > this.kineticsGroundEffectMaxValue)
					{
						this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue;
					}
					this.floor_effect_add += this.ProcessLiftnDragOfElement_klift;
					this.floor_effect_ctr++;
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			}
			// When GAircraftDropPointVelocity is set, the drive sees still air, so every
			// speed-dependent term below acts as at rest. Otherwise the velocity is divided by
			// globalSimulationScale, so a scale of 2 halves it.
			if (GAircraftDropPointVelocity)
			{
				this.tmp_v = Vector3.zero;
			}
			else
			{
				this.tmp_v /= this.globalSimulationScale;
			}
			// Chooses the collective input. defaultvalue and any unlisted value use the throttle,
			// except tailrotor and right_rotor2, which take the rudder so they answer yaw input.
			switch (this.surfacedrives[i].powerControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				switch (this.surfacedrives[i].type)
				{
				default:
					_throttle = this.inputThrottle_output;
					break;
				case GDrive.TDriveType.tailrotor:
				case GDrive.TDriveType.right_rotor2:
					_throttle = this.inputRudder_output;
					break;
				}
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				// Pivot mode reads a named GPivot value. This lets a drive follow any published
				// value, including a shaft or rpm output that these loops write.
				_throttle = GPivot.getAnyPivot(this.surfacedrives[i].powerControlByPivot);
				break;
			}
			// Forward cyclic defaults to the elevator and side cyclic to the ailerons. Only the
			// rotor and rotor_basic types use these two values.
			switch (this.surfacedrives[i].powerCyclicForwardControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				_forward_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_forward_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_forward_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_forward_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_forward_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				_forward_throttle = GPivot.getAnyPivot(this.surfacedrives[i].powerCyclicForwardControlByPivot);
				break;
			}
			switch (this.surfacedrives[i].powerCyclicSideControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				_side_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_side_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_side_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_side_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_side_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				_side_throttle = GPivot.getAnyPivot(this.surfacedrives[i].powerCyclicSideControlByPivot);
				break;
			}
			// This switch updates drive_rpm. Engine-like types follow the throttle, rotor and
			// tailrotor run toward throttleMax, and rotor_basic computes and applies all its
			// forces here. The rotor2 types are left untouched.
			switch (this.surfacedrives[i].type)
			{
			default:
				// Throttle up to 1 maps idle to max, and above 1 maps max to afterburner. Example:
				// idle 1000, max 5000, afterburner 7000 gives a target of 3000 at throttle 0.5 and
				// 6000 at 1.5. The target is multiplied by throttleRpmConversionRatio and
				// kThrottle_ntr_multiplier, then low-passed. With filter 0.1 and both factors 1,
				// rpm 0 reaches 300 after one step at throttle 0.5.
				if (_throttle <= 1f)
				{
					this.surfacedrives[i].drive_rpm = (1f - this.surfacedrives[i].throttleRpmConversionFilter) * this.surfacedrives[i].drive_rpm + this.surfacedrives[i].throttleRpmConversionFilter * (this.surfacedrives[i].throttleIdle + (this.surfacedrives[i].throttleMax - this.surfacedrives[i].throttleIdle) * _throttle) * this.surfacedrives[i].throttleRpmConversionRatio * this.kThrottle_ntr_multiplier;
					if (this.globalRenderForceVectors && this.surfacedrives[i].lineRenderer != null)
					{
						// Debug colouring marks the normal range with red and the afterburner
						// range with yellow.
						this.surfacedrives[i].lineRenderer.SetColors(Color.blue, Color.red);
					}
				}
				else
				{
					this.surfacedrives[i].drive_rpm = (1f - this.surfacedrives[i].throttleRpmConversionFilter) * this.surfacedrives[i].drive_rpm + this.surfacedrives[i].throttleRpmConversionFilter * (this.surfacedrives[i].throttleMax + (this.surfacedrives[i].throttleAfterburner - this.surfacedrives[i].throttleMax) * (_throttle - 1f)) * this.surfacedrives[i].throttleRpmConversionRatio * this.kThrottle_ntr_multiplier;
					if (this.globalRenderForceVectors && this.surfacedrives[i].lineRenderer != null)
					{
						this.surfacedrives[i].lineRenderer.SetColors(Color.blue, Color.yellow);
					}
				}
				break;
			case GDrive.TDriveType.rotor:
			case GDrive.TDriveType.tailrotor:
				// Rotor rpm ignores the throttle and relaxes toward throttleMax times the ratio,
				// without kThrottle_ntr_multiplier. For the rotor type, the thrust switch filters
				// drive_rpm a second time in the same step with an autorotation term.
				this.surfacedrives[i].drive_rpm = (1f - this.surfacedrives[i].throttleRpmConversionFilter) * this.surfacedrives[i].drive_rpm + this.surfacedrives[i].throttleRpmConversionFilter * this.surfacedrives[i].throttleMax * this.surfacedrives[i].throttleRpmConversionRatio;
				if (this.globalRenderForceVectors && this.surfacedrives[i].lineRenderer != null)
				{
					this.surfacedrives[i].lineRenderer.SetColors(Color.blue, Color.yellow);
				}
				break;
			case GDrive.TDriveType.rotor_basic:
				// poweredFactor eases toward 1 once simulationFirstFrames_complete is set and the
				// drive is powered, and toward 0 otherwise. Example: with poweredFactorFilter 0.1
				// from 0 it goes 0.1, 0.19, 0.271. It scales the four lift factors, the damping
				// force, the roll and yaw overspeed forces and the final rpm.
				if (this.simulationFirstFrames_complete && this.surfacedrives[i].powered)
				{
					this.surfacedrives[i].poweredFactor = this.surfacedrives[i].poweredFactor * (1f - this.surfacedrives[i].poweredFactorFilter) + 1f * this.surfacedrives[i].poweredFactorFilter;
				}
				else
				{
					this.surfacedrives[i].poweredFactor = this.surfacedrives[i].poweredFactor * (1f - this.surfacedrives[i].poweredFactorFilter) + 0f * this.surfacedrives[i].poweredFactorFilter;
				}
				// klift starts at 1, so the damping force is unchanged unless the helicoptersoft
				// ground effect applies just below.
				this.ProcessLiftnDragOfElement_klift = 1f;
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicoptersoft && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					if (Mathf.Abs(this.kineticsGroundEffectCoeficient) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficient = float.MinValue;
					}
					if (Mathf.Abs(this.kineticsGroundEffectCoeficientDistance) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficientDistance = float.MinValue;
					}
					// Uses this rotor's height. Close to the ground, the damping force on descent
					// can grow by up to kineticsGroundEffectMaxValue.
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue * Mathf.Pow(this.kineticsGroundEffectMaxValue / this.kineticsGroundEffectCoeficient, -(this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					if (this.ProcessLiftnDragOfElement_klift > this.kineticsGroundEffectMaxValue)
					{
						this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue;
					}
				}
				// Splits the air velocity into the drive's own axes: tmp_y runs along the rotor's
				// up axis, and tmp_xz is the speed across the rotor plane.
				this.tmp_x = Vector3.Dot(this.tmp_v, this.surfacedrives[i].gameObject.transform.right);
				this.tmp_y = Vector3.Dot(this.tmp_v, this.surfacedrives[i].gameObject.transform.up);
				this.tmp_z = Vector3.Dot(this.tmp_v, this.surfacedrives[i].gameObject.transform.forward);
				this.tmp_xz = Mathf.Sqrt(this.tmp_x * this.tmp_x + this.tmp_z * this.tmp_z);
				float _powered = 1f * this.surfacedrives[i].poweredFactor;
				// Grows with speed across the rotor plane. Example: base 2, factor 10, tmp_xz 10
				// gives 2^-1 = 0.5 times the multiplier, and tmp_xz 5 gives 0.25. At zero speed
				// the exponent is negative infinity and, for a base above 1, the result is 0. It
				// feeds the angular damping and, divided by 6, each of the four lift factors.
				float _projectedVelocity = Mathf.Pow(this.surfacedrives[i].basicRotorVelocityFactor, -this.surfacedrives[i].basicRotorProjectedVelocityFactor / this.tmp_xz) * this.surfacedrives[i].basicRotorProjectedVelocityMultiplier;
				float _angularDamping = (100f - _projectedVelocity) / 105f;
				float _projectedShare = _projectedVelocity / 6f;
				float _forwardFactor = (this.surfacedrives[i].basicRotorProjectedVelocityForwardOffset + _projectedShare) * _powered;
				float _rearFactor = (this.surfacedrives[i].basicRotorProjectedVelocityRearOffset + _projectedShare) * _powered;
				float _leftFactor = (this.surfacedrives[i].basicRotorProjectedVelocityLeftOffset + _projectedShare) * _powered;
				float _rightFactor = (this.surfacedrives[i].basicRotorProjectedVelocityRightOffset + _projectedShare) * _powered;
				// Opposes motion along the rotor axis and grows with its square; tmp_y * |tmp_y|
				// keeps the sign. Example: multiplier 1, blade 5 m, kdrag 1, tmp_y 2 gives -π * 25
				// * 4 ≈ -314 before poweredFactor.
				float _dumperForce = -Mathf.PI * this.surfacedrives[i].dumperForceMultiplier * this.surfacedrives[i].bladeLength * this.surfacedrives[i].bladeLength * this.kdrag * this.tmp_y * Mathf.Abs(this.tmp_y) * _powered;
				// The ground-effect multiplier only amplifies the damping while the world-space
				// vertical velocity points downward.
				if (this.tmp_v.y < 0f)
				{
					_dumperForce *= this.ProcessLiftnDragOfElement_klift;
				}
				// Angular velocity is multiplied by (100 - projected) / 105 every step, so at zero
				// projected velocity about 95 percent remains. Each rotor_basic drive applies this
				// again, so two such drives compound the damping.
				base.gameObject.rigidbody.angularVelocity = base.gameObject.rigidbody.angularVelocity * _angularDamping;
				float _biasOffset = this.surfacedrives[i].throttleBiasOffset;
				float _biasMultiplier = this.surfacedrives[i].throttleBiasMultiplier;
				float _forwardRearOffset = this.surfacedrives[i].throttleForwardRearOffset;
				float _leftRightOffset = this.surfacedrives[i].throttleLeftRightOffset;
				// The weight of the whole rigidbody times throttleBiasMultiplier: multiplier 1
				// gives mass times the gravity magnitude. It is later scaled down by the capped
				// speed factor.
				float _hoverForce = base.gameObject.rigidbody.mass * Physics.gravity.magnitude * _biasMultiplier;
				float _yawMultiplier = this.surfacedrives[i].yawForceMultiplier;
				// 1 when the rotor axis points up, 0 when sideways and -1 when inverted. It is
				// cubed below, so the roll overspeed force keeps its sign and fades fast with
				// tilt: 0.8 cubed is 0.512.
				float _uprightness = Vector3.Dot(Vector3.up, this.surfacedrives[i].gameObject.transform.up);
				// Each vibration() result is scaled by the axis's Vibration setting. The sums are
				// added to the overspeed multipliers and, for yaw and pitch, to the direct
				// velocity change below.
				float _rollVibration = this.surfacedrives[i].overspeedRollFactorVibration * this.vibration(this.surfacedrives[i].overspeedRollFactorVibratorId);
				float _yawVibration = this.surfacedrives[i].overspeedYawFactorVibration * this.vibration(this.surfacedrives[i].overspeedYawFactorVibratorId);
				float _pitchVibration = this.surfacedrives[i].overspeedPitchFactorVibration * this.vibration(this.surfacedrives[i].overspeedPitchFactorVibratorId);
				// The three AtSpeed values are floored at 0.1 because they divide the overspeed
				// exponents, and their sum divides the rpm formula at the end of this case. The
				// floor is written back into the drive's fields.
				if (this.surfacedrives[i].overspeedPitchFactorAtSpeed <= 0.1f)
				{
					this.surfacedrives[i].overspeedPitchFactorAtSpeed = 0.1f;
				}
				float _rollOverspeedForce = base.gameObject.rigidbody.mass * (this.surfacedrives[i].overspeedRollFactorMultiplier + _rollVibration) * _uprightness * _uprightness * _uprightness * _powered;
				if (this.surfacedrives[i].overspeedRollFactorAtSpeed <= 0.1f)
				{
					this.surfacedrives[i].overspeedRollFactorAtSpeed = 0.1f;
				}
				float _yawOverspeedForce = base.gameObject.rigidbody.mass * (this.surfacedrives[i].overspeedYawFactorMultiplier + _yawVibration) * _powered;
				if (this.surfacedrives[i].overspeedYawFactorAtSpeed <= 0.1f)
				{
					this.surfacedrives[i].overspeedYawFactorAtSpeed = 0.1f;
				}
				float _pitchOverspeedForce = base.gameObject.rigidbody.mass * (this.surfacedrives[i].overspeedPitchFactorMultiplier + _pitchVibration);
				// Each overspeed factor is |exponent^(max(0, |tmp_z| + offsetSpeed) / atSpeed) -
				// 1|, clamped between Min and Max, plus OffsetValue. Only speed along the drive's
				// forward axis counts. Example: exponent 2, |tmp_z| 20, offset 0, atSpeed 10 gives
				// 2^2 - 1 = 3; with Max 1 that becomes 1, plus the offset value.
				float _pitchOverspeed = Mathf.Max(this.surfacedrives[i].overspeedPitchFactorMin, Mathf.Min(this.surfacedrives[i].overspeedPitchFactorMax, Math.Abs(Mathf.Pow(this.surfacedrives[i].overspeedPitchFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.surfacedrives[i].overspeedPitchFactorOffsetSpeed) / this.surfacedrives[i].overspeedPitchFactorAtSpeed) - 1f))) + this.surfacedrives[i].overspeedPitchFactorOffsetValue;
				float _yawOverspeed = Mathf.Max(this.surfacedrives[i].overspeedYawFactorMin, Mathf.Min(this.surfacedrives[i].overspeedYawFactorMax, Math.Abs(Mathf.Pow(this.surfacedrives[i].overspeedYawFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.surfacedrives[i].overspeedYawFactorOffsetSpeed) / this.surfacedrives[i].overspeedYawFactorAtSpeed) - 1f))) + this.surfacedrives[i].overspeedYawFactorOffsetValue;
				float _rollOverspeed = Mathf.Max(this.surfacedrives[i].overspeedRollFactorMin, Mathf.Min(this.surfacedrives[i].overspeedRollFactorMax, Math.Abs(Mathf.Pow(this.surfacedrives[i].overspeedRollFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.surfacedrives[i].overspeedRollFactorOffsetSpeed) / this.surfacedrives[i].overspeedRollFactorAtSpeed) - 1f))) + this.surfacedrives[i].overspeedRollFactorOffsetValue;
				// When either the yaw or the pitch factor exceeds 0.1 in magnitude, the rigidbody
				// velocity is changed directly. The sideways change is the yaw factor times the
				// yaw vibration, and the upward change is the pitch factor times the pitch
				// vibration. With zero Vibration settings nothing changes.
				if (Mathf.Abs(_yawOverspeed) > 0.1f || Mathf.Abs(_pitchOverspeed) > 0.1f)
				{
					base.gameObject.rigidbody.velocity += base.gameObject.transform.right * _yawOverspeed * _yawVibration + base.gameObject.transform.up * _pitchOverspeed * _pitchVibration;
				}
				// Rudder input 0.5 is neutral. The yaw force is the offset from it times
				// yawForceMultiplier, plus the yaw overspeed force times its factor.
				float _yawForce = (this.inputRudder_output - 0.5f) * _yawMultiplier + _yawOverspeedForce * _yawOverspeed;
				float _commonForce;
				// The vertical-speed exponent is positive when tmp_y and the biased throttle share
				// a sign, and negative otherwise; an exact zero in either takes the else branch.
				// Mathf.Min caps the combined speed factor at 0.005. Example: throttle 0.6, bias
				// 0, mass 1000, gravity 9.81, multiplier 1, factor at the cap gives 0.6 * 9810 *
				// 0.005 ≈ 29.4.
				if ((this.tmp_y > 0f && this.inputThrottle_output + _biasOffset > 0f) || (this.tmp_y < 0f && this.inputThrottle_output + _biasOffset < 0f))
				{
					_commonForce = (this.inputThrottle_output + _biasOffset) * _hoverForce * Mathf.Min(0.005f, Mathf.Pow(this.surfacedrives[i].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.surfacedrives[i].climbReductionWithSpeedAtSpeed) * Mathf.Pow(this.surfacedrives[i].climbReductionWithVerticalSpeed, Math.Abs(this.tmp_y) / this.surfacedrives[i].climbReductionWithVerticalSpeedAtSpeed));
				}
				else
				{
					_commonForce = (this.inputThrottle_output + _biasOffset) * _hoverForce * Mathf.Min(0.005f, Mathf.Pow(this.surfacedrives[i].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.surfacedrives[i].climbReductionWithSpeedAtSpeed) * Mathf.Pow(this.surfacedrives[i].climbReductionWithVerticalSpeed, -Math.Abs(this.tmp_y) / this.surfacedrives[i].climbReductionWithVerticalSpeedAtSpeed));
				}
				// Forward cyclic 0.5 is neutral. The speed factor 20 * Min(0.1, …) is at most 2,
				// so the input part peaks at 0.5 * 20 * 55.5 * 2 = 1110, plus the pitch overspeed
				// force.
				float _pitchForce = (_forward_throttle - 0.5f) * 20f * 55.5f * (20f * Mathf.Min(0.1f, Mathf.Pow(this.surfacedrives[i].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.surfacedrives[i].climbReductionWithSpeedAtSpeed))) + _pitchOverspeedForce * _pitchOverspeed;
				// Side cyclic works the same way but with 100 * 1.9, peaking at 190. Its overspeed
				// part takes the sign of overspeedRollFactor.
				float _rollForce = (_side_throttle - 0.5f) * 100f * 1.9f * (20f * Mathf.Min(0.1f, Mathf.Pow(this.surfacedrives[i].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.surfacedrives[i].climbReductionWithSpeedAtSpeed))) + _rollOverspeedForce * _rollOverspeed * Mathf.Sign(this.surfacedrives[i].overspeedRollFactor);
				float _commonFilter = this.surfacedrives[i].commonFilter;
				float _pitchFilter = this.surfacedrives[i].pitchFilter;
				float _rollFilter = this.surfacedrives[i].rollFilter;
				float _yawFilter = this.surfacedrives[i].yawFilter;
				float _dumperFilter = this.surfacedrives[i].dumperFilter;
				// These five filtered forces are fields shared by every rotor_basic drive in both
				// lists. Each drive pulls the one shared state toward its own raw value with its
				// own filter coefficient: filter 1 overwrites it, and 0 leaves it unchanged.
				this.engine_force_common_filtered = this.engine_force_common_filtered * (1f - _commonFilter) + _commonForce * _commonFilter;
				this.engine_force_pitch_filtered = this.engine_force_pitch_filtered * (1f - _pitchFilter) + _pitchForce * _pitchFilter;
				this.engine_force_roll_filtered = this.engine_force_roll_filtered * (1f - _rollFilter) + _rollForce * _rollFilter;
				this.engine_force_yaw_filtered = this.engine_force_yaw_filtered * (1f - _yawFilter) + _yawForce * _yawFilter;
				this.engine_force_dumper_filtered = this.engine_force_dumper_filtered * (1f - _dumperFilter) + _dumperForce * _dumperFilter;
				// This double test is true only for NaN, which fails every comparison. A NaN is
				// reset to 0 so it cannot stay in the filter state.
				if (!(this.engine_force_common_filtered >= 0f) && !(this.engine_force_common_filtered < 0f))
				{
					this.engine_force_common_filtered = 0f;
				}
				if (!(this.engine_force_pitch_filtered >= 0f) && !(this.engine_force_pitch_filtered < 0f))
				{
					this.engine_force_pitch_filtered = 0f;
				}
				if (!(this.engine_force_roll_filtered >= 0f) && !(this.engine_force_roll_filtered < 0f))
				{
					this.engine_force_roll_filtered = 0f;
				}
				if (!(this.engine_force_yaw_filtered >= 0f) && !(this.engine_force_yaw_filtered < 0f))
				{
					this.engine_force_yaw_filtered = 0f;
				}
				if (!(this.engine_force_dumper_filtered >= 0f) && !(this.engine_force_dumper_filtered < 0f))
				{
					this.engine_force_dumper_filtered = 0f;
				}
				// Forward and rear blade forces are clamped to ±100 times the mass, and left and
				// right to ±150 times.
				float _maxPitchForce = 100f * base.gameObject.rigidbody.mass;
				float _maxRollForce = 150f * base.gameObject.rigidbody.mass;
				float _forwardForce;
				// Each blade point gets the damping force plus (common ± cyclic) times its lift
				// factor. Pitch adds in front and subtracts behind, and roll adds on the left and
				// subtracts on the right. A positive throttleForwardRearOffset scales the front
				// common term by 1 + offset, and a negative one scales the rear by 1 - offset. A
				// negative throttleLeftRightOffset scales left by 1 + offset and right by 1 -
				// offset: -0.2 gives 0.8 and 1.2.
				if (_forwardRearOffset > 0f)
				{
					_forwardForce = this.engine_force_dumper_filtered + ((1f + _forwardRearOffset) * this.engine_force_common_filtered + this.engine_force_pitch_filtered) * _forwardFactor;
				}
				else
				{
					_forwardForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered + this.engine_force_pitch_filtered) * _forwardFactor;
				}
				float _rearForce;
				if (_forwardRearOffset < 0f)
				{
					_rearForce = this.engine_force_dumper_filtered + ((1f - _forwardRearOffset) * this.engine_force_common_filtered - this.engine_force_pitch_filtered) * _rearFactor;
				}
				else
				{
					_rearForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered - this.engine_force_pitch_filtered) * _rearFactor;
				}
				float _leftForce;
				if (_leftRightOffset < 0f)
				{
					_leftForce = this.engine_force_dumper_filtered + ((1f + _leftRightOffset) * this.engine_force_common_filtered + this.engine_force_roll_filtered) * _leftFactor;
				}
				else
				{
					_leftForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered + this.engine_force_roll_filtered) * _leftFactor;
				}
				float _rightForce;
				if (_leftRightOffset < 0f)
				{
					_rightForce = this.engine_force_dumper_filtered + ((1f - _leftRightOffset) * this.engine_force_common_filtered - this.engine_force_roll_filtered) * _rightFactor;
				}
				else
				{
					_rightForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered - this.engine_force_roll_filtered) * _rightFactor;
				}
				if (_forwardForce < -_maxPitchForce)
				{
					_forwardForce = -_maxPitchForce;
				}
				else
				{
					if (_forwardForce > _maxPitchForce)
					{
						_forwardForce = _maxPitchForce;
					}
				}
				if (_rearForce < -_maxPitchForce)
				{
					_rearForce = -_maxPitchForce;
				}
				else
				{
					if (_rearForce > _maxPitchForce)
					{
						_rearForce = _maxPitchForce;
					}
				}
				if (_leftForce < -_maxRollForce)
				{
					_leftForce = -_maxRollForce;
				}
				else
				{
					if (_leftForce > _maxRollForce)
					{
						_leftForce = _maxRollForce;
					}
				}
				if (_rightForce < -_maxRollForce)
				{
					_rightForce = -_maxRollForce;
				}
				else
				{
					if (_rightForce > _maxRollForce)
					{
						_rightForce = _maxRollForce;
					}
				}
				// Density enters as (airdensity /
				// basicRotorAirdensityBias)^basicRotorAirdensityExp. Density equal to the bias
				// gives 1, and exponent 1 makes the forces proportional to density.
				float _densityFactor = Mathf.Pow(this.airdensity / this.surfacedrives[i].basicRotorAirdensityBias, this.surfacedrives[i].basicRotorAirdensityExp);
				// Forces reach the rigidbody only while simulationForcesActive. The filtered
				// state, rpm, angular damping and direct velocity change above happen regardless.
				if (this.simulationForcesActive)
				{
					// The four lift forces act along the drive's up axis at
					// basicRotorBladeForcePoint times bladeLength in front, behind, left and
					// right. Unequal values give pitch and roll moments. Unlike the rotor and
					// engine forces further down, no rotor_basic force includes
					// globalSimulationScale.
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.surfacedrives[i].gameObject.transform.up * _forwardForce, this.surfacedrives[i].gameObject.transform.position + this.surfacedrives[i].gameObject.transform.forward * this.surfacedrives[i].basicRotorBladeForcePoint * this.surfacedrives[i].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.surfacedrives[i].gameObject.transform.up * _rearForce, this.surfacedrives[i].gameObject.transform.position - this.surfacedrives[i].gameObject.transform.forward * this.surfacedrives[i].basicRotorBladeForcePoint * this.surfacedrives[i].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.surfacedrives[i].gameObject.transform.up * _leftForce, this.surfacedrives[i].gameObject.transform.position - this.surfacedrives[i].gameObject.transform.right * this.surfacedrives[i].basicRotorBladeForcePoint * this.surfacedrives[i].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.surfacedrives[i].gameObject.transform.up * _rightForce, this.surfacedrives[i].gameObject.transform.position + this.surfacedrives[i].gameObject.transform.right * this.surfacedrives[i].basicRotorBladeForcePoint * this.surfacedrives[i].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					// The yaw force pushes along the drive's negative right axis at
					// basicRotorTailOffset, taken in the drive's local space. An offset behind the
					// rotor turns it into a yaw moment.
					base.gameObject.rigidbody.AddForceAtPosition(-_densityFactor * this.surfacedrives[i].gameObject.transform.right * this.engine_force_yaw_filtered, this.surfacedrives[i].gameObject.transform.TransformPoint(this.surfacedrives[i].basicRotorTailOffset));
				}
				// rotor_basic rpm is set outright, not filtered. It is the target rpm times
				// poweredFactor, raised or lowered by tmp_y over the sum of the three AtSpeed
				// values, which is at least 0.3 after the floors. Example: target 300, powered 1,
				// variation 0.1, tmp_y 3, sum 30 gives 303.
				this.surfacedrives[i].drive_rpm = _powered * this.surfacedrives[i].theoreticalTargetRpms * (1f + this.surfacedrives[i].basicRotorVariationMultiplier * this.tmp_y / (this.surfacedrives[i].overspeedYawFactorAtSpeed + this.surfacedrives[i].overspeedRollFactorAtSpeed + this.surfacedrives[i].overspeedPitchFactorAtSpeed));
				break;
			// The rotor2 types get no rpm update, so their drive_rpm keeps its previous value.
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			}
			// The second switch turns rpm into drive_output, the thrust magnitude applied further
			// down. basic and any unlisted type use the rpm itself as the output.
			switch (this.surfacedrives[i].type)
			{
			case GDrive.TDriveType.basic:
			default:
				this.surfacedrives[i].drive_output = this.surfacedrives[i].drive_rpm;
				break;
			case GDrive.TDriveType.propeller:
				// prop_v is a blade speed from rpm and bladeLength. 1.57079637 is π/2 in float, so
				// Cos(prop_a) equals the sine of bladeAngleYaw, and a zero angle gives zero normal
				// speed.
				this.prop_v = this.surfacedrives[i].drive_rpm * this.surfacedrives[i].bladeLength * 0.0523598762f;
				this.prop_a = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * Mathf.Deg2Rad;
				this.prop_vn = this.prop_v * Mathf.Cos(this.prop_a);
				// Starts as the airspeed along the aircraft's forward axis. If the blade's normal
				// speed exceeds it, the difference is used; otherwise the full normal speed is
				// used. Example: prop_vn 60 with airspeed 20 gives 40, and airspeed 70 gives 60.
				this.prop_vnd = Vector3.Dot(this.rigidbodyVelocity + this.neg_windspeed, base.gameObject.transform.forward);
				if (this.prop_vn > this.prop_vnd)
				{
					this.prop_vnd = this.prop_vn - this.prop_vnd;
				}
				else
				{
					this.prop_vnd = this.prop_vn;
				}
				// Blade area is bladeLength times the mean of the two widths. prop_o multiplies
				// that by the cosine of the pitch angle, the shape coefficient, kdrag and the
				// blade count.
				this.prop_s = 0.5f * this.surfacedrives[i].bladeLength * (this.surfacedrives[i].bladeWidthMin + this.surfacedrives[i].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.surfacedrives[i].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.surfacedrives[i].bladeShapeCoefficient * this.kdrag * this.surfacedrives[i].bladeNumber;
				// Propeller thrust is prop_o times prop_vnd squared, so its sign follows prop_o
				// alone. bladeWashSpeed keeps the speed used.
				this.surfacedrives[i].drive_output = this.prop_o * this.prop_vnd * this.prop_vnd;
				this.surfacedrives[i].bladeWashSpeed = this.prop_vnd;
				break;
			case GDrive.TDriveType.rotor:
				// Every rotor step in this list writes its three inputs through log(); the labeled
				// list has no such call.
				this.log(string.Concat(new string[]
				{
					"rotor control: engine_throttle = ",
					_throttle.ToString(),
					"; engine_forward_throttle = ",
					_forward_throttle.ToString(),
					"; engine_side_throttle = ",
					_side_throttle.ToString(),
					";"
				}));
				this.prop_v = this.surfacedrives[i].drive_rpm * this.surfacedrives[i].bladeLength * 0.0523598762f;
				// Four blade angles share the collective, (throttle - 0.5 + rotorCollectiveBias) *
				// rotorCollectiveCoefficient. Forward cyclic is added at the front (prop_a) and
				// subtracted at the back (prop_a_b), and side cyclic is added left and subtracted
				// right. Each sum is then scaled by bladeAngleYaw in degrees. Example: throttle
				// 0.7, forward 0.6, both coefficients 1, bias 0, yaw 10 gives 3 degrees front and
				// 1 degree back.
				this.prop_a = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * ((_throttle - 0.5f + this.surfacedrives[i].rotorCollectiveBias) * this.surfacedrives[i].rotorCollectiveCoefficient + (_forward_throttle - 0.5f) * this.surfacedrives[i].rotorCyclicForwardCoefficient) * Mathf.Deg2Rad;
				this.prop_a_b = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * ((_throttle - 0.5f + this.surfacedrives[i].rotorCollectiveBias) * this.surfacedrives[i].rotorCollectiveCoefficient - (_forward_throttle - 0.5f) * this.surfacedrives[i].rotorCyclicForwardCoefficient) * Mathf.Deg2Rad;
				this.prop_a_l = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * ((_throttle - 0.5f + this.surfacedrives[i].rotorCollectiveBias) * this.surfacedrives[i].rotorCollectiveCoefficient + (_side_throttle - 0.5f) * this.surfacedrives[i].rotorCyclicSideCoefficient) * Mathf.Deg2Rad;
				this.prop_a_r = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * ((_throttle - 0.5f + this.surfacedrives[i].rotorCollectiveBias) * this.surfacedrives[i].rotorCollectiveCoefficient - (_side_throttle - 0.5f) * this.surfacedrives[i].rotorCyclicSideCoefficient) * Mathf.Deg2Rad;
				// Total thrust uses the mean of the four angles and keeps the sign through
				// prop_vnd * |prop_vnd|, so a negative collective gives negative output.
				this.prop_vn = this.prop_v * Mathf.Cos((this.prop_a + this.prop_a_l + this.prop_a_r + this.prop_a_b) / 4f);
				this.prop_vnd = this.prop_vn;
				this.prop_s = 0.5f * this.surfacedrives[i].bladeLength * (this.surfacedrives[i].bladeWidthMin + this.surfacedrives[i].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.surfacedrives[i].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.surfacedrives[i].bladeShapeCoefficient * this.kdrag * this.surfacedrives[i].bladeNumber;
				this.surfacedrives[i].drive_output = this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd);
				// Adds this rotor's normal speed divided by its height above ground to the sum
				// read by the helicopter ground effect of later drives.
				this.kineticsGroundEffectForce += this.prop_vn / (this.surfacedrives[i].gameObject.transform.position.y - this.yPositionOfGround);
				// rpm relaxes toward throttleMax times the ratio, minus
				// rotorAutorotationCoefficient times the output times the cosine of the mean
				// angle. With a positive coefficient, more thrust lowers the target. This is the
				// second filter step on rotor rpm in this call.
				this.surfacedrives[i].drive_rpm = (1f - this.surfacedrives[i].throttleRpmConversionFilter) * this.surfacedrives[i].drive_rpm + this.surfacedrives[i].throttleRpmConversionFilter * (this.surfacedrives[i].throttleMax * this.surfacedrives[i].throttleRpmConversionRatio - this.surfacedrives[i].rotorAutorotationCoefficient * this.surfacedrives[i].drive_output * Mathf.Cos((this.prop_a + this.prop_a_l + this.prop_a_r + this.prop_a_b) / 4f));
				this.surfacedrives[i].bladeWashSpeed = 0f;
				break;
			case GDrive.TDriveType.tailrotor:
				this.prop_v = this.surfacedrives[i].drive_rpm * this.surfacedrives[i].bladeLength * 0.0523598762f;
				// Tail rotor pitch is (0.5 - throttle) times bladeAngleYaw, so input 0.5 gives
				// zero thrust and the sign flips on either side. By default this throttle is the
				// rudder.
				this.prop_a = 1.57079637f - this.surfacedrives[i].bladeAngleYaw * (0.5f - _throttle) * Mathf.Deg2Rad;
				this.prop_vn = this.prop_v * Mathf.Cos(this.prop_a);
				this.prop_vnd = this.prop_vn;
				this.prop_s = 0.5f * this.surfacedrives[i].bladeLength * (this.surfacedrives[i].bladeWidthMin + this.surfacedrives[i].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.surfacedrives[i].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.surfacedrives[i].bladeShapeCoefficient * this.kdrag * this.surfacedrives[i].bladeNumber;
				this.surfacedrives[i].drive_output = this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd);
				this.surfacedrives[i].bladeWashSpeed = 0f;
				break;
			case GDrive.TDriveType.rotor_basic:
				break;
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			case GDrive.TDriveType.sin:
			case GDrive.TDriveType.cos:
				// sin and cos drives make no thrust; they only feed a shaft waveform to GPivot.
				this.surfacedrives[i].drive_output = 0f;
				this.surfacedrives[i].bladeWashSpeed = 0f;
				break;
			}
			// drive_shaft counts revolutions as rpm / 60 times the step: 600 rpm over 0.02 s adds
			// 0.2. Subtracting 3600000 once it passes that bound keeps the float from growing
			// without limit.
			this.surfacedrives[i].drive_shaft += this.surfacedrives[i].drive_rpm / 60f * Time.fixedDeltaTime;
			if (this.surfacedrives[i].drive_shaft > 3600000f)
			{
				this.surfacedrives[i].drive_shaft -= 3600000f;
			}
			// A crashed aircraft zeroes every drive's rpm and shaft on each step, so the filtered
			// rpm of most types restarts from zero afterwards.
			if (this.isCrashed)
			{
				this.surfacedrives[i].drive_rpm = 0f;
				this.surfacedrives[i].drive_shaft = 0f;
			}
			// Only drives with a non-empty shaftOutputPivotId publish. sin and cos types publish
			// Mathf.Sin or Mathf.Cos of drive_shaft, taken as radians. Other types publish the
			// shaft value, plus the rpm under the id with ".rpm" appended, the key form the misc
			// loop reads.
			if (this.surfacedrives[i].shaftOutputPivotId.Length > 0)
			{
				switch (this.surfacedrives[i].type)
				{
				case GDrive.TDriveType.sin:
					GPivot.setAnyPivot(this.surfacedrives[i].shaftOutputPivotId, Mathf.Sin(this.surfacedrives[i].drive_shaft));
					break;
				case GDrive.TDriveType.cos:
					GPivot.setAnyPivot(this.surfacedrives[i].shaftOutputPivotId, Mathf.Cos(this.surfacedrives[i].drive_shaft));
					break;
				default:
					GPivot.setAnyPivot(this.surfacedrives[i].shaftOutputPivotId, this.surfacedrives[i].drive_shaft);
					GPivot.setAnyPivot(this.surfacedrives[i].shaftOutputPivotId + ".rpm", this.surfacedrives[i].drive_rpm);
					break;
				}
			}
			// The addition happens before the crash check clears the total, so total_engine_force
			// stays 0 for the whole call once crashed.
			this.total_engine_force += this.surfacedrives[i].drive_output;
			if (this.isCrashed)
			{
				this.total_engine_force = 0f;
			}
			// The third switch applies thrust. It reads prop_v, the four angles and prop_o as this
			// drive's thrust case left them, so nothing between the two switches may overwrite
			// those fields.
			switch (this.surfacedrives[i].type)
			{
			case GDrive.TDriveType.rotor:
				// Each quarter of the rotor gets 0.25 * prop_o * speed * |speed| from its own
				// angle, along the drive's up axis at half bladeLength front, back, left and
				// right. Unequal angles from the cyclic inputs give a tilting moment.
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position + this.surfacedrives[i].gameObject.transform.forward * this.surfacedrives[i].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_b);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position - this.surfacedrives[i].gameObject.transform.forward * this.surfacedrives[i].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_l);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position - this.surfacedrives[i].gameObject.transform.right * this.surfacedrives[i].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_r);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position + this.surfacedrives[i].gameObject.transform.right * this.surfacedrives[i].bladeLength * 0.5f);
				}
				// Blade mass times blade count over that plus the body mass. Example: 4 blades of
				// 10 kg on a 960 kg body gives 40 / 1000 = 0.04.
				this.surfacedrives[i].rotorGyroscopicCoefficient = this.surfacedrives[i].bladeMass * this.surfacedrives[i].bladeNumber / (this.surfacedrives[i].bladeMass * this.surfacedrives[i].bladeNumber + base.gameObject.rigidbody.mass);
				// Turns the body from the rotor's current up axis toward a blend with the previous
				// step's up axis, weighted by the coefficient, so the rotor resists tilting by
				// about that fraction. It writes transform.rotation directly instead of adding
				// torque.
				this.tmp_q = Quaternion.FromToRotation(this.surfacedrives[i].gameObject.transform.up, this.surfacedrives[i].rotorGyroscopicLastUp * this.surfacedrives[i].rotorGyroscopicCoefficient + this.surfacedrives[i].gameObject.transform.up * (1f - this.surfacedrives[i].rotorGyroscopicCoefficient));
				base.gameObject.transform.rotation = this.tmp_q * base.gameObject.transform.rotation;
				// Read after the rotation change, so the next step compares against the corrected
				// axis.
				this.surfacedrives[i].rotorGyroscopicLastUp = this.surfacedrives[i].gameObject.transform.up;
				break;
			case GDrive.TDriveType.tailrotor:
				if (this.simulationForcesActive)
				{
					// Tail rotor thrust acts along the drive's right axis at the drive's position,
					// scaled by globalSimulationScale.
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.right * this.surfacedrives[i].drive_output * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position);
				}
				break;
			case GDrive.TDriveType.rotor_basic:
				break;
			// rotor_basic already applied its forces in the rpm switch, and the rotor2 types apply
			// none.
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			// Engines, propellers and the remaining types push along the drive's forward axis at
			// its position; sin and cos contribute zero here.
			default:
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.surfacedrives[i].gameObject.transform.forward * this.surfacedrives[i].drive_output * this.globalSimulationScale, this.surfacedrives[i].gameObject.transform.position);
				}
				break;
			}
			// Only configured when globalRenderForceVectors is on and a LineRenderer is attached;
			// the colour was chosen in the rpm switch.
			if (this.globalRenderForceVectors && this.surfacedrives[i].lineRenderer != null)
			{
				this.surfacedrives[i].lineRenderer.material = this.tmp_lineRenderer_material;
				this.surfacedrives[i].lineRenderer.SetVertexCount(2);
				this.surfacedrives[i].lineRenderer.SetWidth(0.5f * this.globalSimulationScale, 0f * this.globalSimulationScale);
				this.surfacedrives[i].lineRenderer.SetPosition(0, this.surfacedrives[i].transform.position);
				this.surfacedrives[i].lineRenderer.SetPosition(1, this.surfacedrives[i].transform.position - this.surfacedrives[i].transform.forward * 0f);
			}
			// This raw position is what the blend at the top of the next step starts from.
			this.surfacedrives[i].lastPosition = this.tmp_transform.position;
		}
		// Labeled drives run the same pipeline with their own lastPosition and settings.
		// kineticsGroundEffectForce and the rotor_basic filtered forces carry over from the first
		// list, and their rotor case does not log.
		for (int j = 0; j < this.labeled_surfacedrives_count; j++)
		{
			this.tmp_transform = this.labeled_surfacedrives[j].gameObject.transform;
			// The transform is read through gameObject. The blend is the same, so with f 0.25 the
			// delta velocity is three quarters of the raw rate.
			this.labeled_surfacedrives[j].lastPosition = this.labeled_surfacedrives[j].lastPosition * (1f - (this.kineticsSurfaceDeltaFilter * this.globalSimulationScale)) + this.tmp_transform.position * this.kineticsSurfaceDeltaFilter * this.globalSimulationScale;
			switch (this.kineticsSurfaceMethod)
			{
			case GAircraft.TSurfaceMethod.rigidbodyGetPointVelocity:
				this.tmp_v = base.gameObject.rigidbody.GetPointVelocity(this.tmp_transform.position) + this.neg_windspeed;
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					// By now kineticsGroundEffectForce already holds the contributions of every
					// rotor in the first list.
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.rigidbodyGetPointVelocityWithPropwash:
				this.tmp_v = base.gameObject.rigidbody.GetPointVelocity(this.tmp_transform.position) + this.neg_windspeed;
				if (this.kineticsPropwash_internal > 0f)
				{
					this.tmp_v += this.kineticsPropwash_internal * base.gameObject.transform.forward * this.tmp_propWashFactor;
				}
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.deltaFiltered:
				this.tmp_v = (this.tmp_transform.position - this.labeled_surfacedrives[j].lastPosition) / Time.fixedDeltaTime + this.neg_windspeed;
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			case GAircraft.TSurfaceMethod.deltaFilteredWithPropwash:
			default:
				this.tmp_v = (this.tmp_transform.position - this.labeled_surfacedrives[j].lastPosition) / Time.fixedDeltaTime + this.neg_windspeed;
				if (this.kineticsPropwash_internal > 0f)
				{
					this.tmp_v += this.kineticsPropwash_internal * base.gameObject.transform.forward * this.tmp_propWashFactor;
				}
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplanesoft && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					// Example: c 1, d 3, height 1.5 gives 2, added to the same floor_effect totals
					// the first list feeds.
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectCoeficient * this.kineticsGroundEffectCoeficientDistance / (this.tmp_transform.position.y - this.yPositionOfGround);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					this.floor_effect_add += this.ProcessLiftnDragOfElement_klift;
					this.floor_effect_ctr++;
				}
				else if ((this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplanesoft2 || this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicoptersoft) && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					if (Mathf.Abs(this.kineticsGroundEffectCoeficient) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficient = float.MinValue;
					}
					if (Mathf.Abs(this.kineticsGroundEffectCoeficientDistance) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficientDistance = float.MinValue;
					}
					// Example: max 3, c 1.5, d 1 gives 3 at height 0 and 1.5 at height 1. Height 2
					// gives 0.75, raised to 1.
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue * Mathf.Pow(this.kineticsGroundEffectMaxValue / this.kineticsGroundEffectCoeficient, -(this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					if (this.ProcessLiftnDragOfElement_klift > this.kineticsGroundEffectMaxValue)
					{
						this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue;
					}
					this.floor_effect_add += this.ProcessLiftnDragOfElement_klift;
					this.floor_effect_ctr++;
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.airplane && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= Mathf.Sqrt(this.tmp_v.x * this.tmp_v.x + this.tmp_v.z * this.tmp_v.z) * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				else if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicopter && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					this.tmp_v.y -= this.kineticsGroundEffectForce * this.kineticsGroundEffectMaxValue / Mathf.Pow(1f / this.kineticsGroundEffectCoeficient, (this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
				}
				break;
			}
			// The velocity is zeroed here as well; otherwise dividing by globalSimulationScale
			// means a scale of 0.5 doubles it.
			if (GAircraftDropPointVelocity)
			{
				this.tmp_v = Vector3.zero;
			}
			else
			{
				this.tmp_v /= this.globalSimulationScale;
			}
			// Input selection matches the first list. A pivot-controlled labeled drive can follow
			// a shaft or rpm value that any drive publishes.
			switch (this.labeled_surfacedrives[j].powerControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				switch (this.labeled_surfacedrives[j].type)
				{
				default:
					_throttle = this.inputThrottle_output;
					break;
				case GDrive.TDriveType.tailrotor:
				case GDrive.TDriveType.right_rotor2:
					_throttle = this.inputRudder_output;
					break;
				}
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				_throttle = GPivot.getAnyPivot(this.labeled_surfacedrives[j].powerControlByPivot);
				break;
			}
			switch (this.labeled_surfacedrives[j].powerCyclicForwardControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				_forward_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_forward_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_forward_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_forward_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_forward_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				_forward_throttle = GPivot.getAnyPivot(this.labeled_surfacedrives[j].powerCyclicForwardControlByPivot);
				break;
			}
			switch (this.labeled_surfacedrives[j].powerCyclicSideControlBy)
			{
			case GDrive.TDrivePowerControlBy.defaultvalue:
			default:
				_side_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.throttle:
				_side_throttle = this.inputThrottle_output;
				break;
			case GDrive.TDrivePowerControlBy.elevator:
				_side_throttle = this.inputElevator_output;
				break;
			case GDrive.TDrivePowerControlBy.ailerons:
				_side_throttle = this.inputAilerons_output;
				break;
			case GDrive.TDrivePowerControlBy.rudder:
				_side_throttle = this.inputRudder_output;
				break;
			case GDrive.TDrivePowerControlBy.pivot:
				_side_throttle = GPivot.getAnyPivot(this.labeled_surfacedrives[j].powerCyclicSideControlByPivot);
				break;
			}
			// Same rpm update as the first list. Example: idle 0, max 100, afterburner 150,
			// throttle 1.2 gives a target of 110 before the ratio and multiplier.
			switch (this.labeled_surfacedrives[j].type)
			{
			default:
				if (_throttle <= 1f)
				{
					this.labeled_surfacedrives[j].drive_rpm = (1f - this.labeled_surfacedrives[j].throttleRpmConversionFilter) * this.labeled_surfacedrives[j].drive_rpm + this.labeled_surfacedrives[j].throttleRpmConversionFilter * (this.labeled_surfacedrives[j].throttleIdle + (this.labeled_surfacedrives[j].throttleMax - this.labeled_surfacedrives[j].throttleIdle) * _throttle) * this.labeled_surfacedrives[j].throttleRpmConversionRatio * this.kThrottle_ntr_multiplier;
					if (this.globalRenderForceVectors && this.labeled_surfacedrives[j].lineRenderer != null)
					{
						this.labeled_surfacedrives[j].lineRenderer.SetColors(Color.blue, Color.red);
					}
				}
				else
				{
					this.labeled_surfacedrives[j].drive_rpm = (1f - this.labeled_surfacedrives[j].throttleRpmConversionFilter) * this.labeled_surfacedrives[j].drive_rpm + this.labeled_surfacedrives[j].throttleRpmConversionFilter * (this.labeled_surfacedrives[j].throttleMax + (this.labeled_surfacedrives[j].throttleAfterburner - this.labeled_surfacedrives[j].throttleMax) * (_throttle - 1f)) * this.labeled_surfacedrives[j].throttleRpmConversionRatio * this.kThrottle_ntr_multiplier;
					if (this.globalRenderForceVectors && this.labeled_surfacedrives[j].lineRenderer != null)
					{
						this.labeled_surfacedrives[j].lineRenderer.SetColors(Color.blue, Color.yellow);
					}
				}
				break;
			case GDrive.TDriveType.rotor:
			case GDrive.TDriveType.tailrotor:
				this.labeled_surfacedrives[j].drive_rpm = (1f - this.labeled_surfacedrives[j].throttleRpmConversionFilter) * this.labeled_surfacedrives[j].drive_rpm + this.labeled_surfacedrives[j].throttleRpmConversionFilter * this.labeled_surfacedrives[j].throttleMax * this.labeled_surfacedrives[j].throttleRpmConversionRatio;
				if (this.globalRenderForceVectors && this.labeled_surfacedrives[j].lineRenderer != null)
				{
					this.labeled_surfacedrives[j].lineRenderer.SetColors(Color.blue, Color.yellow);
				}
				break;
			case GDrive.TDriveType.rotor_basic:
				// Example: with poweredFactorFilter 0.5, a powered drive goes 0, 0.5, 0.75, and
				// after losing power 0.75, 0.375.
				if (this.simulationFirstFrames_complete && this.labeled_surfacedrives[j].powered)
				{
					this.labeled_surfacedrives[j].poweredFactor = this.labeled_surfacedrives[j].poweredFactor * (1f - this.labeled_surfacedrives[j].poweredFactorFilter) + 1f * this.labeled_surfacedrives[j].poweredFactorFilter;
				}
				else
				{
					this.labeled_surfacedrives[j].poweredFactor = this.labeled_surfacedrives[j].poweredFactor * (1f - this.labeled_surfacedrives[j].poweredFactorFilter) + 0f * this.labeled_surfacedrives[j].poweredFactorFilter;
				}
				this.ProcessLiftnDragOfElement_klift = 1f;
				if (this.kineticsGroundEffect == GAircraft.TGroundEffectType.helicoptersoft && this.distanceToGround < this.kineticsGroundEffectProbeMaxDistance)
				{
					if (Mathf.Abs(this.kineticsGroundEffectCoeficient) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficient = float.MinValue;
					}
					if (Mathf.Abs(this.kineticsGroundEffectCoeficientDistance) < float.MinValue)
					{
						this.kineticsGroundEffectCoeficientDistance = float.MinValue;
					}
					this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue * Mathf.Pow(this.kineticsGroundEffectMaxValue / this.kineticsGroundEffectCoeficient, -(this.tmp_transform.position.y - this.yPositionOfGround) / this.kineticsGroundEffectCoeficientDistance);
					if (this.ProcessLiftnDragOfElement_klift < 1f)
					{
						this.ProcessLiftnDragOfElement_klift = 1f;
					}
					if (this.ProcessLiftnDragOfElement_klift > this.kineticsGroundEffectMaxValue)
					{
						this.ProcessLiftnDragOfElement_klift = this.kineticsGroundEffectMaxValue;
					}
				}
				this.tmp_x = Vector3.Dot(this.tmp_v, this.labeled_surfacedrives[j].gameObject.transform.right);
				this.tmp_y = Vector3.Dot(this.tmp_v, this.labeled_surfacedrives[j].gameObject.transform.up);
				this.tmp_z = Vector3.Dot(this.tmp_v, this.labeled_surfacedrives[j].gameObject.transform.forward);
				this.tmp_xz = Mathf.Sqrt(this.tmp_x * this.tmp_x + this.tmp_z * this.tmp_z);
				float _powered = 1f * this.labeled_surfacedrives[j].poweredFactor;
				// Example: base 1.5, factor 3, tmp_xz 3 gives 1.5^-1 ≈ 0.667 times the multiplier.
				float _projectedVelocity = Mathf.Pow(this.labeled_surfacedrives[j].basicRotorVelocityFactor, -this.labeled_surfacedrives[j].basicRotorProjectedVelocityFactor / this.tmp_xz) * this.labeled_surfacedrives[j].basicRotorProjectedVelocityMultiplier;
				float _angularDamping = (100f - _projectedVelocity) / 105f;
				float _projectedShare = _projectedVelocity / 6f;
				float _forwardFactor = (this.labeled_surfacedrives[j].basicRotorProjectedVelocityForwardOffset + _projectedShare) * _powered;
				float _rearFactor = (this.labeled_surfacedrives[j].basicRotorProjectedVelocityRearOffset + _projectedShare) * _powered;
				float _leftFactor = (this.labeled_surfacedrives[j].basicRotorProjectedVelocityLeftOffset + _projectedShare) * _powered;
				float _rightFactor = (this.labeled_surfacedrives[j].basicRotorProjectedVelocityRightOffset + _projectedShare) * _powered;
				// Example: multiplier 0.5, blade 4 m, kdrag 1, tmp_y -3 gives -π * 0.5 * 16 * -9 ≈
				// +226, pushing against a descent along the rotor axis.
				float _dumperForce = -Mathf.PI * this.labeled_surfacedrives[j].dumperForceMultiplier * this.labeled_surfacedrives[j].bladeLength * this.labeled_surfacedrives[j].bladeLength * this.kdrag * this.tmp_y * Mathf.Abs(this.tmp_y) * _powered;
				if (this.tmp_v.y < 0f)
				{
					_dumperForce *= this.ProcessLiftnDragOfElement_klift;
				}
				// This comes on top of any damping first-list rotor_basic drives already applied
				// in the same step.
				base.gameObject.rigidbody.angularVelocity = base.gameObject.rigidbody.angularVelocity * _angularDamping;
				float _biasOffset = this.labeled_surfacedrives[j].throttleBiasOffset;
				float _biasMultiplier = this.labeled_surfacedrives[j].throttleBiasMultiplier;
				float _forwardRearOffset = this.labeled_surfacedrives[j].throttleForwardRearOffset;
				float _leftRightOffset = this.labeled_surfacedrives[j].throttleLeftRightOffset;
				float _hoverForce = base.gameObject.rigidbody.mass * Physics.gravity.magnitude * _biasMultiplier;
				float _yawMultiplier = this.labeled_surfacedrives[j].yawForceMultiplier;
				float _uprightness = Vector3.Dot(Vector3.up, this.labeled_surfacedrives[j].gameObject.transform.up);
				float _rollVibration = this.labeled_surfacedrives[j].overspeedRollFactorVibration * this.vibration(this.labeled_surfacedrives[j].overspeedRollFactorVibratorId);
				float _yawVibration = this.labeled_surfacedrives[j].overspeedYawFactorVibration * this.vibration(this.labeled_surfacedrives[j].overspeedYawFactorVibratorId);
				float _pitchVibration = this.labeled_surfacedrives[j].overspeedPitchFactorVibration * this.vibration(this.labeled_surfacedrives[j].overspeedPitchFactorVibratorId);
				if (this.labeled_surfacedrives[j].overspeedPitchFactorAtSpeed <= 0.1f)
				{
					this.labeled_surfacedrives[j].overspeedPitchFactorAtSpeed = 0.1f;
				}
				float _rollOverspeedForce = base.gameObject.rigidbody.mass * (this.labeled_surfacedrives[j].overspeedRollFactorMultiplier + _rollVibration) * _uprightness * _uprightness * _uprightness * _powered;
				if (this.labeled_surfacedrives[j].overspeedRollFactorAtSpeed <= 0.1f)
				{
					this.labeled_surfacedrives[j].overspeedRollFactorAtSpeed = 0.1f;
				}
				float _yawOverspeedForce = base.gameObject.rigidbody.mass * (this.labeled_surfacedrives[j].overspeedYawFactorMultiplier + _yawVibration) * _powered;
				if (this.labeled_surfacedrives[j].overspeedYawFactorAtSpeed <= 0.1f)
				{
					this.labeled_surfacedrives[j].overspeedYawFactorAtSpeed = 0.1f;
				}
				float _pitchOverspeedForce = base.gameObject.rigidbody.mass * (this.labeled_surfacedrives[j].overspeedPitchFactorMultiplier + _pitchVibration);
				// Example: exponent 1.5, |tmp_z| 5, offsetSpeed -5, atSpeed 1 gives an exponent of
				// max(0, 0) = 0, so |1 - 1| = 0 before the clamp and OffsetValue.
				float _pitchOverspeed = Mathf.Max(this.labeled_surfacedrives[j].overspeedPitchFactorMin, Mathf.Min(this.labeled_surfacedrives[j].overspeedPitchFactorMax, Math.Abs(Mathf.Pow(this.labeled_surfacedrives[j].overspeedPitchFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.labeled_surfacedrives[j].overspeedPitchFactorOffsetSpeed) / this.labeled_surfacedrives[j].overspeedPitchFactorAtSpeed) - 1f))) + this.labeled_surfacedrives[j].overspeedPitchFactorOffsetValue;
				float _yawOverspeed = Mathf.Max(this.labeled_surfacedrives[j].overspeedYawFactorMin, Mathf.Min(this.labeled_surfacedrives[j].overspeedYawFactorMax, Math.Abs(Mathf.Pow(this.labeled_surfacedrives[j].overspeedYawFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.labeled_surfacedrives[j].overspeedYawFactorOffsetSpeed) / this.labeled_surfacedrives[j].overspeedYawFactorAtSpeed) - 1f))) + this.labeled_surfacedrives[j].overspeedYawFactorOffsetValue;
				float _rollOverspeed = Mathf.Max(this.labeled_surfacedrives[j].overspeedRollFactorMin, Mathf.Min(this.labeled_surfacedrives[j].overspeedRollFactorMax, Math.Abs(Mathf.Pow(this.labeled_surfacedrives[j].overspeedRollFactorExponent, Mathf.Max(0f, Math.Abs(this.tmp_z) + this.labeled_surfacedrives[j].overspeedRollFactorOffsetSpeed) / this.labeled_surfacedrives[j].overspeedRollFactorAtSpeed) - 1f))) + this.labeled_surfacedrives[j].overspeedRollFactorOffsetValue;
				if (Mathf.Abs(_yawOverspeed) > 0.1f || Mathf.Abs(_pitchOverspeed) > 0.1f)
				{
					base.gameObject.rigidbody.velocity += base.gameObject.transform.right * _yawOverspeed * _yawVibration + base.gameObject.transform.up * _pitchOverspeed * _pitchVibration;
				}
				float _yawForce = (this.inputRudder_output - 0.5f) * _yawMultiplier + _yawOverspeedForce * _yawOverspeed;
				float _commonForce;
				// Example: climbReductionWithSpeed 0.5, tmp_xz 40, AtSpeed 10 gives 0.5^4 =
				// 0.0625. Times a vertical factor of 0.05 that is about 0.0031, below the 0.005
				// cap, so it is used.
				if ((this.tmp_y > 0f && this.inputThrottle_output + _biasOffset > 0f) || (this.tmp_y < 0f && this.inputThrottle_output + _biasOffset < 0f))
				{
					_commonForce = (this.inputThrottle_output + _biasOffset) * _hoverForce * Mathf.Min(0.005f, Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.labeled_surfacedrives[j].climbReductionWithSpeedAtSpeed) * Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithVerticalSpeed, Math.Abs(this.tmp_y) / this.labeled_surfacedrives[j].climbReductionWithVerticalSpeedAtSpeed));
				}
				else
				{
					_commonForce = (this.inputThrottle_output + _biasOffset) * _hoverForce * Mathf.Min(0.005f, Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.labeled_surfacedrives[j].climbReductionWithSpeedAtSpeed) * Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithVerticalSpeed, -Math.Abs(this.tmp_y) / this.labeled_surfacedrives[j].climbReductionWithVerticalSpeedAtSpeed));
				}
				float _pitchForce = (_forward_throttle - 0.5f) * 20f * 55.5f * (20f * Mathf.Min(0.1f, Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.labeled_surfacedrives[j].climbReductionWithSpeedAtSpeed))) + _pitchOverspeedForce * _pitchOverspeed;
				float _rollForce = (_side_throttle - 0.5f) * 100f * 1.9f * (20f * Mathf.Min(0.1f, Mathf.Pow(this.labeled_surfacedrives[j].climbReductionWithSpeed, Math.Abs(this.tmp_xz) / this.labeled_surfacedrives[j].climbReductionWithSpeedAtSpeed))) + _rollOverspeedForce * _rollOverspeed * Mathf.Sign(this.labeled_surfacedrives[j].overspeedRollFactor);
				float _commonFilter = this.labeled_surfacedrives[j].commonFilter;
				float _pitchFilter = this.labeled_surfacedrives[j].pitchFilter;
				float _rollFilter = this.labeled_surfacedrives[j].rollFilter;
				float _yawFilter = this.labeled_surfacedrives[j].yawFilter;
				float _dumperFilter = this.labeled_surfacedrives[j].dumperFilter;
				// Mixes into the same shared fields the first list used, so a labeled rotor_basic
				// drive continues from their state.
				this.engine_force_common_filtered = this.engine_force_common_filtered * (1f - _commonFilter) + _commonForce * _commonFilter;
				this.engine_force_pitch_filtered = this.engine_force_pitch_filtered * (1f - _pitchFilter) + _pitchForce * _pitchFilter;
				this.engine_force_roll_filtered = this.engine_force_roll_filtered * (1f - _rollFilter) + _rollForce * _rollFilter;
				this.engine_force_yaw_filtered = this.engine_force_yaw_filtered * (1f - _yawFilter) + _yawForce * _yawFilter;
				this.engine_force_dumper_filtered = this.engine_force_dumper_filtered * (1f - _dumperFilter) + _dumperForce * _dumperFilter;
				if (!(this.engine_force_common_filtered >= 0f) && !(this.engine_force_common_filtered < 0f))
				{
					this.engine_force_common_filtered = 0f;
				}
				if (!(this.engine_force_pitch_filtered >= 0f) && !(this.engine_force_pitch_filtered < 0f))
				{
					this.engine_force_pitch_filtered = 0f;
				}
				if (!(this.engine_force_roll_filtered >= 0f) && !(this.engine_force_roll_filtered < 0f))
				{
					this.engine_force_roll_filtered = 0f;
				}
				if (!(this.engine_force_yaw_filtered >= 0f) && !(this.engine_force_yaw_filtered < 0f))
				{
					this.engine_force_yaw_filtered = 0f;
				}
				if (!(this.engine_force_dumper_filtered >= 0f) && !(this.engine_force_dumper_filtered < 0f))
				{
					this.engine_force_dumper_filtered = 0f;
				}
				// Example: mass 800 clamps forward and rear to ±80000 and left and right to
				// ±120000.
				float _maxPitchForce = 100f * base.gameObject.rigidbody.mass;
				float _maxRollForce = 150f * base.gameObject.rigidbody.mass;
				float _forwardForce;
				if (_forwardRearOffset > 0f)
				{
					_forwardForce = this.engine_force_dumper_filtered + ((1f + _forwardRearOffset) * this.engine_force_common_filtered + this.engine_force_pitch_filtered) * _forwardFactor;
				}
				else
				{
					_forwardForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered + this.engine_force_pitch_filtered) * _forwardFactor;
				}
				float _rearForce;
				if (_forwardRearOffset < 0f)
				{
					_rearForce = this.engine_force_dumper_filtered + ((1f - _forwardRearOffset) * this.engine_force_common_filtered - this.engine_force_pitch_filtered) * _rearFactor;
				}
				else
				{
					_rearForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered - this.engine_force_pitch_filtered) * _rearFactor;
				}
				float _leftForce;
				if (_leftRightOffset < 0f)
				{
					_leftForce = this.engine_force_dumper_filtered + ((1f + _leftRightOffset) * this.engine_force_common_filtered + this.engine_force_roll_filtered) * _leftFactor;
				}
				else
				{
					_leftForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered + this.engine_force_roll_filtered) * _leftFactor;
				}
				float _rightForce;
				if (_leftRightOffset < 0f)
				{
					_rightForce = this.engine_force_dumper_filtered + ((1f - _leftRightOffset) * this.engine_force_common_filtered - this.engine_force_roll_filtered) * _rightFactor;
				}
				else
				{
					_rightForce = this.engine_force_dumper_filtered + (this.engine_force_common_filtered - this.engine_force_roll_filtered) * _rightFactor;
				}
				if (_forwardForce < -_maxPitchForce)
				{
					_forwardForce = -_maxPitchForce;
				}
				else
				{
					if (_forwardForce > _maxPitchForce)
					{
						_forwardForce = _maxPitchForce;
					}
				}
				if (_rearForce < -_maxPitchForce)
				{
					_rearForce = -_maxPitchForce;
				}
				else
				{
					if (_rearForce > _maxPitchForce)
					{
						_rearForce = _maxPitchForce;
					}
				}
				if (_leftForce < -_maxRollForce)
				{
					_leftForce = -_maxRollForce;
				}
				else
				{
					if (_leftForce > _maxRollForce)
					{
						_leftForce = _maxRollForce;
					}
				}
				if (_rightForce < -_maxRollForce)
				{
					_rightForce = -_maxRollForce;
				}
				else
				{
					if (_rightForce > _maxRollForce)
					{
						_rightForce = _maxRollForce;
					}
				}
				// Example: airdensity 1.0, bias 1.225, exponent 1 gives about 0.816, lowering all
				// four lift forces and the yaw force alike.
				float _densityFactor = Mathf.Pow(this.airdensity / this.labeled_surfacedrives[j].basicRotorAirdensityBias, this.labeled_surfacedrives[j].basicRotorAirdensityExp);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.labeled_surfacedrives[j].gameObject.transform.up * _forwardForce, this.labeled_surfacedrives[j].gameObject.transform.position + this.labeled_surfacedrives[j].gameObject.transform.forward * this.labeled_surfacedrives[j].basicRotorBladeForcePoint * this.labeled_surfacedrives[j].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.labeled_surfacedrives[j].gameObject.transform.up * _rearForce, this.labeled_surfacedrives[j].gameObject.transform.position - this.labeled_surfacedrives[j].gameObject.transform.forward * this.labeled_surfacedrives[j].basicRotorBladeForcePoint * this.labeled_surfacedrives[j].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.labeled_surfacedrives[j].gameObject.transform.up * _leftForce, this.labeled_surfacedrives[j].gameObject.transform.position - this.labeled_surfacedrives[j].gameObject.transform.right * this.labeled_surfacedrives[j].basicRotorBladeForcePoint * this.labeled_surfacedrives[j].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(_densityFactor * this.labeled_surfacedrives[j].gameObject.transform.up * _rightForce, this.labeled_surfacedrives[j].gameObject.transform.position + this.labeled_surfacedrives[j].gameObject.transform.right * this.labeled_surfacedrives[j].basicRotorBladeForcePoint * this.labeled_surfacedrives[j].bladeLength);
				}
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(-_densityFactor * this.labeled_surfacedrives[j].gameObject.transform.right * this.engine_force_yaw_filtered, this.labeled_surfacedrives[j].gameObject.transform.TransformPoint(this.labeled_surfacedrives[j].basicRotorTailOffset));
				}
				// Example: target 400, powered 0.5, variation 0 gives 200 regardless of airflow.
				this.labeled_surfacedrives[j].drive_rpm = _powered * this.labeled_surfacedrives[j].theoreticalTargetRpms * (1f + this.labeled_surfacedrives[j].basicRotorVariationMultiplier * this.tmp_y / (this.labeled_surfacedrives[j].overspeedYawFactorAtSpeed + this.labeled_surfacedrives[j].overspeedRollFactorAtSpeed + this.labeled_surfacedrives[j].overspeedPitchFactorAtSpeed));
				break;
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			}
			switch (this.labeled_surfacedrives[j].type)
			{
			case GDrive.TDriveType.basic:
			default:
				this.labeled_surfacedrives[j].drive_output = this.labeled_surfacedrives[j].drive_rpm;
				break;
			case GDrive.TDriveType.propeller:
				// Example: prop_vn 30 with an airspeed of -10 along forward gives 30 - (-10) = 40.
				this.prop_v = this.labeled_surfacedrives[j].drive_rpm * this.labeled_surfacedrives[j].bladeLength * 0.0523598762f;
				this.prop_a = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * Mathf.Deg2Rad;
				this.prop_vn = this.prop_v * Mathf.Cos(this.prop_a);
				this.prop_vnd = Vector3.Dot(this.rigidbodyVelocity + this.neg_windspeed, base.gameObject.transform.forward);
				if (this.prop_vn > this.prop_vnd)
				{
					this.prop_vnd = this.prop_vn - this.prop_vnd;
				}
				else
				{
					this.prop_vnd = this.prop_vn;
				}
				this.prop_s = 0.5f * this.labeled_surfacedrives[j].bladeLength * (this.labeled_surfacedrives[j].bladeWidthMin + this.labeled_surfacedrives[j].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.labeled_surfacedrives[j].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.labeled_surfacedrives[j].bladeShapeCoefficient * this.kdrag * this.labeled_surfacedrives[j].bladeNumber;
				this.labeled_surfacedrives[j].drive_output = this.prop_o * this.prop_vnd * this.prop_vnd;
				this.labeled_surfacedrives[j].bladeWashSpeed = this.prop_vnd;
				break;
			case GDrive.TDriveType.rotor:
				this.prop_v = this.labeled_surfacedrives[j].drive_rpm * this.labeled_surfacedrives[j].bladeLength * 0.0523598762f;
				// Example: throttle 0.5, bias 0.1, collective coefficient 2, side 0.3, side
				// coefficient 1, yaw 5. The left angle is (0.2 - 0.2) * 5 = 0 and the right is
				// (0.2 + 0.2) * 5 = 2 degrees.
				this.prop_a = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * ((_throttle - 0.5f + this.labeled_surfacedrives[j].rotorCollectiveBias) * this.labeled_surfacedrives[j].rotorCollectiveCoefficient + (_forward_throttle - 0.5f) * this.labeled_surfacedrives[j].rotorCyclicForwardCoefficient) * Mathf.Deg2Rad;
				this.prop_a_b = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * ((_throttle - 0.5f + this.labeled_surfacedrives[j].rotorCollectiveBias) * this.labeled_surfacedrives[j].rotorCollectiveCoefficient - (_forward_throttle - 0.5f) * this.labeled_surfacedrives[j].rotorCyclicForwardCoefficient) * Mathf.Deg2Rad;
				this.prop_a_l = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * ((_throttle - 0.5f + this.labeled_surfacedrives[j].rotorCollectiveBias) * this.labeled_surfacedrives[j].rotorCollectiveCoefficient + (_side_throttle - 0.5f) * this.labeled_surfacedrives[j].rotorCyclicSideCoefficient) * Mathf.Deg2Rad;
				this.prop_a_r = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * ((_throttle - 0.5f + this.labeled_surfacedrives[j].rotorCollectiveBias) * this.labeled_surfacedrives[j].rotorCollectiveCoefficient - (_side_throttle - 0.5f) * this.labeled_surfacedrives[j].rotorCyclicSideCoefficient) * Mathf.Deg2Rad;
				this.prop_vn = this.prop_v * Mathf.Cos((this.prop_a + this.prop_a_l + this.prop_a_r + this.prop_a_b) / 4f);
				this.prop_vnd = this.prop_vn;
				this.prop_s = 0.5f * this.labeled_surfacedrives[j].bladeLength * (this.labeled_surfacedrives[j].bladeWidthMin + this.labeled_surfacedrives[j].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.labeled_surfacedrives[j].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.labeled_surfacedrives[j].bladeShapeCoefficient * this.kdrag * this.labeled_surfacedrives[j].bladeNumber;
				this.labeled_surfacedrives[j].drive_output = this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd);
				// Labeled rotors keep adding to the same sum, so later drives read a larger total.
				// First-list drives never see these contributions within the call, because that
				// loop has already finished.
				this.kineticsGroundEffectForce += this.prop_vn / (this.labeled_surfacedrives[j].gameObject.transform.position.y - this.yPositionOfGround);
				this.labeled_surfacedrives[j].drive_rpm = (1f - this.labeled_surfacedrives[j].throttleRpmConversionFilter) * this.labeled_surfacedrives[j].drive_rpm + this.labeled_surfacedrives[j].throttleRpmConversionFilter * (this.labeled_surfacedrives[j].throttleMax * this.labeled_surfacedrives[j].throttleRpmConversionRatio - this.labeled_surfacedrives[j].rotorAutorotationCoefficient * this.labeled_surfacedrives[j].drive_output * Mathf.Cos((this.prop_a + this.prop_a_l + this.prop_a_r + this.prop_a_b) / 4f));
				this.labeled_surfacedrives[j].bladeWashSpeed = 0f;
				break;
			case GDrive.TDriveType.tailrotor:
				this.prop_v = this.labeled_surfacedrives[j].drive_rpm * this.labeled_surfacedrives[j].bladeLength * 0.0523598762f;
				// Example: yaw 20 with rudder 0.25 gives (0.5 - 0.25) * 20 = 5 degrees; at 0.75 it
				// is -5 and the thrust reverses.
				this.prop_a = 1.57079637f - this.labeled_surfacedrives[j].bladeAngleYaw * (0.5f - _throttle) * Mathf.Deg2Rad;
				this.prop_vn = this.prop_v * Mathf.Cos(this.prop_a);
				this.prop_vnd = this.prop_vn;
				this.prop_s = 0.5f * this.labeled_surfacedrives[j].bladeLength * (this.labeled_surfacedrives[j].bladeWidthMin + this.labeled_surfacedrives[j].bladeWidthMax);
				this.prop_o = Mathf.Cos(this.labeled_surfacedrives[j].bladeAnglePitch * Mathf.Deg2Rad) * this.prop_s * this.labeled_surfacedrives[j].bladeShapeCoefficient * this.kdrag * this.labeled_surfacedrives[j].bladeNumber;
				this.labeled_surfacedrives[j].drive_output = this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd);
				this.labeled_surfacedrives[j].bladeWashSpeed = 0f;
				break;
			case GDrive.TDriveType.rotor_basic:
				break;
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			case GDrive.TDriveType.sin:
			case GDrive.TDriveType.cos:
				this.labeled_surfacedrives[j].drive_output = 0f;
				this.labeled_surfacedrives[j].bladeWashSpeed = 0f;
				break;
			}
			// Example: 1800 rpm for 0.02 s adds 0.6 revolutions.
			this.labeled_surfacedrives[j].drive_shaft += this.labeled_surfacedrives[j].drive_rpm / 60f * Time.fixedDeltaTime;
			if (this.labeled_surfacedrives[j].drive_shaft > 3600000f)
			{
				this.labeled_surfacedrives[j].drive_shaft -= 3600000f;
			}
			if (this.isCrashed)
			{
				this.labeled_surfacedrives[j].drive_rpm = 0f;
				this.labeled_surfacedrives[j].drive_shaft = 0f;
			}
			if (this.labeled_surfacedrives[j].shaftOutputPivotId.Length > 0)
			{
				switch (this.labeled_surfacedrives[j].type)
				{
				case GDrive.TDriveType.sin:
					GPivot.setAnyPivot(this.labeled_surfacedrives[j].shaftOutputPivotId, Mathf.Sin(this.labeled_surfacedrives[j].drive_shaft));
					break;
				case GDrive.TDriveType.cos:
					GPivot.setAnyPivot(this.labeled_surfacedrives[j].shaftOutputPivotId, Mathf.Cos(this.labeled_surfacedrives[j].drive_shaft));
					break;
				default:
					GPivot.setAnyPivot(this.labeled_surfacedrives[j].shaftOutputPivotId, this.labeled_surfacedrives[j].drive_shaft);
					GPivot.setAnyPivot(this.labeled_surfacedrives[j].shaftOutputPivotId + ".rpm", this.labeled_surfacedrives[j].drive_rpm);
					break;
				}
			}
			this.total_engine_force += this.labeled_surfacedrives[j].drive_output;
			if (this.isCrashed)
			{
				this.total_engine_force = 0f;
			}
			// The rotor force block again relies on the prop_* fields left by this labeled drive's
			// thrust case.
			switch (this.labeled_surfacedrives[j].type)
			{
			case GDrive.TDriveType.rotor:
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position + this.labeled_surfacedrives[j].gameObject.transform.forward * this.labeled_surfacedrives[j].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_b);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position - this.labeled_surfacedrives[j].gameObject.transform.forward * this.labeled_surfacedrives[j].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_l);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position - this.labeled_surfacedrives[j].gameObject.transform.right * this.labeled_surfacedrives[j].bladeLength * 0.5f);
				}
				this.prop_vnd = this.prop_v * Mathf.Cos(this.prop_a_r);
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.up * (0.25f * this.prop_o * this.prop_vnd * Mathf.Abs(this.prop_vnd)) * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position + this.labeled_surfacedrives[j].gameObject.transform.right * this.labeled_surfacedrives[j].bladeLength * 0.5f);
				}
				// Example: 2 blades of 25 kg on a 450 kg body gives 50 / 500 = 0.1.
				this.labeled_surfacedrives[j].rotorGyroscopicCoefficient = this.labeled_surfacedrives[j].bladeMass * this.labeled_surfacedrives[j].bladeNumber / (this.labeled_surfacedrives[j].bladeMass * this.labeled_surfacedrives[j].bladeNumber + base.gameObject.rigidbody.mass);
				this.tmp_q = Quaternion.FromToRotation(this.labeled_surfacedrives[j].gameObject.transform.up, this.labeled_surfacedrives[j].rotorGyroscopicLastUp * this.labeled_surfacedrives[j].rotorGyroscopicCoefficient + this.labeled_surfacedrives[j].gameObject.transform.up * (1f - this.labeled_surfacedrives[j].rotorGyroscopicCoefficient));
				// Every rotor drive in either list applies its own correction to the same body
				// rotation, so several rotors compound.
				base.gameObject.transform.rotation = this.tmp_q * base.gameObject.transform.rotation;
				this.labeled_surfacedrives[j].rotorGyroscopicLastUp = this.labeled_surfacedrives[j].gameObject.transform.up;
				break;
			case GDrive.TDriveType.tailrotor:
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.right * this.labeled_surfacedrives[j].drive_output * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position);
				}
				break;
			case GDrive.TDriveType.rotor_basic:
				break;
			case GDrive.TDriveType.forward_rotor2:
			case GDrive.TDriveType.up_rotor2:
			case GDrive.TDriveType.right_rotor2:
				break;
			default:
				if (this.simulationForcesActive)
				{
					base.gameObject.rigidbody.AddForceAtPosition(this.labeled_surfacedrives[j].gameObject.transform.forward * this.labeled_surfacedrives[j].drive_output * this.globalSimulationScale, this.labeled_surfacedrives[j].gameObject.transform.position);
				}
				break;
			}
			if (this.globalRenderForceVectors && this.labeled_surfacedrives[j].lineRenderer != null)
			{
				this.labeled_surfacedrives[j].lineRenderer.material = this.tmp_lineRenderer_material;
				this.labeled_surfacedrives[j].lineRenderer.SetVertexCount(2);
				this.labeled_surfacedrives[j].lineRenderer.SetWidth(0.5f * this.globalSimulationScale, 0f * this.globalSimulationScale);
				this.labeled_surfacedrives[j].lineRenderer.SetPosition(0, this.labeled_surfacedrives[j].transform.position);
				this.labeled_surfacedrives[j].lineRenderer.SetPosition(1, this.labeled_surfacedrives[j].transform.position - this.labeled_surfacedrives[j].transform.forward * 0f);
			}
			this.labeled_surfacedrives[j].lastPosition = this.tmp_transform.position;
		}
		// Reads rpm through GPivot under pivotId plus ".rpm", the key form the drive loops use
		// when they publish.
		for (int k = 0; k < this.labeled_surfacemisc_count; k++)
		{
			_throttle = this.inputThrottle_output;
			this.engine_renderer = this.labeled_surfacemisc[k].gameObject.renderer;
			// When both flags are set, lospeed wins. A lospeed renderer shows below rpmThreshold
			// and hides at or above it; hispeed does the reverse. Example: with threshold 200 and
			// 150 rpm, a lospeed renderer shows and a hispeed one hides. With neither flag, or no
			// renderer, the entry is left as it is.
			if (this.labeled_surfacemisc[k].lospeed)
			{
				if (this.engine_renderer != null)
				{
					if (GPivot.getAnyPivot(this.labeled_surfacemisc[k].pivotId + ".rpm") >= this.labeled_surfacemisc[k].rpmThreshold)
					{
						this.engine_renderer.enabled = false;
					}
					else
					{
						this.engine_renderer.enabled = true;
					}
				}
			}
			else
			{
				if (this.labeled_surfacemisc[k].hispeed && this.engine_renderer != null)
				{
					if (GPivot.getAnyPivot(this.labeled_surfacemisc[k].pivotId + ".rpm") >= this.labeled_surfacemisc[k].rpmThreshold)
					{
						this.engine_renderer.enabled = true;
					}
					else
					{
						this.engine_renderer.enabled = false;
					}
				}
			}
		}
	}
	#endregion
}
