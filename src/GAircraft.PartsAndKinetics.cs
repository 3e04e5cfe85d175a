using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
	#region parts
	/// <summary>
	/// Walks every child of obj, depth first, and registers its parts: the GSurface, GPivot, GDrive
	/// and GTrail components, and the labelled children (see parseLabel). Each surface widens the
	/// body bounds Start starts. The first call (level 0) clears the lists.
	/// </summary>
	private void FindNodes(GameObject obj, int level)
	{
		if (level == 0)
		{
			surfaces = new GSurface[surfaces_maxcount];
			labeled_surfaces = new LabeledSurfaceDesc[labeled_surfaces_maxcount];
			surfacepivots = new GPivot[surfacepivots_maxcount];
			labeled_surfacepivots = new LabeledSurfacePivotDesc[labeled_surfacepivots_maxcount];
			labeled_surfacemisc = new LabeledSurfaceMiscDesc[labeled_surfacemisc_maxcount];
			surfacedrives = new GDrive[surfacedrives_maxcount];
			labeled_surfacedrives = new LabeledSurfaceDriveDesc[labeled_surfacedrives_maxcount];
			surfacetrails = new GTrail[surfacetrails_maxcount];
			labeled_surfacetrails = new LabeledSurfaceTrailDesc[labeled_surfacetrails_maxcount];
			surfaces_count = labeled_surfaces_count = surfacepivots_count = labeled_surfacepivots_count = labeled_surfacemisc_count = 0;
			surfacedrives_count = labeled_surfacedrives_count = surfacetrails_count = labeled_surfacetrails_count = 0;
		}
		for (int c = 0; c < obj.transform.childCount; c++)
		{
			GameObject node = obj.transform.GetChild(c).gameObject;
			string indent = new string(' ', level * 2);

			GSurface gsurface = node.GetComponent<GSurface>();
			if (gsurface != null && surfaces_count < surfaces_maxcount)
			{
				gsurface.lastPosition = node.transform.position;
				surfaces[surfaces_count++] = gsurface;
				addBodyBounds(node);
				log(indent + "GAircraft: surface " + node.name);
			}
			GPivot gpivot = node.GetComponent<GPivot>();
			if (gpivot != null && surfacepivots_count < surfacepivots_maxcount)
			{
				gpivot.localEulerAngles = node.transform.localEulerAngles;
				surfacepivots[surfacepivots_count++] = gpivot;
				log(indent + "GAircraft: pivot " + node.name);
			}
			GDrive gdrive = node.GetComponent<GDrive>();
			if (gdrive != null && surfacedrives_count < surfacedrives_maxcount)
			{
				gdrive.lastPosition = node.transform.position;
				gdrive.rotorGyroscopicLastUp = node.transform.up;
				surfacedrives[surfacedrives_count++] = gdrive;
				log(indent + "GAircraft: drive " + node.name);
			}
			GTrail gtrail = node.GetComponent<GTrail>();
			if (gtrail != null && surfacetrails_count < surfacetrails_maxcount)
			{
				gtrail.linePoints = new Vector3[surfacetrails_points];
				gtrail.linePointsEnabled = new bool[surfacetrails_points];
				surfacetrails[surfacetrails_count++] = gtrail;
				log(indent + "GAircraft: trail " + node.name);
			}

			parseLabel(node, indent);

			FindNodes(node, level + 1);
		}
	}

	/// <summary>
	/// Reads a labelled child. Its name is "kind:id" followed by optional "field=value" words, all
	/// separated by spaces; kind is surface, pivot, drive, trail or misc, and each field=value sets
	/// that public field of the kind's Labeled*Desc (numbers with a dot, true/false, enum names,
	/// vectors as x,y,z). The id fills id (surface, pivot), shaftOutputPivotId (drive) or pivotId
	/// (misc) before the fields are set. Other names are plain children.
	/// </summary>
	private void parseLabel(GameObject node, string indent)
	{
		string[] words = node.name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int colon = words.Length > 0 ? words[0].IndexOf(':') : -1;
		if (colon < 0) return;
		string kind = words[0].Substring(0, colon);
		string id = words[0].Substring(colon + 1);
		object desc = null;
		switch (kind)
		{
			case "surface":
				if (labeled_surfaces_count >= labeled_surfaces_maxcount) return;
				LabeledSurfaceDesc s = new LabeledSurfaceDesc();
				s.gameObject = node;
				s.id = id;
				s.lastPosition = node.transform.position;
				labeled_surfaces[labeled_surfaces_count++] = s;
				addBodyBounds(node);
				desc = s;
				break;
			case "pivot":
				if (labeled_surfacepivots_count >= labeled_surfacepivots_maxcount) return;
				LabeledSurfacePivotDesc p = new LabeledSurfacePivotDesc();
				p.gameObject = node;
				p.id = id;
				p.localEulerAngles = node.transform.localEulerAngles;
				labeled_surfacepivots[labeled_surfacepivots_count++] = p;
				desc = p;
				break;
			case "drive":
				if (labeled_surfacedrives_count >= labeled_surfacedrives_maxcount) return;
				LabeledSurfaceDriveDesc d = new LabeledSurfaceDriveDesc();
				d.gameObject = node;
				d.shaftOutputPivotId = id;
				d.lastPosition = node.transform.position;
				d.rotorGyroscopicLastUp = node.transform.up;
				labeled_surfacedrives[labeled_surfacedrives_count++] = d;
				desc = d;
				break;
			case "trail":
				if (labeled_surfacetrails_count >= labeled_surfacetrails_maxcount) return;
				LabeledSurfaceTrailDesc t = new LabeledSurfaceTrailDesc();
				t.gameObject = node;
				t.linePoints = new Vector3[surfacetrails_points];
				t.linePointsEnabled = new bool[surfacetrails_points];
				labeled_surfacetrails[labeled_surfacetrails_count++] = t;
				desc = t;
				break;
			case "misc":
				if (labeled_surfacemisc_count >= labeled_surfacemisc_maxcount) return;
				LabeledSurfaceMiscDesc m = new LabeledSurfaceMiscDesc();
				m.gameObject = node;
				m.pivotId = id;
				labeled_surfacemisc[labeled_surfacemisc_count++] = m;
				desc = m;
				break;
			default:
				return;
		}
		log(indent + "GAircraft: labelled " + kind + " " + id);
		for (int w = 1; w < words.Length; w++)
		{
			int eq = words[w].IndexOf('=');
			FieldInfo field = eq > 0 ? desc.GetType().GetField(words[w].Substring(0, eq)) : null;
			try
			{
				if (field == null) throw new FormatException("no such field");
				string value = words[w].Substring(eq + 1);
				Type type = field.FieldType;
				if (type == typeof(float)) field.SetValue(desc, float.Parse(value, CultureInfo.InvariantCulture));
				else if (type == typeof(int)) field.SetValue(desc, int.Parse(value, CultureInfo.InvariantCulture));
				else if (type == typeof(bool)) field.SetValue(desc, value == "1" || (value != "0" && bool.Parse(value)));
				else if (type == typeof(string)) field.SetValue(desc, value);
				else if (type.IsEnum) field.SetValue(desc, Enum.Parse(type, value, true));
				else if (type == typeof(Vector3))
				{
					string[] xyz = value.Split(',');
					field.SetValue(desc, new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture)));
				}
				else throw new FormatException("unsupported field type");
			}
			catch (Exception e)
			{
				Debug.LogWarning("GAircraft: " + node.name + ": cannot set '" + words[w] + "' (" + e.Message + ")");
			}
		}
	}

	/// <summary>
	/// Widens the body bounds, in the aircraft's local space, by the part's centre and the centres
	/// of its six faces.
	/// </summary>
	private void addBodyBounds(GameObject node)
	{
		Vector3[] points = { Vector3.zero, calcXScale_xp, calcXScale_xn, calcXScale_yp, calcXScale_yn, calcXScale_zp, calcXScale_zn };
		for (int i = 0; i < points.Length; i++)
		{
			tmp_v = gameObject.transform.InverseTransformPoint(node.transform.TransformPoint(points[i]));
			body_min_x = Mathf.Min(body_min_x, tmp_v.x);
			body_max_x = Mathf.Max(body_max_x, tmp_v.x);
			body_min_y = Mathf.Min(body_min_y, tmp_v.y);
			body_max_y = Mathf.Max(body_max_y, tmp_v.y);
			body_min_z = Mathf.Min(body_min_z, tmp_v.z);
			body_max_z = Mathf.Max(body_max_z, tmp_v.z);
		}
	}

	/// <summary>
	/// Second walk over the same children: caches each surface's scales and face areas (each area
	/// times the mean shape factor of its two faces), and gives surfaces (when
	/// globalRenderPhysicSurfaces or their surfaceDebug is on), drives (when
	/// globalRenderForceVectors is on) and trails their line renderers.
	/// </summary>
	private void FindNodes2ndPass(GameObject obj, int level)
	{
		for (int c = 0; c < obj.transform.childCount; c++)
		{
			GameObject node = obj.transform.GetChild(c).gameObject;

			GSurface s = node.GetComponent<GSurface>();
			if (s != null)
			{
				s.cachedXScale = calcXScale(node);
				s.cachedYScale = calcYScale(node);
				s.cachedZScale = calcZScale(node);
				s.cachedXSurface = s.cachedYScale * s.cachedZScale * (shapeFactor(s.shapeXPositive, s.shapeXPositiveParameter) + shapeFactor(s.shapeXNegative, s.shapeXNegativeParameter)) / 2.0f;
				s.cachedYSurface = s.cachedXScale * s.cachedZScale * (shapeFactor(s.shapeYPositive, s.shapeYPositiveParameter) + shapeFactor(s.shapeYNegative, s.shapeYNegativeParameter)) / 2.0f;
				s.cachedZSurface = s.cachedXScale * s.cachedYScale * (shapeFactor(s.shapeZPositive, s.shapeZPositiveParameter) + shapeFactor(s.shapeZNegative, s.shapeZNegativeParameter)) / 2.0f;
				if (globalRenderPhysicSurfaces || s.surfaceDebug) s.lineRenderer = lineRendererOf(node);
				if (globalDebugMore) log("GAircraft: surface " + node.name + " areas " + s.cachedXSurface + ", " + s.cachedYSurface + ", " + s.cachedZSurface);
			}
			for (int i = 0; i < labeled_surfaces_count; i++)
			{
				LabeledSurfaceDesc d = labeled_surfaces[i];
				if (d.gameObject != node) continue;
				d.cachedXScale = calcXScale(node);
				d.cachedYScale = calcYScale(node);
				d.cachedZScale = calcZScale(node);
				d.cachedXSurface = d.cachedYScale * d.cachedZScale * (shapeFactor(d.shapeXPositive, d.shapeXPositiveParameter) + shapeFactor(d.shapeXNegative, d.shapeXNegativeParameter)) / 2.0f;
				d.cachedYSurface = d.cachedXScale * d.cachedZScale * (shapeFactor(d.shapeYPositive, d.shapeYPositiveParameter) + shapeFactor(d.shapeYNegative, d.shapeYNegativeParameter)) / 2.0f;
				d.cachedZSurface = d.cachedXScale * d.cachedYScale * (shapeFactor(d.shapeZPositive, d.shapeZPositiveParameter) + shapeFactor(d.shapeZNegative, d.shapeZNegativeParameter)) / 2.0f;
				if (globalRenderPhysicSurfaces || d.surfaceDebug) d.lineRenderer = lineRendererOf(node);
				if (globalDebugMore) log("GAircraft: surface " + d.id + " areas " + d.cachedXSurface + ", " + d.cachedYSurface + ", " + d.cachedZSurface);
			}
			GDrive gdrive = node.GetComponent<GDrive>();
			if (gdrive != null && globalRenderForceVectors) gdrive.lineRenderer = lineRendererOf(node);
			for (int i = 0; i < labeled_surfacedrives_count; i++)
			{
				if (labeled_surfacedrives[i].gameObject == node && globalRenderForceVectors) labeled_surfacedrives[i].lineRenderer = lineRendererOf(node);
			}
			GTrail gtrail = node.GetComponent<GTrail>();
			if (gtrail != null) gtrail.lineRenderer = lineRendererOf(node);
			for (int i = 0; i < labeled_surfacetrails_count; i++)
			{
				if (labeled_surfacetrails[i].gameObject == node) labeled_surfacetrails[i].lineRenderer = lineRendererOf(node);
			}

			FindNodes2ndPass(node, level + 1);
		}
	}

	/// <summary>
	/// The part's line renderer, added when it has none, empty and with the aircraft's line
	/// material.
	/// </summary>
	private LineRenderer lineRendererOf(GameObject node)
	{
		LineRenderer lineRenderer = node.GetComponent<LineRenderer>();
		if (lineRenderer == null) lineRenderer = node.AddComponent<LineRenderer>();
		lineRenderer.material = tmp_lineRenderer_material;
		lineRenderer.SetVertexCount(0);
		return lineRenderer;
	}

	/// <summary>
	/// The area factor of a face outline: plane 1, triangle 0.5, ellipse pi/4, custom the number in
	/// its parameter (1 when empty or unreadable); parent_shape takes the global default shape.
	/// </summary>
	private float shapeFactor(GSurface.TSurfaceShapeType shape, string parameter)
	{
		if (shape == GSurface.TSurfaceShapeType.parent_shape)
		{
			shape = globalShapeDefaultSurface;
			parameter = globalShapeDefaultSurfaceParameter;
		}
		switch (shape)
		{
			case GSurface.TSurfaceShapeType.triangle:
				return 0.5f;
			case GSurface.TSurfaceShapeType.ellipse:
				return 0.785398163f;
			case GSurface.TSurfaceShapeType.custom:
				float factor;
				return float.TryParse(parameter, NumberStyles.Float, CultureInfo.InvariantCulture, out factor) ? factor : 1.0f;
			default:
				return 1.0f;
		}
	}

	/// <summary>
	/// Same measure as calcXScale along the local Z axis.
	/// </summary>
	private float calcZScale(GameObject obj)
	{
		return (obj.transform.TransformPoint(calcXScale_zp) - obj.transform.TransformPoint(calcXScale_zn)).magnitude / globalSimulationScale / globalSimulationScale;
	}

	/// <summary>
	/// Puts the labelled camera positions (misc parts with cameraPosition) first in
	/// labeled_surfacemisc, ordered by name, so camera n is the same part on every run; the other
	/// misc parts follow in the order found.
	/// </summary>
	private void SortCameras()
	{
		for (int i = 1; i < labeled_surfacemisc_count; i++)
		{
			LabeledSurfaceMiscDesc m = labeled_surfacemisc[i];
			int j = i - 1;
			while (j >= 0 && cameraBefore(m, labeled_surfacemisc[j]))
			{
				labeled_surfacemisc[j + 1] = labeled_surfacemisc[j];
				j--;
			}
			labeled_surfacemisc[j + 1] = m;
		}
	}

	private bool cameraBefore(LabeledSurfaceMiscDesc a, LabeledSurfaceMiscDesc b)
	{
		if (a.cameraPosition != b.cameraPosition) return a.cameraPosition;
		return a.cameraPosition && string.CompareOrdinal(a.gameObject.name, b.gameObject.name) < 0;
	}
	#endregion

	#region kinetics
	/// <summary>
	/// Keeps the rigidbody's own inertia tensor as the original (and as the setting when none is
	/// given), applies the setting, and starts the nitro count and the gauges from the current state.
	/// </summary>
	private void StartKinetics()
	{
		kineticsInertiaTensor_original = rigidbody.inertiaTensor;
		if (kineticsInertiaTensor == Vector3.zero) kineticsInertiaTensor = kineticsInertiaTensor_original;
		applyInertiaTensor();
		inputThrottleNitroCount = inputThrottleNitroInitialCount;
		gaugesVario_lastValue = gameObject.transform.position.y + height;
		gaugesGs_lastValue = rigidbody.velocity;
	}

	/// <summary>
	/// Sets the rigidbody's inertia tensor from kineticsInertiaTensor: the mass spread along each
	/// axis is scaled by kineticsMassRedistribution, then each moment by kineticsInertiaTensorScale.
	/// </summary>
	private void applyInertiaTensor()
	{
		// Second moments of the mass along x, y and z, from the principal moments.
		tmp_x = Mathf.Max(0.0f, (kineticsInertiaTensor.y + kineticsInertiaTensor.z - kineticsInertiaTensor.x) / 2.0f) * kineticsMassRedistribution.x;
		tmp_y = Mathf.Max(0.0f, (kineticsInertiaTensor.x + kineticsInertiaTensor.z - kineticsInertiaTensor.y) / 2.0f) * kineticsMassRedistribution.y;
		tmp_z = Mathf.Max(0.0f, (kineticsInertiaTensor.x + kineticsInertiaTensor.y - kineticsInertiaTensor.z) / 2.0f) * kineticsMassRedistribution.z;
		kineticsInertiaTensor_tmp = Vector3.Scale(new Vector3(tmp_y + tmp_z, tmp_x + tmp_z, tmp_x + tmp_y), kineticsInertiaTensorScale);
		rigidbody.inertiaTensor = kineticsInertiaTensor_tmp;
		kineticsInertiaTensor_lastValue = kineticsInertiaTensor;
	}

	/// <summary>
	/// First step of each physics step: re-applies the inertia tensor when its setting changed,
	/// updates the filtered speed, height (the offset that turns the scene y into real altitude),
	/// the prop wash the surfaces feel, and the gauges.
	/// </summary>
	private void ProcessKinetics()
	{
		if (kineticsInertiaTensor != kineticsInertiaTensor_lastValue) applyInertiaTensor();

		max_magnitude_now = 0.0f;

		// A placeAt jump is no motion: the speed and the gauges restart from the new place.
		if (GAircraftDropPointVelocity)
		{
			speed_lastPosition = gameObject.transform.position;
			gaugesVario_lastValue = gameObject.transform.position.y + height;
			gaugesGs_lastValue = rigidbodyVelocity;
		}
		tmp_v = (gameObject.transform.position - speed_lastPosition) / Time.fixedDeltaTime / globalSimulationScale;
		speed = speed * (1.0f - speed_filter) + tmp_v.magnitude * speed_filter;
		speed_lastPosition = gameObject.transform.position;
		height = gameObject.transform.position.y / globalSimulationScale - gameObject.transform.position.y;

		// Prop wash: the drives' wash speeds of the last step, times the multiplier; a wash below
		// kineticsPropwashLimit counts as none.
		kineticsPropwash_internal = 0.0f;
		for (int i = 0; i < surfacedrives_count; i++) kineticsPropwash_internal += surfacedrives[i].bladeWashSpeed;
		for (int i = 0; i < labeled_surfacedrives_count; i++) kineticsPropwash_internal += labeled_surfacedrives[i].bladeWashSpeed;
		kineticsPropwash_internal *= kineticsPropwashMultiplier;
		if (kineticsPropwash_internal < kineticsPropwashLimit) kineticsPropwash_internal = 0.0f;

		// Gauges.
		float altitude = gameObject.transform.position.y + height;
		if (gaugesAltimeterGenerate) gaugesAltimeter_output = altitude;
		if (gaugesVarioGenerate) gaugesVario_output = (altitude - gaugesVario_lastValue) / Time.fixedDeltaTime;
		gaugesVario_lastValue = altitude;
		if (gaugesAirspeedGenerate) gaugesAirspeed_output = speed;
		if (gaugesHeadingGenerate) gaugesHeading_output = gameObject.transform.eulerAngles.y;
		// The engine gauges follow the first drive found.
		if (surfacedrives_count > 0)
		{
			gaugesShaft_output = surfacedrives[0].drive_shaft;
			gaugesRpm_lastValue = gaugesRpm_lastValue * (1.0f - speed_filter) + surfacedrives[0].drive_rpm * speed_filter;
		}
		else if (labeled_surfacedrives_count > 0)
		{
			gaugesShaft_output = labeled_surfacedrives[0].drive_shaft;
			gaugesRpm_lastValue = gaugesRpm_lastValue * (1.0f - speed_filter) + labeled_surfacedrives[0].drive_rpm * speed_filter;
		}
		if (gaugesRpmGenerate) gaugesRpm_output = gaugesRpm_lastValue;
		// G load: the felt acceleration (change of velocity less gravity) along the body's up
		// axis, and sideways along its right axis, in g.
		tmp_v1 = (rigidbodyVelocity - gaugesGs_lastValue) / Time.fixedDeltaTime - Physics.gravity;
		if (gaugesGsGenerate)
		{
			gaugesGs_output = Vector3.Dot(tmp_v1, gameObject.transform.up) / Physics.gravity.magnitude;
			gaugesHGs_output = Vector3.Dot(tmp_v1, gameObject.transform.right) / Physics.gravity.magnitude;
		}
		gaugesGs_lastValue = rigidbodyVelocity;
	}
	#endregion
}
