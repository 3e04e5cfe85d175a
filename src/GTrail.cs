using System;
using UnityEngine;

/// <summary>
/// A trail (smoke) emitter on the aircraft. GAircraft lays a point at this part's position every
/// third physics step while the trail is on, drifts the points with the wind and prop wash, and
/// draws the newest run of points with the part's LineRenderer.
/// </summary>
public class GTrail : MonoBehaviour
{
	/// <summary>
	/// standard follows the trails toggle (Z key); throttle emits while the throttle is open.
	/// </summary>
	public enum TTrailMode
	{
		standard,
		throttle
	}

	public TTrailMode mode = TTrailMode.standard;
	public bool trailEnabled = true;
	/// <summary>
	/// The trail emits only below this altitude.
	/// </summary>
	public float heightThreshold = 100000f;

	[NonSerialized]
	public int linePoint = 0;
	[NonSerialized]
	public Vector3[] linePoints;
	[NonSerialized]
	public bool[] linePointsEnabled;
	[NonSerialized]
	public LineRenderer lineRenderer = null;
}
