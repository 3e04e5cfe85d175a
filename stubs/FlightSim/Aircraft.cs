// Stand-in for the flight-sim plug-in's Aircraft: reports altitude, airspeed, climb rate and bank from the transform and rigidbody (no flight model yet).
using UnityEngine;

public class Aircraft : MonoBehaviour
{
	const float KnotsPerMeterPerSecond = 1.943844f;

	bool _controlEnabled = true;

	public void EnableControl(bool enable)
	{
		_controlEnabled = enable;
	}

	/// <summary>
	/// Height above world zero, in feet.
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
		Rigidbody body = GetComponent<Rigidbody>();
		return body != null ? body.velocity : Vector3.zero;
	}
}
