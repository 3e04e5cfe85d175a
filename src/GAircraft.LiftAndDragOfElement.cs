using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
	#region lift and drag of one surface
	/// <summary>
	/// First pass of ProcessLiftnDrag for one surface, a GSurface or a labelled one: loads its
	/// settings into the working fields, measures the airflow at it (as kineticsSurfaceMethod says,
	/// with wind, prop wash and ground effect), and computes its drag and lift in world space into
	/// its drag and lift fields; ProcessLiftnDragOfElement2ndPass applies them. Counts the surface
	/// in total_surfaces and, when it makes lift, in analysis_surfaces and in laminar_surfaces or
	/// stalled_surfaces.
	///
	/// The airflow is the air's motion against the surface, in the surface's axes. Drag along an
	/// axis is coefficient * kdrag * area * |flow|^coefficientExponent, with the flow's sign; lift
	/// along an axis from the flow along another axis is coefficient * klift * area of the lift
	/// axis * |flow|^coefficientExponent, times the stall factor of the flow's angle off its axis.
	/// The coefficient is chosen by the flow's sign (WhenXPositiveFlow...). A thin surface (the
	/// default) is a plate in its XZ plane: only its top and bottom faces act, switched by
	/// surfaceEnablePositive and surfaceEnableNegative; otherwise each of the six faces acts when
	/// its own switch or the switch of its sign is on. Drag needs the face the flow runs along, lift
	/// the face it pushes toward, and the face's behaviour must allow it.
	/// </summary>
	private void ProcessLiftnDragOfElement(GSurface gsurf, LabeledSurfaceDesc gsurfdesc)
	{
		bool surfaceEnable;
		if (gsurf != null)
		{
			surfaceEnable = gsurf.surfaceEnable;
			tmp_transform = gsurf.transform;
			ProcessLiftnDragOfElement_kname = gsurf.name;
			surfaceEnableThin = gsurf.surfaceEnableThin;
			surfaceEnableXPositive = gsurf.surfaceEnableXPositive;
			surfaceEnableYPositive = gsurf.surfaceEnableYPositive;
			surfaceEnableZPositive = gsurf.surfaceEnableZPositive;
			surfaceEnablePositive = gsurf.surfaceEnablePositive;
			surfaceEnableXNegative = gsurf.surfaceEnableXNegative;
			surfaceEnableYNegative = gsurf.surfaceEnableYNegative;
			surfaceEnableZNegative = gsurf.surfaceEnableZNegative;
			surfaceEnableNegative = gsurf.surfaceEnableNegative;
			behaviourXPositive = gsurf.behaviourXPositive;
			behaviourYPositive = gsurf.behaviourYPositive;
			behaviourZPositive = gsurf.behaviourZPositive;
			behaviourXNegative = gsurf.behaviourXNegative;
			behaviourYNegative = gsurf.behaviourYNegative;
			behaviourZNegative = gsurf.behaviourZNegative;
			cachedXScale = gsurf.cachedXScale;
			cachedYScale = gsurf.cachedYScale;
			cachedZScale = gsurf.cachedZScale;
			cachedXSurface = gsurf.cachedXSurface;
			cachedYSurface = gsurf.cachedYSurface;
			cachedZSurface = gsurf.cachedZSurface;
			surfaceDebug = gsurf.surfaceDebug;
			coefficientXDragWhenXPositiveFlow = gsurf.coefficientXDragWhenXPositiveFlow;
			coefficientYDragWhenYPositiveFlow = gsurf.coefficientYDragWhenYPositiveFlow;
			coefficientZDragWhenZPositiveFlow = gsurf.coefficientZDragWhenZPositiveFlow;
			coefficientXDragWhenXNegativeFlow = gsurf.coefficientXDragWhenXNegativeFlow;
			coefficientYDragWhenYNegativeFlow = gsurf.coefficientYDragWhenYNegativeFlow;
			coefficientZDragWhenZNegativeFlow = gsurf.coefficientZDragWhenZNegativeFlow;
			coefficientXLiftWhenYPositiveFlow = gsurf.coefficientXLiftWhenYPositiveFlow;
			coefficientXLiftWhenYNegativeFlow = gsurf.coefficientXLiftWhenYNegativeFlow;
			coefficientXLiftWhenZPositiveFlow = gsurf.coefficientXLiftWhenZPositiveFlow;
			coefficientXLiftWhenZNegativeFlow = gsurf.coefficientXLiftWhenZNegativeFlow;
			coefficientYLiftWhenXPositiveFlow = gsurf.coefficientYLiftWhenXPositiveFlow;
			coefficientYLiftWhenXNegativeFlow = gsurf.coefficientYLiftWhenXNegativeFlow;
			coefficientYLiftWhenZPositiveFlow = gsurf.coefficientYLiftWhenZPositiveFlow;
			coefficientYLiftWhenZNegativeFlow = gsurf.coefficientYLiftWhenZNegativeFlow;
			coefficientZLiftWhenXPositiveFlow = gsurf.coefficientZLiftWhenXPositiveFlow;
			coefficientZLiftWhenXNegativeFlow = gsurf.coefficientZLiftWhenXNegativeFlow;
			coefficientZLiftWhenYPositiveFlow = gsurf.coefficientZLiftWhenYPositiveFlow;
			coefficientZLiftWhenYNegativeFlow = gsurf.coefficientZLiftWhenYNegativeFlow;
			tmp_propWashFactor = gsurf.propWashFactor;
			tmp_coefficientExponent = gsurf.coefficientExponent;
			lastPosition = gsurf.lastPosition;
			lift = gsurf.lift;
			drag = gsurf.drag;
			tmp_lineRenderer = gsurf.lineRenderer;
		}
		else if (gsurfdesc != null)
		{
			surfaceEnable = gsurfdesc.surfaceEnable;
			tmp_transform = gsurfdesc.gameObject.transform;
			ProcessLiftnDragOfElement_kname = gsurfdesc.id;
			surfaceEnableThin = gsurfdesc.surfaceEnableThin;
			surfaceEnableXPositive = gsurfdesc.surfaceEnableXPositive;
			surfaceEnableYPositive = gsurfdesc.surfaceEnableYPositive;
			surfaceEnableZPositive = gsurfdesc.surfaceEnableZPositive;
			surfaceEnablePositive = gsurfdesc.surfaceEnablePositive;
			surfaceEnableXNegative = gsurfdesc.surfaceEnableXNegative;
			surfaceEnableYNegative = gsurfdesc.surfaceEnableYNegative;
			surfaceEnableZNegative = gsurfdesc.surfaceEnableZNegative;
			surfaceEnableNegative = gsurfdesc.surfaceEnableNegative;
			behaviourXPositive = gsurfdesc.behaviourXPositive;
			behaviourYPositive = gsurfdesc.behaviourYPositive;
			behaviourZPositive = gsurfdesc.behaviourZPositive;
			behaviourXNegative = gsurfdesc.behaviourXNegative;
			behaviourYNegative = gsurfdesc.behaviourYNegative;
			behaviourZNegative = gsurfdesc.behaviourZNegative;
			cachedXScale = gsurfdesc.cachedXScale;
			cachedYScale = gsurfdesc.cachedYScale;
			cachedZScale = gsurfdesc.cachedZScale;
			cachedXSurface = gsurfdesc.cachedXSurface;
			cachedYSurface = gsurfdesc.cachedYSurface;
			cachedZSurface = gsurfdesc.cachedZSurface;
			surfaceDebug = gsurfdesc.surfaceDebug;
			coefficientXDragWhenXPositiveFlow = gsurfdesc.coefficientXDragWhenXPositiveFlow;
			coefficientYDragWhenYPositiveFlow = gsurfdesc.coefficientYDragWhenYPositiveFlow;
			coefficientZDragWhenZPositiveFlow = gsurfdesc.coefficientZDragWhenZPositiveFlow;
			coefficientXDragWhenXNegativeFlow = gsurfdesc.coefficientXDragWhenXNegativeFlow;
			coefficientYDragWhenYNegativeFlow = gsurfdesc.coefficientYDragWhenYNegativeFlow;
			coefficientZDragWhenZNegativeFlow = gsurfdesc.coefficientZDragWhenZNegativeFlow;
			coefficientXLiftWhenYPositiveFlow = gsurfdesc.coefficientXLiftWhenYPositiveFlow;
			coefficientXLiftWhenYNegativeFlow = gsurfdesc.coefficientXLiftWhenYNegativeFlow;
			coefficientXLiftWhenZPositiveFlow = gsurfdesc.coefficientXLiftWhenZPositiveFlow;
			coefficientXLiftWhenZNegativeFlow = gsurfdesc.coefficientXLiftWhenZNegativeFlow;
			coefficientYLiftWhenXPositiveFlow = gsurfdesc.coefficientYLiftWhenXPositiveFlow;
			coefficientYLiftWhenXNegativeFlow = gsurfdesc.coefficientYLiftWhenXNegativeFlow;
			coefficientYLiftWhenZPositiveFlow = gsurfdesc.coefficientYLiftWhenZPositiveFlow;
			coefficientYLiftWhenZNegativeFlow = gsurfdesc.coefficientYLiftWhenZNegativeFlow;
			coefficientZLiftWhenXPositiveFlow = gsurfdesc.coefficientZLiftWhenXPositiveFlow;
			coefficientZLiftWhenXNegativeFlow = gsurfdesc.coefficientZLiftWhenXNegativeFlow;
			coefficientZLiftWhenYPositiveFlow = gsurfdesc.coefficientZLiftWhenYPositiveFlow;
			coefficientZLiftWhenYNegativeFlow = gsurfdesc.coefficientZLiftWhenYNegativeFlow;
			tmp_propWashFactor = gsurfdesc.propWashFactor;
			tmp_coefficientExponent = gsurfdesc.coefficientExponent;
			lastPosition = gsurfdesc.lastPosition;
			lift = gsurfdesc.lift;
			drag = gsurfdesc.drag;
			tmp_lineRenderer = gsurfdesc.lineRenderer;
		}
		else
		{
			return;
		}

		if (!surfaceEnable)
		{
			lift = Vector3.zero;
			drag = Vector3.zero;
		}
		else
		{
			total_surfaces++;
			Vector3 position = tmp_transform.position;

			// Airflow: the surface's velocity through the air, measured as in ProcessDrives.
			lastPosition = lastPosition * (1.0f - (kineticsSurfaceDeltaFilter * globalSimulationScale)) + position * kineticsSurfaceDeltaFilter * globalSimulationScale;
			if (kineticsSurfaceMethod == TSurfaceMethod.rigidbodyGetPointVelocity || kineticsSurfaceMethod == TSurfaceMethod.rigidbodyGetPointVelocityWithPropwash)
			{
				tmp_v = rigidbody.GetPointVelocity(position) + neg_windspeed;
			}
			else
			{
				tmp_v = (position - lastPosition) / Time.fixedDeltaTime + neg_windspeed;
			}
			if ((kineticsSurfaceMethod == TSurfaceMethod.rigidbodyGetPointVelocityWithPropwash || kineticsSurfaceMethod == TSurfaceMethod.deltaFilteredWithPropwash) && kineticsPropwash_internal > 0.0f)
			{
				tmp_v += kineticsPropwash_internal * gameObject.transform.forward * tmp_propWashFactor;
			}
			// Ground effect, with the same models as the drives: the soft ones (default method
			// only) raise this surface's lift by ProcessLiftnDragOfElement_klift.
			ProcessLiftnDragOfElement_klift = 1.0f;
			if (distanceToGround < kineticsGroundEffectProbeMaxDistance)
			{
				float groundHeight = position.y - yPositionOfGround;
				switch (kineticsGroundEffect)
				{
					case TGroundEffectType.airplane:
						tmp_v.y -= Mathf.Sqrt(tmp_v.x * tmp_v.x + tmp_v.z * tmp_v.z) * kineticsGroundEffectMaxValue / Mathf.Pow(1.0f / kineticsGroundEffectCoeficient, groundHeight / kineticsGroundEffectCoeficientDistance);
						break;
					case TGroundEffectType.helicopter:
						tmp_v.y -= kineticsGroundEffectForce * kineticsGroundEffectMaxValue / Mathf.Pow(1.0f / kineticsGroundEffectCoeficient, groundHeight / kineticsGroundEffectCoeficientDistance);
						break;
					case TGroundEffectType.airplanesoft:
						if (kineticsSurfaceMethod != TSurfaceMethod.deltaFilteredWithPropwash) break;
						ProcessLiftnDragOfElement_klift = Mathf.Max(1.0f, kineticsGroundEffectCoeficient * kineticsGroundEffectCoeficientDistance / groundHeight);
						floor_effect_add += ProcessLiftnDragOfElement_klift;
						floor_effect_ctr++;
						break;
					case TGroundEffectType.airplanesoft2:
					case TGroundEffectType.helicoptersoft:
						if (kineticsSurfaceMethod != TSurfaceMethod.deltaFilteredWithPropwash) break;
						ProcessLiftnDragOfElement_klift = Mathf.Clamp(kineticsGroundEffectMaxValue * Mathf.Pow(kineticsGroundEffectMaxValue / kineticsGroundEffectCoeficient, -groundHeight / kineticsGroundEffectCoeficientDistance), 1.0f, kineticsGroundEffectMaxValue);
						floor_effect_add += ProcessLiftnDragOfElement_klift;
						floor_effect_ctr++;
						break;
				}
			}
			total_effect_add += ProcessLiftnDragOfElement_klift;
			total_effect_ctr++;
			if (GAircraftDropPointVelocity)
			{
				tmp_v = Vector3.zero;
			}
			else
			{
				tmp_v /= globalSimulationScale;
			}

			// The air runs against the surface's motion; in the surface's axes.
			float fx = -Vector3.Dot(tmp_v, tmp_transform.right);
			float fy = -Vector3.Dot(tmp_v, tmp_transform.up);
			float fz = -Vector3.Dot(tmp_v, tmp_transform.forward);

			// The flow's angle off each axis, in degrees, and the stall factor of lift made by the
			// flow along that axis.
			ProcessLiftnDragOfElement_turbulencex = Mathf.Atan2(Mathf.Sqrt(fy * fy + fz * fz), Mathf.Abs(fx)) * Mathf.Rad2Deg;
			ProcessLiftnDragOfElement_turbulencey = Mathf.Atan2(Mathf.Sqrt(fx * fx + fz * fz), Mathf.Abs(fy)) * Mathf.Rad2Deg;
			ProcessLiftnDragOfElement_turbulencez = Mathf.Atan2(Mathf.Sqrt(fx * fx + fy * fy), Mathf.Abs(fz)) * Mathf.Rad2Deg;
			ProcessLiftnDragOfElement_kturbulencex = stallFactor(ProcessLiftnDragOfElement_turbulencex);
			ProcessLiftnDragOfElement_kturbulencey = stallFactor(ProcessLiftnDragOfElement_turbulencey);
			ProcessLiftnDragOfElement_kturbulencez = stallFactor(ProcessLiftnDragOfElement_turbulencez);

			// The faces that act.
			bool xp = !surfaceEnableThin && (surfaceEnablePositive || surfaceEnableXPositive);
			bool xn = !surfaceEnableThin && (surfaceEnableNegative || surfaceEnableXNegative);
			bool yp = surfaceEnablePositive || (!surfaceEnableThin && surfaceEnableYPositive);
			bool yn = surfaceEnableNegative || (!surfaceEnableThin && surfaceEnableYNegative);
			bool zp = !surfaceEnableThin && (surfaceEnablePositive || surfaceEnableZPositive);
			bool zn = !surfaceEnableThin && (surfaceEnableNegative || surfaceEnableZNegative);

			float dx = faceDrag(fx, fx > 0 ? xp : xn, fx > 0 ? behaviourXPositive : behaviourXNegative, fx > 0 ? coefficientXDragWhenXPositiveFlow : coefficientXDragWhenXNegativeFlow, cachedXSurface);
			float dy = faceDrag(fy, fy > 0 ? yp : yn, fy > 0 ? behaviourYPositive : behaviourYNegative, fy > 0 ? coefficientYDragWhenYPositiveFlow : coefficientYDragWhenYNegativeFlow, cachedYSurface);
			float dz = faceDrag(fz, fz > 0 ? zp : zn, fz > 0 ? behaviourZPositive : behaviourZNegative, fz > 0 ? coefficientZDragWhenZPositiveFlow : coefficientZDragWhenZNegativeFlow, cachedZSurface);

			// Lift before stall, named lift axis then flow axis.
			float lxy = faceLift(fy, coefficientXLiftWhenYPositiveFlow, coefficientXLiftWhenYNegativeFlow, xp, xn, behaviourXPositive, behaviourXNegative, cachedXSurface);
			float lxz = faceLift(fz, coefficientXLiftWhenZPositiveFlow, coefficientXLiftWhenZNegativeFlow, xp, xn, behaviourXPositive, behaviourXNegative, cachedXSurface);
			float lyx = faceLift(fx, coefficientYLiftWhenXPositiveFlow, coefficientYLiftWhenXNegativeFlow, yp, yn, behaviourYPositive, behaviourYNegative, cachedYSurface);
			float lyz = faceLift(fz, coefficientYLiftWhenZPositiveFlow, coefficientYLiftWhenZNegativeFlow, yp, yn, behaviourYPositive, behaviourYNegative, cachedYSurface);
			float lzx = faceLift(fx, coefficientZLiftWhenXPositiveFlow, coefficientZLiftWhenXNegativeFlow, zp, zn, behaviourZPositive, behaviourZNegative, cachedZSurface);
			float lzy = faceLift(fy, coefficientZLiftWhenYPositiveFlow, coefficientZLiftWhenYNegativeFlow, zp, zn, behaviourZPositive, behaviourZNegative, cachedZSurface);

			// The flow axis that makes the most lift decides whether the surface is laminar or
			// stalled.
			float rawx = Mathf.Abs(lyx) + Mathf.Abs(lzx);
			float rawy = Mathf.Abs(lxy) + Mathf.Abs(lzy);
			float rawz = Mathf.Abs(lxz) + Mathf.Abs(lyz);
			float angle = rawz >= rawx && rawz >= rawy ? ProcessLiftnDragOfElement_turbulencez : (rawy >= rawx ? ProcessLiftnDragOfElement_turbulencey : ProcessLiftnDragOfElement_turbulencex);
			bool laminar = angle <= globalDefaultLaminarLimitAngle;
			bool stalled = angle > globalDefaultStallLimitAngle;
			if (globalAnalysisLaminarEnabled && rawx + rawy + rawz > 0.0f)
			{
				analysis_surfaces++;
				if (laminar) laminar_surfaces++;
				if (stalled) stalled_surfaces++;
			}

			tmp_v1 = tmp_transform.right * dx + tmp_transform.up * dy + tmp_transform.forward * dz;
			tmp_v = (tmp_transform.right * (lxy * ProcessLiftnDragOfElement_kturbulencey + lxz * ProcessLiftnDragOfElement_kturbulencez) + tmp_transform.up * (lyx * ProcessLiftnDragOfElement_kturbulencex + lyz * ProcessLiftnDragOfElement_kturbulencez) + tmp_transform.forward * (lzx * ProcessLiftnDragOfElement_kturbulencex + lzy * ProcessLiftnDragOfElement_kturbulencey)) * ProcessLiftnDragOfElement_klift;

			// Lift is the force across the airflow: its part along the flow is taken out, so lift
			// never pushes the surface along its path.
			if (fx * fx + fy * fy + fz * fz > 0.0f)
			{
				Vector3 flow = (tmp_transform.right * fx + tmp_transform.up * fy + tmp_transform.forward * fz).normalized;
				tmp_v -= Vector3.Dot(tmp_v, flow) * flow;
			}

			// Filters ease the forces from the last step, and limits cap them per unit of mass.
			if (kineticsFiltersEnabled)
			{
				tmp_v1 = drag * (1.0f - kineticsDragFilter) + tmp_v1 * kineticsDragFilter;
				tmp_v = lift * (1.0f - kineticsLiftFilter) + tmp_v * kineticsLiftFilter;
				if (tmp_v1.magnitude > kineticsDragForceByMassUnitLimit * rigidbody.mass) tmp_v1 = tmp_v1.normalized * kineticsDragForceByMassUnitLimit * rigidbody.mass;
				if (tmp_v.magnitude > kineticsLiftForceByMassUnitLimit * rigidbody.mass) tmp_v = tmp_v.normalized * kineticsLiftForceByMassUnitLimit * rigidbody.mass;
			}
			drag = tmp_v1;
			lift = tmp_v;

			if ((drag + lift).magnitude > max_magnitude_now) max_magnitude_now = (drag + lift).magnitude;

			// The force vector from the surface, as long as body_radius at the recent peak force;
			// green when laminar, blue past the laminar angle, pale yellow when stalled.
			if (globalRenderForceVectors && tmp_lineRenderer != null)
			{
				tmp_lineRenderer.SetVertexCount(2);
				tmp_lineRenderer.SetColors(stalled ? kColorStall : (laminar ? kColorGreen : kColorBlue), kColorRed);
				tmp_lineRenderer.SetWidth(0.2f * globalSimulationScale, 0.0f);
				tmp_lineRenderer.SetPosition(0, position);
				tmp_lineRenderer.SetPosition(1, position + (drag + lift) / max_magnitude * body_radius);
			}
			if (surfaceDebug && globalDebugMore)
			{
				log("GAircraft: " + ProcessLiftnDragOfElement_kname + " flow " + new Vector3(fx, fy, fz) + " lift " + lift + " drag " + drag);
			}
			lastPosition = position;
		}

		if (gsurf != null)
		{
			gsurf.lift = lift;
			gsurf.drag = drag;
			gsurf.lastPosition = lastPosition;
		}
		else
		{
			gsurfdesc.lift = lift;
			gsurfdesc.drag = drag;
			gsurfdesc.lastPosition = lastPosition;
		}
	}

	/// <summary>
	/// The drag along one axis from the flow along it, 0 when its face is off or its behaviour
	/// takes no drag.
	/// </summary>
	private float faceDrag(float flow, bool face, GSurface.TSurfaceBehaviourType behaviour, float coefficient, float area)
	{
		behaviour = behaviourOf(behaviour);
		if (!face || (behaviour != GSurface.TSurfaceBehaviourType.lift_and_drag && behaviour != GSurface.TSurfaceBehaviourType.drag_only)) return 0.0f;
		return Mathf.Sign(flow) * coefficient * kdrag * area * Mathf.Pow(Mathf.Abs(flow), tmp_coefficientExponent);
	}

	/// <summary>
	/// The lift along one axis from the flow along another, before stall: the coefficient is picked
	/// by the flow's sign, and the face of the lift axis it pushes toward must act and take lift.
	/// </summary>
	private float faceLift(float flow, float coefficientWhenPositiveFlow, float coefficientWhenNegativeFlow, bool facePositive, bool faceNegative, GSurface.TSurfaceBehaviourType behaviourPositive, GSurface.TSurfaceBehaviourType behaviourNegative, float area)
	{
		float coefficient = flow > 0 ? coefficientWhenPositiveFlow : coefficientWhenNegativeFlow;
		if (coefficient == 0.0f || flow == 0.0f) return 0.0f;
		GSurface.TSurfaceBehaviourType behaviour = behaviourOf(coefficient > 0 ? behaviourPositive : behaviourNegative);
		if (!(coefficient > 0 ? facePositive : faceNegative) || (behaviour != GSurface.TSurfaceBehaviourType.lift_and_drag && behaviour != GSurface.TSurfaceBehaviourType.lift_only)) return 0.0f;
		return coefficient * klift * area * Mathf.Pow(Mathf.Abs(flow), tmp_coefficientExponent);
	}

	/// <summary>
	/// parent_behaviour takes the aircraft's default, and lift_and_drag when that is parent too.
	/// </summary>
	private GSurface.TSurfaceBehaviourType behaviourOf(GSurface.TSurfaceBehaviourType behaviour)
	{
		if (behaviour == GSurface.TSurfaceBehaviourType.parent_behaviour) behaviour = globalDefaultBehaviour;
		if (behaviour == GSurface.TSurfaceBehaviourType.parent_behaviour) behaviour = GSurface.TSurfaceBehaviourType.lift_and_drag;
		return behaviour;
	}

	/// <summary>
	/// The share of lift left at a flow angle (degrees off the flow's axis): all of it up to the
	/// laminar limit; past it, globalAnalysisLaminarStallMultiplier * (laminar limit / angle) ^
	/// globalAnalysisLaminarStallExponent (at most 1); past the stall limit that share fades to 0
	/// at the turbulent limit. With the analysis off, always all of it.
	/// </summary>
	private float stallFactor(float angle)
	{
		if (!globalAnalysisLaminarEnabled || angle <= globalDefaultLaminarLimitAngle) return 1.0f;
		float k = Mathf.Min(1.0f, globalAnalysisLaminarStallMultiplier * Mathf.Pow(globalDefaultLaminarLimitAngle / angle, globalAnalysisLaminarStallExponent));
		if (angle <= globalDefaultStallLimitAngle) return k;
		if (angle >= globalDefaultTurbulentLimitAngle) return 0.0f;
		return k * (globalDefaultTurbulentLimitAngle - angle) / (globalDefaultTurbulentLimitAngle - globalDefaultStallLimitAngle);
	}
	#endregion
}
