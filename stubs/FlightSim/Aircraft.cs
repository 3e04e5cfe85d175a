// Stand-in for the flight-sim plug-in's Aircraft: a small deterministic flight model that reads the object's UFSProxy each fixed step and moves its rigidbody.
using UnityEngine;

/// <summary>
/// Flies the rigidbody from the UFSProxy controls: thrust against quadratic drag, lift that turns
/// the velocity toward the nose but can hold no more than (speed / liftOffSpeed)² g, bank to turn,
/// and wheels on the ground found by a downward raycast on groundLayers. The model owns the body's
/// motion: it applies gravity itself and sets the velocity and rotation every step.
/// </summary>
public class Aircraft : MonoBehaviour
{
	const float KnotsPerMeterPerSecond = 1.943844f;

	/// <summary>
	/// Forward speed in m/s at which the wings hold 1 g: the wheels leave the ground just above it,
	/// and below it the aircraft sinks.
	/// </summary>
	public float liftOffSpeed = 30f;

	/// <summary>
	/// Level top speed in m/s at throttle 1; the afterburner's throttle 3 gives √3 times it.
	/// </summary>
	public float maxSpeed = 60f;

	/// <summary>
	/// Thrust at throttle 1, in m/s².
	/// </summary>
	public float thrust = 3.5f;

	/// <summary>
	/// Height of the object's origin above the ground while it stands on its wheels.
	/// </summary>
	public float gearHeight = 1f;

	public LayerMask groundLayers = 1 << 8;

	const float RotateSpeedFactor = 0.9f;	// the take-off run raises the nose from this share of liftOffSpeed
	const float RotatePitch = 8f;			// degrees of nose-up the take-off run rotates to
	const float RotateRate = 5f;			// degrees per second for the nose on the wheels
	const float PitchRate = 30f;			// degrees per second at full elevator
	const float StallPitchRate = 60f;		// degrees per second the nose falls when stalled with no airflow
	const float MaxPitch = 60f;
	const float MaxBank = 60f;				// bank at full ailerons
	const float RollRate = 60f;
	const float YawRate = 15f;				// degrees per second at full rudder in the air
	const float GroundSteerRate = 20f;		// degrees per second at full rudder on the wheels
	const float LiftRate = 10f;				// how fast lift turns the velocity to the nose at liftOffSpeed, 1/s
	const float SideRate = 3f;				// how fast the fin kills side slip at liftOffSpeed, 1/s
	const float RollingDecel = 0.2f;		// m/s² of wheel friction
	const float BrakeDecel = 5f;
	const float CrashSinkRate = 6f;			// m/s down at touchdown that breaks the airframe
	const float CrashUpright = 0.7f;		// touching down with transform.up.y below this breaks it too
	const float WreckDecel = 20f;			// m/s² of a wreck sliding on the ground
	const float WreckRollRate = 360f;		// degrees per second of a wreck rolling onto its back
	const float RayHeight = 1000f;			// the ground ray starts this far above the aircraft

	bool _controlEnabled = true;

	bool _wrecked;

	void Awake()
	{
		// Gravity is part of the model, so the wheels can hold the body exactly on the ground.
		if (rigidbody != null)
			rigidbody.useGravity = false;
	}

	/// <summary>
	/// Without control the engine idles and the brake is set. Handing control back (after the
	/// aircraft has been placed again) also clears a wreck.
	/// </summary>
	public void EnableControl(bool enable)
	{
		_controlEnabled = enable;
		if (enable)
			_wrecked = false;
	}

	void FixedUpdate()
	{
		Rigidbody body = rigidbody;
		if (body == null)
			return;

		float dt = Time.fixedDeltaTime;
		float g = -Physics.gravity.y;
		Vector3 v = body.velocity;
		Vector3 position = transform.position;

		float throttle = 0, elevator = 0, ailerons = 0, rudder = 0;
		bool brake = true;
		UFSProxy proxy = GetComponent<UFSProxy>();
		if (_controlEnabled && proxy != null)
		{
			throttle = proxy.engineIginition ? Mathf.Clamp(proxy.throttle, 0f, 3f) : 0f;
			elevator = Mathf.Clamp(proxy.elevator, -1f, 1f);
			ailerons = Mathf.Clamp(proxy.ailerons, -1f, 1f);
			rudder = Mathf.Clamp(proxy.rudder, -1f, 1f);
			brake = proxy.wheelBrake;
		}

		// Ground under the aircraft; the origin never goes below gearHeight above it, and running
		// into the terrain's side at speed wrecks the aircraft.
		RaycastHit hit;
		bool overGround = Physics.Raycast(position + Vector3.up * RayHeight, Vector3.down, out hit, RayHeight + 10000f, groundLayers);
		float floor = overGround ? hit.point.y + gearHeight : float.MinValue;
		if (position.y < floor)
		{
			if (position.y < hit.point.y && v.magnitude > 10f)
				Wreck(ref v);
			position.y = floor;
			transform.position = position;
		}
		bool onGround = position.y <= floor + 0.05f;

		// Attitude: heading, pitch (nose up positive) and bank (right wing down positive), degrees.
		Vector3 forward = transform.forward;
		float heading = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
		float pitch = Mathf.Asin(Mathf.Clamp(forward.y, -1f, 1f)) * Mathf.Rad2Deg;
		float bank = GetBankDegrees();
		float forwardSpeed = Vector3.Dot(v, forward);

		if (_wrecked)
		{
			bank += Mathf.Clamp(Mathf.DeltaAngle(bank, 180f), -WreckRollRate * dt, WreckRollRate * dt);
			pitch = Mathf.MoveTowards(pitch, 0f, WreckRollRate * dt);
		}
		else if (onGround)
		{
			// Near lift-off speed with the brake off the nose rises; the wheels keep the wings level
			// and steer.
			float target = !brake && forwardSpeed >= RotateSpeedFactor * liftOffSpeed ? RotatePitch : 0f;
			pitch = Mathf.MoveTowards(pitch, target, RotateRate * dt);
			bank = Mathf.MoveTowards(bank, 0f, RollRate * dt);
			heading += rudder * GroundSteerRate * Mathf.Clamp01(forwardSpeed / 5f) * dt;
		}
		else
		{
			// Positive elevator pushes the nose down; the ailerons set the bank, and the bank turns.
			// Below lift-off speed the nose also falls toward the flight path (a stall).
			pitch -= elevator * PitchRate * dt;
			float stall = 1f - Mathf.Clamp01(forwardSpeed / liftOffSpeed);
			if (v.magnitude > 1f)
				pitch = Mathf.MoveTowards(pitch, Mathf.Asin(v.y / v.magnitude) * Mathf.Rad2Deg, StallPitchRate * stall * dt);
			pitch = Mathf.Clamp(pitch, -MaxPitch, MaxPitch);
			bank += Mathf.Clamp(ailerons * MaxBank - bank, -RollRate * dt, RollRate * dt);
			float turn = g * Mathf.Tan(Mathf.Clamp(bank, -80f, 80f) * Mathf.Deg2Rad) / Mathf.Max(v.magnitude, liftOffSpeed);
			heading += (rudder * YawRate + turn * Mathf.Rad2Deg) * dt;
		}
		transform.rotation = Quaternion.Euler(-pitch, heading, -bank);

		forward = transform.forward;
		Vector3 up = transform.up;
		Vector3 right = transform.right;
		forwardSpeed = Vector3.Dot(v, forward);

		Vector3 accel = Physics.gravity - v * v.magnitude * (thrust / (maxSpeed * maxSpeed));
		if (!_wrecked)
		{
			accel += forward * thrust * throttle;
			float airflow = Mathf.Max(forwardSpeed, 0f) / liftOffSpeed;
			float maxLift = g * airflow * airflow;
			accel += up * Mathf.Clamp(-Mathf.Min(LiftRate * airflow, 0.5f / dt) * Vector3.Dot(v, up), -maxLift, maxLift);
			accel -= right * Mathf.Min(SideRate * airflow, 0.5f / dt) * Vector3.Dot(v, right);
		}
		v += accel * dt;

		// Wheels: a hard or steep touchdown breaks the airframe, otherwise the ground stops the
		// fall, the wheels roll along the nose and brake, and a wreck slides to a stop.
		if (overGround && position.y + v.y * dt <= floor)
		{
			if (!_wrecked && (-v.y > CrashSinkRate || up.y < CrashUpright))
				Wreck(ref v);
			v.y = Mathf.Max(v.y, (floor - position.y) / dt);
			Vector3 flat = new Vector3(v.x, 0f, v.z);
			if (_wrecked)
			{
				flat = Vector3.MoveTowards(flat, Vector3.zero, WreckDecel * dt);
			}
			else
			{
				Vector3 along = new Vector3(forward.x, 0f, forward.z).normalized;
				flat = along * Mathf.MoveTowards(Vector3.Dot(flat, along), 0f, (brake ? BrakeDecel : RollingDecel) * dt);
			}
			v = new Vector3(flat.x, v.y, flat.z);
		}

		body.velocity = v;
		body.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// The airframe breaks on the ground: it keeps half its horizontal speed, then rolls onto its
	/// back and slides to a stop with no thrust or lift.
	/// </summary>
	void Wreck(ref Vector3 v)
	{
		if (_wrecked)
			return;
		_wrecked = true;
		v = new Vector3(v.x * 0.5f, 0f, v.z * 0.5f);
		Debug.Log("Aircraft > " + name + " hits the ground");
	}

	/// <summary>
	/// Height above world zero (sea level), in feet.
	/// </summary>
	public float GetAltitude()
	{
		return transform.position.y * Conversions.MetersToFeet;
	}

	public float GetAirspeedKnots()
	{
		return Velocity().magnitude * KnotsPerMeterPerSecond;
	}

	/// <summary>
	/// Vertical speed in feet per minute, negative when descending.
	/// </summary>
	public float GetRateOfClimbFPM()
	{
		return Velocity().y * Conversions.MetersToFeet * 60f;
	}

	/// <summary>
	/// Roll about the forward axis in degrees, -180..180; positive with the right wing down.
	/// </summary>
	public float GetBankDegrees()
	{
		return -Mathf.Atan2(transform.right.y, transform.up.y) * Mathf.Rad2Deg;
	}

	Vector3 Velocity()
	{
		Rigidbody body = rigidbody;
		return body != null ? body.velocity : Vector3.zero;
	}
}
