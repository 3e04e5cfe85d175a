/*
 * Turns device tilt, or the Pitch, Roll and Yaw input axes when not on mobile, into a calibrated
 * control vector. Calibrate records the current pitch reading as the zero point and saves it to
 * Config. LowPassFilterAccelerometer subtracts that offset, scales by Config sensitivity, and
 * eases the shared static lowPassValue toward the result on each call.
 */
using UnityEngine;

public class Accelerometer
{
	static float AccelerometerUpdateInterval = 1.0f / 60.0f;
	static float LowPassKernelWidthInSeconds = 0.2f;
	
	/// <summary>
	/// With 1/60 s per update and a 0.2 s kernel the factor is about 0.083, so each call moves the
	/// filtered value roughly 8% of the way toward the new reading.
	/// </summary>
	static float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds; 
	static Vector3 lowPassValue = Vector3.zero;
	public static Vector3 offset = Vector3.zero;

	public static void Calibrate()
	{
		
		if (Config.isMobilePlatform)
		{
			// Only the z (pitch) component of the offset is written here.
			offset.z = Input.acceleration.z;
			// Seeding the filter with the calibrated reading keeps it from easing in from the
			// value it held before calibration.
			lowPassValue = Vector3.Scale(Input.acceleration - offset, Config.ACCELEROMETER_SENSIVITY);
		} else {
			offset.z = -Input.GetAxis("Pitch");
		}
			
		Debug.Log("Accelerometer > calibrate at " + offset.ToString("F3"));
		Config.ACCELEROMETER_OFFSET = offset;
		Config.SaveSettings();
	}
	
	public static Vector3 LowPassFilterAccelerometer() {	
		if (Config.isMobilePlatform)
		{
			Vector3 value = Input.acceleration - offset;
			value.x *= Config.ACCELEROMETER_SENSIVITY.x;
			value.y *= Config.ACCELEROMETER_SENSIVITY.y;
			value.z *= Config.ACCELEROMETER_SENSIVITY.z;
			
			lowPassValue = Vector3.Lerp(lowPassValue, value, LowPassFilterFactor);
		} else {
			// Off mobile the axes are used raw, with no smoothing and no sensitivity scaling; only
			// the offset is removed.
			lowPassValue.x = Input.GetAxis("Roll");
			lowPassValue.y = Input.GetAxis("Yaw");
			lowPassValue.z = - Input.GetAxis("Pitch");
			lowPassValue -= offset;
		}
		
		
		
		DebugHUD.Log("Accel", "LowPass: " + lowPassValue.ToString("F3") + " Offset: " + offset.ToString("F3"));
		return lowPassValue;
	}
}
