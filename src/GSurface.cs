using System;
using UnityEngine;

/// <summary>
/// A part of the aircraft that takes lift and drag. GAircraft finds it on the aircraft's children,
/// computes lift and drag each physics step from the local airflow and the coefficients below,
/// and applies them at this part's position. The fields mirror GAircraft.LabeledSurfaceDesc.
/// </summary>
public class GSurface : MonoBehaviour
{
	/// <summary>
	/// What a face of the surface takes. lift_and_drag is the plain behaviour; parent_behaviour
	/// takes the aircraft's globalDefaultBehaviour.
	/// </summary>
	public enum TSurfaceBehaviourType
	{
		lift_and_drag,
		parent_behaviour,
		drag_only,
		lift_only,
		none
	}

	/// <summary>
	/// The outline of a face, which scales its area: plane 1, triangle 1/2, ellipse pi/4, custom
	/// the number in the face's shape parameter. parent_shape takes the aircraft's
	/// globalShapeDefaultSurface and its parameter.
	/// </summary>
	public enum TSurfaceShapeType
	{
		parent_shape,
		plane,
		triangle,
		ellipse,
		custom
	}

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
	public TSurfaceShapeType shapeXPositive;
	public TSurfaceShapeType shapeYPositive;
	public TSurfaceShapeType shapeZPositive;
	public TSurfaceShapeType shapeXNegative;
	public TSurfaceShapeType shapeYNegative;
	public TSurfaceShapeType shapeZNegative;
	public TSurfaceBehaviourType behaviourXPositive = TSurfaceBehaviourType.parent_behaviour;
	public TSurfaceBehaviourType behaviourYPositive = TSurfaceBehaviourType.parent_behaviour;
	public TSurfaceBehaviourType behaviourZPositive = TSurfaceBehaviourType.parent_behaviour;
	public TSurfaceBehaviourType behaviourXNegative = TSurfaceBehaviourType.parent_behaviour;
	public TSurfaceBehaviourType behaviourYNegative = TSurfaceBehaviourType.parent_behaviour;
	public TSurfaceBehaviourType behaviourZNegative = TSurfaceBehaviourType.parent_behaviour;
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
	public bool surfaceDebug = false;
}
