/*
 * Runs the aircraft's per-step simulation and keeps its smoke trails. FixedUpdate first checks
 * pause state, then snapshots the rigidbody velocity and calls kinetics, input, drives, lift and
 * drag, pivots, trails and crash detection in that fixed order, so each stage sees the values
 * earlier stages wrote this step. Trails are ring buffers of world points that drift with wind,
 * shift by any offset queued through addTrails, and are pushed by blade wash before being copied
 * into line renderers. Start measures body bounds between two node passes, and every placeAt
 * overload funnels into the six-argument version, which flags the next step so the teleport is not
 * read as a crash.
 */
using System;
using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
	/// <summary>
	/// Queues a world offset for the next ProcessTrails call, which adds it to every enabled trail
	/// point except the head slot and then resets it to zero, so several calls in one step add up.
	/// Always returns true.
	/// </summary>
	public bool addTrails(Vector3 delta)
	{
		addTrails_value += delta;

		return true;
	}

	private void ProcessTrails()
	{
		bool trailEnabled_tmp = false;

		bool increase_trail_point = false;
		// One shared countdown paces all trails. With a max count of 3 the head slot advances
		// every third fixed step, and between advances the same head slot is rewritten each step,
		// so it tracks the emitter.
		if (--surfacetrails_interval_count<=0)
		{
			surfacetrails_interval_count = surfacetrails_interval_maxcount;
			increase_trail_point = true;
		}

		// Wind is sampled once at the aircraft position and turned into a per-step displacement
		// that is added to every enabled point of every trail.
		neg_windspeed = GWindBasic.windAt(gameObject.transform.position) * Time.fixedDeltaTime;

		for (int i=0;i<surfacetrails_count;i++)
		{
			tmp_transform = surfacetrails[i].gameObject.transform;

			if (increase_trail_point)
			{
				// The head index wraps at surfacetrails_points, so the buffer is a ring and the
				// oldest slot is reused.
				surfacetrails[i].linePoint++;
				if (surfacetrails[i].linePoint >= surfacetrails_points) surfacetrails[i].linePoint = 0;
			}

			switch (surfacetrails[i].mode)
			{
				case GTrail.TTrailMode.standard:
				{
					// Standard mode emits while the trail input is above 0.1 and position.y plus
					// height is below this trail's heightThreshold. Throttle mode applies the same
					// rule to the throttle input.
					trailEnabled_tmp = ((inputTrails_output > 0.1f) && ((gameObject.transform.position.y+height) < surfacetrails[i].heightThreshold));

					break;
				}

				case GTrail.TTrailMode.throttle:
				{
					trailEnabled_tmp = ((inputThrottle_output > 0.1f) && ((gameObject.transform.position.y+height) < surfacetrails[i].heightThreshold));

					break;
				}
			}

			// The per-trail switch overrides the mode result, so a switched-off trail always
			// writes a gap.
			if (!surfacetrails[i].trailEnabled)
			{
				trailEnabled_tmp = false;
			}

			if (trailEnabled_tmp)
			{
				surfacetrails[i].linePoints[surfacetrails[i].linePoint] = tmp_transform.position;
				surfacetrails[i].linePointsEnabled[surfacetrails[i].linePoint] = true;
			}
			else
			{
				// A disabled slot is zeroed and flagged off, and that gap ends the visible segment
				// in the walk below.
				surfacetrails[i].linePoints[surfacetrails[i].linePoint] = Vector3.zero;
				surfacetrails[i].linePointsEnabled[surfacetrails[i].linePoint] = false;
			}

			tmp_lineRenderer = surfacetrails[i].lineRenderer;

			// This walk goes backwards from the head over at most one full ring. Leading disabled
			// slots are skipped, with valid_idx set one slot behind each. Then valid counts the
			// first run of enabled slots, and the next disabled slot stops the walk. Example with
			// 5 slots and head 2: slot 2 off gives valid_idx 1, slots 1, 0 and 4 on give valid 3,
			// and slot 3 off ends the walk.
			int valid = 0;
			int idx = surfacetrails[i].linePoint;
			int valid_idx = idx - 1;
			for (int n=0;n<surfacetrails_points/*total*/;n++)
			{
				if (!surfacetrails[i].linePointsEnabled[idx])
				{
					if (valid > 0) break;
					valid_idx = idx - 1;
				}
				else
				{
					valid++;

					// The head slot gets only the wind, not the queued addTrails offset, so the
					// newest point stays on the emitter.
					surfacetrails[i].linePoints[idx] += neg_windspeed + (idx!=surfacetrails[i].linePoint ? addTrails_value : Vector3.zero);

					// APPLY PROP WASH
					if (n > 0)
					{
						tmp_v1 = Vector3.zero;

						// The first slot visited (n is 0) gets no wash. Every later enabled point
						// is tested against each labeled drive with wash enabled, and each drive
						// within its scaled radius pushes it.
						for (int d=0;d<labeled_surfacedrives_count;d++)
						{
							if (labeled_surfacedrives[d].bladeWashEnabled)
							{
								tmp_v = surfacetrails[i].linePoints[idx] - labeled_surfacedrives[d].gameObject.transform.position;
								if (tmp_v.magnitude < (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale))
								{
									// The wash speed is scaled by globalSimulationScale, the same
									// factor applied to the radius.
									kineticsPropwash_internal = labeled_surfacedrives[d].bladeWashSpeed * globalSimulationScale;
									// The push falls off with the square of the distance from the
									// scaled rim, normalised by the scaled radius. Example: with radius 2 and a
									// point 1 away, the factor is (2-1)^2/2^2 = 0.25 of the wash
									// speed times the step. The push is always along the
									// aircraft's forward axis, not the drive's.
									surfacetrails[i].linePoints[idx] -=
										kineticsPropwash_internal * Time.fixedDeltaTime *
										(labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale - tmp_v.magnitude) * (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale - tmp_v.magnitude) /
										(labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale) / (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale) *
										gameObject.transform.forward;
								}
							}
						}

						surfacetrails[i].linePoints[idx] -= tmp_v1 * Time.fixedDeltaTime;
					}
				}

				// Walking downward with wraparound visits the slots from newest to oldest.
				idx--;
				if (idx < 0) idx = surfacetrails_points - 1;
			}

			// Only valid-1 vertices are drawn, starting at valid_idx. If the head is enabled,
			// drawing starts at the slot after it, so the head point is left out. Otherwise
			// drawing starts at the first enabled slot and the run's oldest point is left out.
			// Example: head 2 with slots 2, 1 and 0 enabled draws slots 1 and 0.
			if (valid >= 2)
			{
				if (tmp_lineRenderer != null) tmp_lineRenderer.SetVertexCount(valid - 1);

				idx = valid_idx;
				// valid_idx is -1 when the slot it trails is 0, so it wraps to the last slot.
				if (idx < 0) idx = surfacetrails_points - 1;

				for (int n=0;n<valid-1;n++)
				{
					if (tmp_lineRenderer != null)
					{
						tmp_lineRenderer.SetPosition(n, surfacetrails[i].linePoints[idx]);
					}

					idx--;
					if (idx < 0) idx = surfacetrails_points - 1;
				}
			}
			else
			{
				// With fewer than two enabled points the line is cleared rather than left with
				// stale vertices.
				if (tmp_lineRenderer != null)
				{
					tmp_lineRenderer.SetVertexCount(0);
				}
			}
		}

		// Labeled trails follow the same ring walk and wash as above, and share the interval
		// counter, ring size and drive list. Their mode result is not combined with a per-trail
		// enabled flag.
		for (int i=0;i<labeled_surfacetrails_count;i++)
		{
			tmp_transform = labeled_surfacetrails[i].gameObject.transform;

			if (increase_trail_point)
			{
				labeled_surfacetrails[i].linePoint++;
				if (labeled_surfacetrails[i].linePoint >= surfacetrails_points) labeled_surfacetrails[i].linePoint = 0;
			}

			switch (labeled_surfacetrails[i].mode)
			{
				case GTrail.TTrailMode.standard:
				{
					trailEnabled_tmp = ((inputTrails_output > 0.1f) && ((gameObject.transform.position.y+height) < labeled_surfacetrails[i].heightThreshold));

					break;
				}

				case GTrail.TTrailMode.throttle:
				{
					trailEnabled_tmp = ((inputThrottle_output > 0.1f) && ((gameObject.transform.position.y+height) < labeled_surfacetrails[i].heightThreshold));

					break;
				}
			}

			if (trailEnabled_tmp)
			{
				labeled_surfacetrails[i].linePoints[labeled_surfacetrails[i].linePoint] = tmp_transform.position;
				labeled_surfacetrails[i].linePointsEnabled[labeled_surfacetrails[i].linePoint] = true;
			}
			else
			{
				labeled_surfacetrails[i].linePoints[labeled_surfacetrails[i].linePoint] = Vector3.zero;
				labeled_surfacetrails[i].linePointsEnabled[labeled_surfacetrails[i].linePoint] = false;
			}

			tmp_lineRenderer = labeled_surfacetrails[i].lineRenderer;

			int valid = 0;
			int idx = labeled_surfacetrails[i].linePoint;
			int valid_idx = idx - 1;
			for (int n=0;n<surfacetrails_points/*total*/;n++)
			{
				if (!labeled_surfacetrails[i].linePointsEnabled[idx])
				{
					if (valid > 0) break;
					valid_idx = idx - 1;
				}
				else
				{
					valid++;

					labeled_surfacetrails[i].linePoints[idx] += neg_windspeed + (idx!=labeled_surfacetrails[i].linePoint ? addTrails_value : Vector3.zero);

					// APPLY PROP WASH
					if (n > 0)
					{
						tmp_v1 = Vector3.zero;

						for (int d=0;d<labeled_surfacedrives_count;d++)
						{
							if (labeled_surfacedrives[d].bladeWashEnabled)
							{
								tmp_v = labeled_surfacetrails[i].linePoints[idx] - labeled_surfacedrives[d].gameObject.transform.position;
								if (tmp_v.magnitude < (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale))
								{
									kineticsPropwash_internal = labeled_surfacedrives[d].bladeWashSpeed * globalSimulationScale;
									labeled_surfacetrails[i].linePoints[idx] -=
										kineticsPropwash_internal * Time.fixedDeltaTime *
										(labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale - tmp_v.magnitude) * (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale - tmp_v.magnitude) /
										(labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale) / (labeled_surfacedrives[d].bladeWashRadiusTangent * globalSimulationScale) *
										gameObject.transform.forward;
								}
							}
						}

						labeled_surfacetrails[i].linePoints[idx] -= tmp_v1 * Time.fixedDeltaTime;
					}
				}

				idx--;
				if (idx < 0) idx = surfacetrails_points - 1;
			}

			if (valid >= 2)
			{
				if (tmp_lineRenderer != null) tmp_lineRenderer.SetVertexCount(valid - 1);

				idx = valid_idx;
				if (idx < 0) idx = surfacetrails_points - 1;

				for (int n=0;n<valid-1;n++)
				{
					if (tmp_lineRenderer != null)
					{
						tmp_lineRenderer.SetPosition(n, labeled_surfacetrails[i].linePoints[idx]);
					}

					idx--;
					if (idx < 0) idx = surfacetrails_points - 1;
				}
			}
			else
			{
				if (tmp_lineRenderer != null)
				{
					tmp_lineRenderer.SetVertexCount(0);
				}
			}
		}

		// The queued offset is cleared only after both trail lists have used it, so it lasts for
		// one step.
		addTrails_value = Vector3.zero;
	}

	/// <summary>
	/// Switches the rigidbody to kinematic when physics pause begins and back when it ends, with
	/// wasPaused remembering the state. Returns true while the aircraft is physics-paused or the
	/// simulation is paused. Without a rigidbody the switch never happens and wasPaused stays
	/// false.
	/// </summary>
	private bool checkPausedStatus()
	{
		if (wasPaused)
		{
			if (!isPhysicsPaused)
			{
				if (rigidbody != null)
				{
					rigidbody.isKinematic = false;
					// wasPaused is cleared only together with the kinematic switch, so the same
					// call falls through to the simulation-pause checks below.
					wasPaused = false;
				}
			}
		}
		else
		{
			if (isPhysicsPaused)
			{
				if (rigidbody != null)
				{
					rigidbody.isKinematic = true;
					wasPaused = true;
					// Entering pause stamps ignoreCrashUntil with the current real time.
					ignoreCrashUntil = Time.realtimeSinceStartup;
				}
			}

			if (isPhysicsPaused)
			{
				if (rigidbody != null) rigidbody.isKinematic = true;
			}
		}

		// While physics-paused this returns early and leaves ignoreCrashUntil as it is.
		if (wasPaused) return true;

		// When not physics-paused, ignoreCrashUntil is refreshed to the current real time on every
		// call while either pause flag is set.
		if (isSimulationPaused) ignoreCrashUntil = Time.realtimeSinceStartup;
		if (isPhysicsPaused) ignoreCrashUntil = Time.realtimeSinceStartup;

		return isSimulationPaused;
	}
	
	private void Update()
	{
		// The per-frame lift and drag work is skipped while paused, in the same way as the fixed
		// step.
		if (checkPausedStatus()) return;
		ProcessLiftnDrag_in_update();
	}
	
	private void FixedUpdate()
	{
		if (checkPausedStatus())
		{
			// The nitro sound is muted while paused, since the volume line below is not reached.
			if (inputThrottleNitroSoundAudioSource != null) inputThrottleNitroSoundAudioSource.volume = 0.0f;
			return;
		}

		if (inputThrottleNitroSoundAudioSource != null)
			inputThrottleNitroSoundAudioSource.volume = kThrottle_ntr_multiplier - 1.0f;

		// The completion flag is set on the first step after the countdown has reached zero. A
		// start value of 2 decrements on two steps and completes on the third.
		if (simulationFirstFrames > 0)
		{
			simulationFirstFrames--;
		}
		else
		{
			simulationFirstFrames_complete = true;
		}

		// Without a rigidbody the whole simulation step is skipped.
		if (rigidbody != null)
		{
			if (GAircraftDropPointVelocity)
			{
				// After placeAt, both this step's and last step's velocity are zeroed, so the
				// crash check sees zero change instead of the jump caused by the teleport.
				rigidbodyVelocity = Vector3.zero;
			}
			else
			{
				rigidbodyVelocity = rigidbody.velocity;
			}

			if (GAircraftDropPointVelocity) rigidbodyVelocity_lastValue = Vector3.zero;

			// Forces stay off until the start countdown completes, and also after a
			// helicopter-type crash.
			simulationForcesActive = simulationFirstFrames_complete && !(isCrashed && crashType == TCrashType.helicopter);

			ProcessKinetics();
			ProcessInput();
			ProcessDrives();
			ProcessLiftnDrag();
			ProcessPivots();

			ProcessTrails();

			checkBreakOnFixedUpdate();

			// The drop flag is cleared only after every stage has run, so it covers exactly one
			// step.
			GAircraftDropPointVelocity = false;

			// Stored for the next step's crash check, which compares consecutive velocities.
			rigidbodyVelocity_lastValue = rigidbodyVelocity;
		}
	}

	// Use this for initialization
	void Start()
	{
		// Without a rigidbody, Start logs an error and returns, and none of the setup below runs.
		if (gameObject.rigidbody == null)
		{
			Debug.LogError("GAircraft needs to be attached to a RigidBody!");
			return;
		}

		// The first GAircraft to start becomes the singleton, and later ones do not replace it.
		if (singleton == null) singleton = this;

		// The nitro audio source is looked up by object name, and it stays unset if either the
		// object or its AudioSource is missing.
		if (GameObject.Find(inputThrottleNitroSoundGameObjectName) != null && GameObject.Find(inputThrottleNitroSoundGameObjectName).GetComponent("AudioSource") != null)
		{
			inputThrottleNitroSoundAudioSource = (AudioSource)GameObject.Find(inputThrottleNitroSoundGameObjectName).GetComponent("AudioSource");
		}

		tmp_lineRenderer_material = new Material(Shader.Find("Particles/Additive"));
		center = gameObject.rigidbody.centerOfMass;
		speed_lastPosition = gameObject.transform.position;

		// Bounds start inverted at plus and minus 1e9, so any value the node search records
		// narrows them into a real box.
		body_min_x = 1e9f;
		body_max_x = -1e9f;
		body_min_y = 1e9f;
		body_max_y = -1e9f;
		body_min_z = 1e9f;
		body_max_z = -1e9f;

		log("GAircraft: looking for the airplane parts...");

		FindNodes(this.gameObject, 0);
		SortCameras();

		// With no surfaces found, the inverted bounds would be meaningless, so they collapse to
		// the origin.
		if ((surfaces_count + labeled_surfaces_count) < 1)
		{
			body_min_x = 0.0f;
			body_max_x = 0.0f;
			body_min_y = 0.0f;
			body_max_y = 0.0f;
			body_min_z = 0.0f;
			body_max_z = 0.0f;
		}

		// Each axis is kept at least 0.0001 wide. With no surfaces, each max becomes 0.0001, which
		// gives a center of 0.00005 and a radius of 0.00005.
		if (Mathf.Abs(body_max_x-body_min_x)<0.0001f) body_max_x = body_min_x + 0.0001f;
		if (Mathf.Abs(body_max_y-body_min_y)<0.0001f) body_max_y = body_min_y + 0.0001f;
		if (Mathf.Abs(body_max_z-body_min_z)<0.0001f) body_max_z = body_min_z + 0.0001f;

		body_center.Set((body_min_x+body_max_x)/2.0f, (body_min_y+body_max_y)/2.0f, (body_min_z+body_max_z)/2.0f);
		body_radius = 0.0f;
		// The radius is half the largest extent, not the box diagonal. For x from -2 to 2, y from
		// -0.5 to 0.5 and z from -3 to 5, the center is (0,0,1) and the radius is 4.
		if ((body_max_x-body_min_x)/2.0f > body_radius) body_radius = (body_max_x-body_min_x)/2.0f;
		if ((body_max_y-body_min_y)/2.0f > body_radius) body_radius = (body_max_y-body_min_y)/2.0f;
		if ((body_max_z-body_min_z)/2.0f > body_radius) body_radius = (body_max_z-body_min_z)/2.0f;

		// SECOND PASS (to set up in world values and the body custom metrics where needed)

		FindNodes2ndPass(this.gameObject, 0);

		log("GAircraft: found " + (surfaces_count + labeled_surfaces_count) + " surfaces, " + (surfacepivots_count+labeled_surfacepivots_count) + " pivots and " + (surfacedrives_count+labeled_surfacedrives_count) + " drives.");

		StartKinetics();
	}

	/// <summary>
	/// Moves and rotates the aircraft and flags the next fixed step to zero its velocity snapshots.
	/// Rotation is set before speed, so the new velocity points along the new forward axis. Always
	/// returns true.
	/// </summary>
	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed, bool applyThrottle, float startThrottle)
	{
		gameObject.transform.position = position;

		GAircraftDropPointVelocity = true;


		gameObject.transform.rotation = Quaternion.Euler(eulerAngles);

		if (applySpeed)
		{
			// The body is made non-kinematic so the assigned velocity takes effect. Angular
			// velocity is cleared so the aircraft leaves on a straight heading.
			if (gameObject.rigidbody.isKinematic) gameObject.rigidbody.isKinematic = false;

			gameObject.rigidbody.velocity = gameObject.transform.forward * newSpeed;
			gameObject.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);
		}

		if (applyThrottle)
		{
			// The start throttle goes into both internal throttle fields as well as SetDrives, so
			// both hold the same starting value.
			SetDrives(inputThrottle_internal = inputThrottle_internal2 = startThrottle);
		}

		return true;
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed, bool applyThrottle, float startThrottle)
	{
		// The GameObject overloads copy the reference's world position and Euler angles into the
		// vector form.
		return placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, applyThrottle, startThrottle);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed)
	{
		return placeAt(position, eulerAngles, applySpeed, newSpeed, false, 0.0f);
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed)
	{
		return placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, false, 0.0f);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed, bool applyThrottle)
	{
		return placeAt(position, eulerAngles, applySpeed, newSpeed, applyThrottle, 0.0f);
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed, bool applyThrottle)
	{
		return placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, applyThrottle, 0.0f);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, bool applyThrottle, float startThrottle)
	{
		// applySpeed here with a speed of zero sets the velocity to zero, which stops the
		// aircraft.
		return placeAt(position, eulerAngles, applySpeed, 0.0f, applyThrottle, startThrottle);
	}

	public bool placeAt(GameObject reference, bool applySpeed, bool applyThrottle, float startThrottle)
	{
		return placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, 0.0f, applyThrottle, startThrottle);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, float newSpeed, float startThrottle)
	{
		// A start throttle outside 0 to 1, such as -1, means the throttle is left alone. A speed
		// of magnitude 0.01 or less, such as 0.005, leaves the current velocity untouched rather
		// than setting it.
		if (startThrottle >= 0.0f && startThrottle <= 1.0f)
		{
			if (Mathf.Abs(newSpeed) > 0.01f)
			{
				return placeAt(position, eulerAngles, true, newSpeed, true, startThrottle);
			}

			return placeAt(position, eulerAngles, false, newSpeed, true, startThrottle);
		}

		if (Mathf.Abs(newSpeed) > 0.01f)
		{
			return placeAt(position, eulerAngles, true, newSpeed, false, 0.0f);
		}

		return placeAt(position, eulerAngles, false, newSpeed, false, 0.0f);
	}

	public bool placeAt(GameObject reference, float newSpeed, float startThrottle)
	{
		if (startThrottle >= 0.0f && startThrottle <= 1.0f)
		{
			if (Mathf.Abs(newSpeed) > 0.01f)
			{
				return placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, true, startThrottle);
			}

			return placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, true, startThrottle);
		}

		if (Mathf.Abs(newSpeed) > 0.01f)
		{
			return placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, false, 0.0f);
		}

		return placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, false, 0.0f);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, float newSpeed)
	{
		// Same speed rule as above, with the throttle left alone.
		if (Mathf.Abs(newSpeed) > 0.01f)
		{
			return placeAt(position, eulerAngles, true, newSpeed, false, 0.0f);
		}

		return placeAt(position, eulerAngles, false, newSpeed, false, 0.0f);
	}

	public bool placeAt(GameObject reference, float newSpeed)
	{
		if (Mathf.Abs(newSpeed) > 0.01f)
		{
			return placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, false, 0.0f);
		}

		return placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, false, 0.0f);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles)
	{
		return placeAt(position, eulerAngles, false, 0.0f, false, 0.0f);
	}

	public bool placeAt(GameObject reference)
	{
		return placeAt(reference.transform.position, reference.transform.eulerAngles, false, 0.0f, false, 0.0f);
	}

	private void checkBreakOnFixedUpdate()
	{
		// The nonested crash type turns crash detection off entirely, and nothing here ever clears
		// isCrashed.
		if (crashType != TCrashType.nonested)
		{
			if (Time.realtimeSinceStartup > ignoreCrashUntil)
			{
				// This is the velocity change over one step, not divided by the step. Going from
				// 50 to 30 along one axis gives 20.
				float playerAcceleration = ((rigidbodyVelocity - rigidbodyVelocity_lastValue).magnitude);

				if (!isCrashed)
				{
					// The hold counters grow every uncrashed step and reset whenever their
					// threshold is not exceeded, so each one measures time spent continuously
					// above its threshold. With a hold time of 0.1 and a step of 0.02, a crash
					// comes on about the sixth consecutive step.
					crashAcceleration1HoldTime_count += Time.fixedDeltaTime;
					crashAcceleration2HoldTime_count += Time.fixedDeltaTime;
				}
				else
				{
					crashAcceleration1HoldTime_count = 0.0f;
					crashAcceleration2HoldTime_count = 0.0f;
				}

				if (playerAcceleration > crashAcceleration1Threshold)
				{
					if (crashAcceleration1HoldTime_count > crashAcceleration1HoldTime)
					{
						isCrashed = true;
					}
				}
				else
				{
					crashAcceleration1HoldTime_count = 0.0f;
				}
				if (playerAcceleration > crashAcceleration2Threshold)
				{
					if (crashAcceleration2HoldTime_count > crashAcceleration2HoldTime)
					{
						isCrashed = true;
					}
				}
				else
				{
					crashAcceleration2HoldTime_count = 0.0f;
				}

				// A small velocity change while upside down marks an immediate crash with no hold
				// time.
				if (playerAcceleration < crashAccelerationFlippedThreshold)
				{
					if (transform.up.y < 0.0f) isCrashed = true;
				}
			}
		}
	}

	public void ignore_check_simulation_broken()
	{
		// Real time is used, so the one-second grace period is not affected by the time scale.
		ignoreCrashUntil = Time.realtimeSinceStartup + 1.0f;
	}

	/// <summary>
	/// Surface settings kept by Unity's serializer. Fields marked NonSerialized are runtime values
	/// and are not saved.
	/// </summary>
	[Serializable]
	public class LabeledSurfaceDesc
	{
		[NonSerialized]
		public GameObject gameObject = null;

		public string id = string.Empty;

		public bool surfaceEnable = true;
		public bool surfaceEnableThin = true;
		public bool surfaceEnableXPositive = false;
		public bool surfaceEnableYPositive = false;
		public bool surfaceEnableZPositive = false;
		public bool surfaceEnablePositive = true;
		public bool surfaceEnableXNegative = false;
		public bool surfaceEnableYNegative = false;
		public bool surfaceEnableZNegative = false;
		public bool surfaceEnableNegative = true;
		public string shapeXPositiveParameter = string.Empty;
		public string shapeYPositiveParameter = string.Empty;
		public string shapeZPositiveParameter = string.Empty;
		public string shapeXNegativeParameter = string.Empty;
		public string shapeYNegativeParameter = string.Empty;
		public string shapeZNegativeParameter = string.Empty;
		public GSurface.TSurfaceShapeType shapeXPositive;
		public GSurface.TSurfaceShapeType shapeYPositive;
		public GSurface.TSurfaceShapeType shapeZPositive;
		public GSurface.TSurfaceShapeType shapeXNegative;
		public GSurface.TSurfaceShapeType shapeYNegative;
		public GSurface.TSurfaceShapeType shapeZNegative;
		public GSurface.TSurfaceBehaviourType behaviourXPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourYPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourZPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourXNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourYNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourZNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		[NonSerialized]
		public float cachedXScale = 1.0f;
		[NonSerialized]
		public float cachedYScale = 1.0f;
		[NonSerialized]
		public float cachedZScale = 1.0f;
		[NonSerialized]
		public float cachedXSurface = 1.0f;
		[NonSerialized]
		public float cachedYSurface = 1.0f;
		[NonSerialized]
		public float cachedZSurface = 1.0f;

		public float propWashFactor = 1.0f;

		// DRAG

		public float coefficientXDragWhenXPositiveFlow = 1.0f;
		public float coefficientYDragWhenYPositiveFlow = 1.0f;
		public float coefficientZDragWhenZPositiveFlow = 1.0f;
		public float coefficientXDragWhenXNegativeFlow = 1.0f;
		public float coefficientYDragWhenYNegativeFlow = 1.0f;
		public float coefficientZDragWhenZNegativeFlow = 1.0f;
		/// <summary>
		/// The lift coefficient defaults are all zero except Y lift under negative Z flow, which is
		/// 0.1.
		/// </summary>
		public float coefficientExponent = 2.0f;

		[NonSerialized]
		public Vector3 lastPosition = Vector3.zero;
		[NonSerialized]
		public Vector3 drag = Vector3.zero;

		// LIFT

		public float coefficientXLiftWhenYPositiveFlow = 0.0f;
		public float coefficientXLiftWhenYNegativeFlow = 0.0f;
		public float coefficientXLiftWhenZPositiveFlow = 0.0f;
		public float coefficientXLiftWhenZNegativeFlow = 0.0f;
		public float coefficientYLiftWhenXPositiveFlow = 0.0f;
		public float coefficientYLiftWhenXNegativeFlow = 0.0f;
		public float coefficientYLiftWhenZPositiveFlow = 0.0f;
		public float coefficientYLiftWhenZNegativeFlow = 0.1f;
		public float coefficientZLiftWhenXPositiveFlow = 0.0f;
		public float coefficientZLiftWhenXNegativeFlow = 0.0f;
		public float coefficientZLiftWhenYPositiveFlow = 0.0f;
		public float coefficientZLiftWhenYNegativeFlow = 0.0f;

		[NonSerialized]
		public Vector3 lift = Vector3.zero;

		[NonSerialized]
		public LineRenderer lineRenderer = null;
		public bool surfaceDebug = false;			/* debug */
	}

	/// <summary>
	/// Pivot settings with up to three input channels, each with a source, angles at min and max,
	/// and turns per unit.
	/// </summary>
	private class LabeledSurfacePivotDesc
	{
		public GameObject gameObject = null;

		public string id = string.Empty;
		public float rotationAroundForwardOffset = 0.0f;									// Optional (def val: 0)
		public float rotationAroundRightOffset = 0.0f;										// Optional (def val: 0)
		public float rotationAroundUpOffset = 0.0f;											// Optional (def val: 0)
		public GPivot.TAxisOrientation rotationPivotAxis = GPivot.TAxisOrientation.right;	// Optional (def val: right)
		public GPivot.TAxisSource ch1Source;
		public string ch1SourceName = "none";
		public float ch1PivotAngleWhenMin = 0.0f;
		public float ch1PivotAngleWhenMax = 0.0f;
		public float ch1PivotTurnsPerUnit = 1.0f;											// Optional (def val: 1)
		public GPivot.TAxisSource ch2Source;
		public string ch2SourceName = "none";
		public float ch2PivotAngleWhenMin = 0.0f;
		public float ch2PivotAngleWhenMax = 0.0f;
		public float ch2PivotTurnsPerUnit = 1.0f;
		public GPivot.TAxisSource ch3Source;
		public string ch3SourceName = "none";
		public float ch3PivotAngleWhenMin = 0.0f;
		public float ch3PivotAngleWhenMax = 0.0f;
		public float ch3PivotTurnsPerUnit = 1.0f;
		public Vector3 localEulerAngles = Vector3.zero;
		/// <summary>
		/// The wide limit defaults leave the range effectively open unless they are set.
		/// </summary>
		public float limitMin = -1e9f;
		public float limitMax = 1e9f;
	}

	/// <summary>
	/// Flags and thresholds for miscellaneous parts. rpmThreshold defaults to 360 and
	/// cameraCanRotate defaults to true.
	/// </summary>
	public class LabeledSurfaceMiscDesc
	{
		public GameObject gameObject = null;

		public bool lospeed = false;
		public bool hispeed = false;
		public bool cameraPosition = false;
		public bool cameraCanRotate = true;
		public string pivotId = string.Empty;
		public float rpmThreshold = 360.0f;
	}

	private partial class LabeledSurfaceDriveDesc
	{
		public GameObject gameObject = null;

		public GDrive.TDriveType type;
		public float poweredFactor = 0.0f;
		public GDrive.TDrivePowerControlBy powerControlBy;
		public GDrive.TDrivePowerControlBy powerCollectiveControlBy;
		public GDrive.TDrivePowerControlBy powerCyclicForwardControlBy;
		public GDrive.TDrivePowerControlBy powerCyclicSideControlBy;
		public float throttleIdle = 0.0f;
		public float throttleLeftRightOffset = 0.0f;
		[NonSerialized]
		public float drive_rpm = 0.0f;
		[NonSerialized]
		public float drive_shaft = 0.0f;
		[NonSerialized]
		public float drive_output = 0.0f;
		[NonSerialized]
		public float bladeWashSpeed = 0.0f;
		public float overspeedYawFactorOffsetSpeed = 0.0f;
		[NonSerialized]
		public LineRenderer lineRenderer = null;
	}
}
