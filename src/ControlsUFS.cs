/*
 * Converts pilot inputs into control-surface outputs on each physics step while active. With the
 * accelerometer on, filtered tilt drives the ailerons in the air or the rudder on the ground, and
 * pitch drives the elevator. Otherwise steering and elevator inputs in -1..1 are mapped into the
 * player's min..max ranges. Auto-level can hold the climb rate while the elevator input is zero.
 * Enable reads the accelerometer preference from Config, and the Activate methods write
 * preferences back and save them.
 */
using UnityEngine;

public class ControlsUFS : MonoBehaviour
{
	[HideInInspector]
	public float throttleInput;
	[HideInInspector]
	public float elevatorInput;
	[HideInInspector]
	public float steeringInput;
	[HideInInspector]
	public float rudderOutput;
	[HideInInspector]
	public float elevatorOutput;
	[HideInInspector]
	public float aileronOutput;
	[HideInInspector]
	public float throttleOutput;
	[HideInInspector]
	public float afterburnerOutput;
	
	/// <summary>
	/// Stays false until Enable is called, so FixedUpdate leaves all outputs untouched before then.
	/// </summary>
	private bool _isActive;
	
	[HideInInspector]
	public bool useAccelerometer;
	
	
	public bool autoLevel = true;
	public float autoLevelPower = 1.0f;
	public float autoLevelOffset = 60.0f; // feet target climb

	private void Start ()
	{
	}

	private void FixedUpdate()
	{
		if (!_isActive) {
			return;
		}
		PlayerUFS player = GameRoot.Player;
		bool isOnGround = player.isOnGround;
		 
		if (useAccelerometer) {
			Vector3 accel = Accelerometer.LowPassFilterAccelerometer();

			if (!isOnGround) {
				// On mobile the filtered value is already scaled by sensitivity, and it is
				// multiplied by it again here.
				aileronOutput = accel.x * Config.ACCELEROMETER_SENSIVITY.x;
				rudderOutput = 0.0f;
			} else {
				rudderOutput = accel.x * Config.ACCELEROMETER_SENSIVITY.x;
				aileronOutput = 0.0f;
			}
			
			elevatorOutput = -accel.z * Config.ACCELEROMETER_SENSIVITY.z;			
			throttleOutput = throttleInput; 
		} else {
			
			if (!isOnGround) {
				// Maps -1..1 linearly onto min..max; for example, steering 0.5 with a range of
				// -20..20 gives 0.75 * 40 - 20 = 10.
				aileronOutput = ((steeringInput + 1) / 2.0f) * 
									(player.aileronRange.max - player.aileronRange.min) + 
									 player.aileronRange.min;
				rudderOutput = 0.0f;
			} else {
				rudderOutput = ((steeringInput + 1) / 2.0f) * 
								(player.rudderRange.max - player.rudderRange.min) + 
								 player.rudderRange.min;
				aileronOutput = 0.0f;
			}

			// Feeds the climb-rate error into the elevator; for example, a rate of 160 with offset
			// 60 and power 1 gives 100 / 10000 = 0.01.
			if (autoLevel && elevatorInput == 0 && !player.isOnGround) {
				elevatorOutput = ((player.rateOfClimb - autoLevelOffset) / 10000.0f) * autoLevelPower;
			} else {
				elevatorOutput = ((elevatorInput + 1) / 2.0f) * 
									(player.elevatorRange.max - player.elevatorRange.min) + 
									 player.elevatorRange.min;
			}
			throttleOutput = throttleInput; 			
		}
		
		// The afterburner adds 2 to the throttle, so a throttle of 1 becomes 3.
		throttleOutput += afterburnerOutput * 2.0f;
	}
	

	
	public void Enable()
	{
		_isActive = true;
		useAccelerometer = Config.USE_ACCELEROMETER;
	}
	
	public void Disable()
	{
		_isActive = false;
	}

	
	public void CalibarateAccelerometer()
	{
		Accelerometer.Calibrate();
	}
	
	public void SetThrottle(float throttle)
	{
		throttleInput = throttle;
		GameRoot.Gui.SetThrottle(throttle);
	}
	
	public void ActivateAfterburner(bool activate)
	{
		if (activate) {
			afterburnerOutput = 1;
		} else {
			afterburnerOutput = 0;
		}
	}
	
	public void ActivateAccelerometer(bool on) {
		Config.USE_ACCELEROMETER = on;
		Config.SaveSettings();
		useAccelerometer = on;
	}
	
	public void ActivateArcadeMode(bool on) {
		Config.ARCADE_MODE = on;
		Config.SaveSettings();
	}
	
	/// <summary>
	/// Returns whichever surface FixedUpdate is currently driving; the other one is held at zero.
	/// </summary>
	public float steeringOutput {
		get {
			if (GameRoot.Player.isOnGround) {
				return rudderOutput;
			} else {
				return aileronOutput;
			}
		}
	}
}
