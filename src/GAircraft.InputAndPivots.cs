using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
	#region input
	/// <summary>
	/// Reads every input channel once per physics step. The control axes (elevator, ailerons,
	/// rudder) rest at 0.5 and move between 0 and 1; the throttle goes from 0 to 1 and is then
	/// multiplied by the afterburner, reverse and nitro states; gears, flaps and trails toggle
	/// between 0 and 1, brakes are held. Each channel comes from its source: its keys (eased by its
	/// key filter), a Unity axis, or that axis inverted (both curved by the channel's ExpK), and is
	/// then eased into its _output by the channel's global filter.
	/// </summary>
	private void ProcessInput()
	{
		if (Input.GetKeyDown(inputSensivityKeyForIncrement)) inputSensivity = Mathf.Min(inputSensivityMax, inputSensivity + inputSensivityStep);
		if (Input.GetKeyDown(inputSensivityKeyForDecrement)) inputSensivity = Mathf.Max(inputSensivityMin, inputSensivity - inputSensivityStep);

		// elevator, ailerons, rudder
		inputElevatorTrim = inputTrim(inputElevatorKeyForIncrement, inputElevatorKeyForDecrement, inputElevatorTrim);
		inputElevator_internal = inputCentred(inputElevatorSource, inputElevatorSourceUnityAxis, inputElevatorSourceExpK, inputElevatorKeyForIncrement, inputElevatorKeyForDecrement, inputElevatorKeySmoothFilter, inputElevator_internal);
		inputElevator_output = inputControl(inputElevator_internal, inputElevatorTrim, inputElevatorSensivityCoefficientSpeed, inputElevatorGlobalSmoothFilter, inputElevator_output);

		inputAileronsTrim = inputTrim(inputAileronsKeyForIncrement, inputAileronsKeyForDecrement, inputAileronsTrim);
		inputAilerons_internal = inputCentred(inputAileronsSource, inputAileronsSourceUnityAxis, inputAileronsSourceExpK, inputAileronsKeyForIncrement, inputAileronsKeyForDecrement, inputAileronsKeySmoothFilter, inputAilerons_internal);
		inputAilerons_output = inputControl(inputAilerons_internal, inputAileronsTrim, inputAileronsSensivityCoefficientSpeed, inputAileronsGlobalSmoothFilter, inputAilerons_output);

		inputRudderTrim = inputTrim(inputRudderKeyForIncrement, inputRudderKeyForDecrement, inputRudderTrim);
		inputRudder_internal = inputCentred(inputRudderSource, inputRudderSourceUnityAxis, inputRudderSourceExpK, inputRudderKeyForIncrement, inputRudderKeyForDecrement, inputRudderKeySmoothFilter, inputRudder_internal);
		inputRudder_output = inputControl(inputRudder_internal, inputRudderTrim, inputRudderSensivityCoefficientSpeed, inputRudderGlobalSmoothFilter, inputRudder_output);

		// throttle: the keys move the set throttle by steps or set it to 0%..100%
		if (inputThrottleSource == TAxisSource.keys)
		{
			if (Input.GetKey(inputThrottleKeyForIncrement)) inputThrottle_internal2 += inputThrottleIncrementDecrementStep;
			if (Input.GetKey(inputThrottleKeyForDecrement)) inputThrottle_internal2 -= inputThrottleIncrementDecrementStep;
			if (Input.GetKey(inputThrottleKeyFor0p)) inputThrottle_internal2 = 0.0f;
			if (Input.GetKey(inputThrottleKeyFor10p)) inputThrottle_internal2 = 0.1f;
			if (Input.GetKey(inputThrottleKeyFor20p)) inputThrottle_internal2 = 0.2f;
			if (Input.GetKey(inputThrottleKeyFor30p)) inputThrottle_internal2 = 0.3f;
			if (Input.GetKey(inputThrottleKeyFor40p)) inputThrottle_internal2 = 0.4f;
			if (Input.GetKey(inputThrottleKeyFor50p)) inputThrottle_internal2 = 0.5f;
			if (Input.GetKey(inputThrottleKeyFor60p)) inputThrottle_internal2 = 0.6f;
			if (Input.GetKey(inputThrottleKeyFor70p)) inputThrottle_internal2 = 0.7f;
			if (Input.GetKey(inputThrottleKeyFor80p)) inputThrottle_internal2 = 0.8f;
			if (Input.GetKey(inputThrottleKeyFor90p)) inputThrottle_internal2 = 0.9f;
			if (Input.GetKey(inputThrottleKeyFor100p)) inputThrottle_internal2 = 1.0f;
			inputThrottle_internal2 = Mathf.Clamp01(inputThrottle_internal2);
		}
		else
		{
			inputThrottle_internal2 = 0.5f + 0.5f * inputAxis(inputThrottleSource, inputThrottleSourceUnityAxis, inputThrottleSourceExpK);
		}
		inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleKeySmoothFilter) + inputThrottle_internal2 * inputThrottleKeySmoothFilter;

		kThrottle_aft = inputHeld(inputThrottleAfterburnerSource, inputThrottleAfterburnerSourceUnityAxis, inputThrottleKeyForAfterburner) ? 1.0f : 0.0f;
		kThrottle_rev = inputHeld(inputThrottleReverseSource, inputThrottleReverseSourceUnityAxis, inputThrottleKeyForReverse) ? 1.0f : 0.0f;

		// nitro: a press starts one of the remaining shots, which lasts inputThrottleNitroTime;
		// the drives' rpm multiplier eases toward the nitro multiplier meanwhile
		bool nitroHeld = inputHeld(inputThrottleNitroSource, inputThrottleNitroSourceUnityAxis, inputThrottleKeyForNitro);
		if (nitroHeld && kThrottle_ntr <= 0.0f && kThrottle_ntr_time <= 0.0f && inputThrottleNitroCount > 0)
		{
			inputThrottleNitroCount--;
			kThrottle_ntr_time = inputThrottleNitroTime;
		}
		if (kThrottle_ntr_time > 0.0f)
		{
			kThrottle_ntr_time -= Time.fixedDeltaTime;
			kThrottle_ntr = 1.0f;
		}
		else if (!nitroHeld)
		{
			kThrottle_ntr = 0.0f;
		}
		kThrottle_ntr_multiplier = kThrottle_ntr_multiplier * (1.0f - inputThrottleNitroFilter) + (kThrottle_ntr_time > 0.0f ? inputThrottleNitroMultiplier : 1.0f) * inputThrottleNitroFilter;

		float throttle = inputThrottle_internal;
		if (kThrottle_aft > 0.0f) throttle *= inputThrottleAfterburnerMultiplier;
		if (kThrottle_rev > 0.0f) throttle *= inputThrottleReverseMultiplier;
		inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleGlobalSmoothFilter) + throttle * inputThrottleGlobalSmoothFilter;

		// gears, flaps, trails toggle; brakes are held
		inputGears_internal = inputToggle(inputGearsSource, inputGearsSourceUnityAxis, inputGearsSourceExpK, inputGearsKeyForToggle, ref inputGears_internal_enabled, inputGearsKeySmoothFilter, inputGears_internal);
		inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) + inputGears_internal * inputGearsGlobalSmoothFilter;

		inputFlaps_internal = inputToggle(inputFlapsSource, inputFlapsSourceUnityAxis, inputFlapsSourceExpK, inputFlapsKeyForToggle, ref inputFlaps_internal_enabled, inputFlapsKeySmoothFilter, inputFlaps_internal);
		inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) + inputFlaps_internal * inputFlapsGlobalSmoothFilter;

		inputTrails_internal = inputToggle(inputTrailsSource, inputTrailsSourceUnityAxis, inputTrailsSourceExpK, inputTrailsKeyForToggle, ref inputTrails_internal_enabled, inputTrailsKeySmoothFilter, inputTrails_internal);
		inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) + inputTrails_internal * inputTrailsGlobalSmoothFilter;

		if (inputBrakesSource == TAxisSource.keys)
		{
			inputBrakes_internal = inputBrakes_internal * (1.0f - inputBrakesKeySmoothFilter) + (Input.GetKey(inputBrakesKeyForIncrement) ? 1.0f : 0.0f) * inputBrakesKeySmoothFilter;
		}
		else
		{
			inputBrakes_internal = 0.5f + 0.5f * inputAxis(inputBrakesSource, inputBrakesSourceUnityAxis, inputBrakesSourceExpK);
		}
		inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) + inputBrakes_internal * inputBrakesGlobalSmoothFilter;
	}

	/// <summary>
	/// A Unity axis (-1 to 1), inverted for inv_unity_axis, curved by the exponent expK.
	/// </summary>
	private float inputAxis(TAxisSource source, string axisName, float expK)
	{
		float value = Input.GetAxis(axisName);
		if (source == TAxisSource.inv_unity_axis) value = -value;
		return Mathf.Sign(value) * Mathf.Pow(Mathf.Abs(value), expK);
	}

	/// <summary>
	/// A centred channel: with keys it eases toward 1 while the increment key is held, toward 0
	/// while the decrement key is held and back to 0.5 otherwise (the keys trim instead while the
	/// trim key is held); with an axis it is 0.5 plus half the curved axis.
	/// </summary>
	private float inputCentred(TAxisSource source, string axisName, float expK, KeyCode keyForIncrement, KeyCode keyForDecrement, float keySmoothFilter, float value)
	{
		if (source != TAxisSource.keys) return 0.5f + 0.5f * inputAxis(source, axisName, expK);
		float target = 0.5f;
		if (!Input.GetKey(inputTrimKey))
		{
			if (Input.GetKey(keyForIncrement)) target += 0.5f;
			if (Input.GetKey(keyForDecrement)) target -= 0.5f;
		}
		return value * (1.0f - keySmoothFilter) + target * keySmoothFilter;
	}

	/// <summary>
	/// With the trim key held, each press of a channel's keys moves its trim by inputTrimStep,
	/// within [inputTrimMin, inputTrimMax].
	/// </summary>
	private float inputTrim(KeyCode keyForIncrement, KeyCode keyForDecrement, float trim)
	{
		if (Input.GetKey(inputTrimKey))
		{
			if (Input.GetKeyDown(keyForIncrement)) trim += inputTrimStep;
			if (Input.GetKeyDown(keyForDecrement)) trim -= inputTrimStep;
		}
		return Mathf.Clamp(trim, inputTrimMin, inputTrimMax);
	}

	/// <summary>
	/// A centred channel's output: the deflection from 0.5 scaled by the sensitivity, which falls
	/// with speed squared (inputSensivityCoefficientSpeed to the power -speed^2 times the channel's
	/// coefficient, not below inputSensivityCoefficientSpeedLimit), plus the trim, within [0, 1],
	/// eased by the global filter.
	/// </summary>
	private float inputControl(float value, float trim, float sensivityCoefficientSpeed, float globalSmoothFilter, float output)
	{
		float k = inputSensivity * Mathf.Max(inputSensivityCoefficientSpeedLimit, Mathf.Pow(inputSensivityCoefficientSpeed, -speed * speed * sensivityCoefficientSpeed));
		value = Mathf.Clamp01(0.5f + (value - 0.5f) * k + trim);
		return output * (1.0f - globalSmoothFilter) + value * globalSmoothFilter;
	}

	/// <summary>
	/// A toggled channel: each press of its key flips it, and it eases toward 1 when on and 0 when
	/// off; with an axis it is 0.5 plus half the curved axis.
	/// </summary>
	private float inputToggle(TAxisSource source, string axisName, float expK, KeyCode keyForToggle, ref bool enabled, float keySmoothFilter, float value)
	{
		if (source != TAxisSource.keys) return 0.5f + 0.5f * inputAxis(source, axisName, expK);
		if (Input.GetKeyDown(keyForToggle)) enabled = !enabled;
		return value * (1.0f - keySmoothFilter) + (enabled ? 1.0f : 0.0f) * keySmoothFilter;
	}

	/// <summary>
	/// Whether a switch is on: its key held, or its axis past half way.
	/// </summary>
	private bool inputHeld(TAxisSource source, string axisName, KeyCode key)
	{
		if (source == TAxisSource.keys) return Input.GetKey(key);
		return inputAxis(source, axisName, 1.0f) > 0.5f;
	}
	#endregion

	#region pivots
	/// <summary>
	/// Turns every pivot, component or labelled, to its rest pose, then its fixed offsets, then the
	/// sum of its three channels about its axis, clamped to its limits.
	/// </summary>
	private void ProcessPivots()
	{
		for (int i = 0; i < surfacepivots_count; i++)
		{
			GPivot p = surfacepivots[i];
			float angle = pivotChannel(p.ch1Source, p.ch1SourceName, p.ch1PivotAngleWhenMin, p.ch1PivotAngleWhenMax, p.ch1PivotTurnsPerUnit) + pivotChannel(p.ch2Source, p.ch2SourceName, p.ch2PivotAngleWhenMin, p.ch2PivotAngleWhenMax, p.ch2PivotTurnsPerUnit) + pivotChannel(p.ch3Source, p.ch3SourceName, p.ch3PivotAngleWhenMin, p.ch3PivotAngleWhenMax, p.ch3PivotTurnsPerUnit);
			p.transform.localRotation = pivotRotation(p.localEulerAngles, p.rotationAroundRightOffset, p.rotationAroundUpOffset, p.rotationAroundForwardOffset, p.rotationPivotAxis, Mathf.Clamp(angle, p.limitMin, p.limitMax));
		}
		for (int i = 0; i < labeled_surfacepivots_count; i++)
		{
			LabeledSurfacePivotDesc p = labeled_surfacepivots[i];
			float angle = pivotChannel(p.ch1Source, p.ch1SourceName, p.ch1PivotAngleWhenMin, p.ch1PivotAngleWhenMax, p.ch1PivotTurnsPerUnit) + pivotChannel(p.ch2Source, p.ch2SourceName, p.ch2PivotAngleWhenMin, p.ch2PivotAngleWhenMax, p.ch2PivotTurnsPerUnit) + pivotChannel(p.ch3Source, p.ch3SourceName, p.ch3PivotAngleWhenMin, p.ch3PivotAngleWhenMax, p.ch3PivotTurnsPerUnit);
			p.gameObject.transform.localRotation = pivotRotation(p.localEulerAngles, p.rotationAroundRightOffset, p.rotationAroundUpOffset, p.rotationAroundForwardOffset, p.rotationPivotAxis, Mathf.Clamp(angle, p.limitMin, p.limitMax));
		}
	}

	/// <summary>
	/// One channel's angle in degrees: a control input (0 to 1) maps from angleWhenMin to
	/// angleWhenMax; a named pivot value turns turnsPerUnit whole turns per unit from angleWhenMin.
	/// </summary>
	private float pivotChannel(GPivot.TAxisSource source, string sourceName, float angleWhenMin, float angleWhenMax, float turnsPerUnit)
	{
		float value;
		switch (source)
		{
			case GPivot.TAxisSource.elevator: value = inputElevator_output; break;
			case GPivot.TAxisSource.ailerons: value = inputAilerons_output; break;
			case GPivot.TAxisSource.rudder: value = inputRudder_output; break;
			case GPivot.TAxisSource.throttle: value = inputThrottle_output; break;
			case GPivot.TAxisSource.flaps: value = inputFlaps_output; break;
			case GPivot.TAxisSource.gears: value = inputGears_output; break;
			case GPivot.TAxisSource.brakes: value = inputBrakes_output; break;
			case GPivot.TAxisSource.trails: value = inputTrails_output; break;
			case GPivot.TAxisSource.pivot: return angleWhenMin + GPivot.getAnyPivot(sourceName) * turnsPerUnit * 360.0f;
			default: return 0.0f;
		}
		return angleWhenMin + (angleWhenMax - angleWhenMin) * value;
	}

	private Quaternion pivotRotation(Vector3 restEulerAngles, float rightOffset, float upOffset, float forwardOffset, GPivot.TAxisOrientation axis, float angle)
	{
		Vector3 axisVector = axis == GPivot.TAxisOrientation.up ? Vector3.up : (axis == GPivot.TAxisOrientation.forward ? Vector3.forward : Vector3.right);
		return Quaternion.Euler(restEulerAngles) * Quaternion.Euler(rightOffset, upOffset, forwardOffset) * Quaternion.AngleAxis(angle, axisVector);
	}
	#endregion
}
