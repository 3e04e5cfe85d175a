/*
 * Holds the Inspector settings and runtime state of a Rigidbody-driven aircraft, along with a few
 * helper methods that use that state. Public fields are serialized by Unity and editable in the
 * Inspector, while the [NonSerialized] ones exist only at runtime. The vibration methods draw on a
 * shared random generator whose seed is renewed now and then. They lazily build one descriptor per
 * vibrator id, then sum randomized sine bursts into one clamped value per call. calcXScale and
 * calcYScale turn a GameObject's world size along its local X or Y axis into simulation units.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public partial class GAircraft : MonoBehaviour {

    /// <summary>
    /// Public, so Unity saves these flags with the scene and shows them in the Inspector.
    /// </summary>
    public bool globalRenderPhysicSurfaces = true;
    public bool globalRenderForceVectors = true;
    public bool globalApplyForceVectors = true;

    /// <summary>
    /// Fixed capacity of 100 for each surface, pivot, misc, drive and trail array. As consts they
    /// are set at compile time and cannot be changed from the Inspector.
    /// </summary>
    [NonSerialized]
    private const int surfaces_maxcount = 100;
    [NonSerialized]
    private const int labeled_surfaces_maxcount = 100;
    [NonSerialized]
    private const int surfacepivots_maxcount = 100;
    [NonSerialized]
    private const int labeled_surfacepivots_maxcount = 100;
    [NonSerialized]
    private const int labeled_surfacemisc_maxcount = 100;
    [NonSerialized]
    private const int surfacedrives_maxcount = 100;
    [NonSerialized]
    private const int labeled_surfacedrives_maxcount = 100;
    [NonSerialized]
    private const int surfacetrails_maxcount = 100;
    [NonSerialized]
    private const int labeled_surfacetrails_maxcount = 100;

    /// <summary>
    /// Trail sizing: 300 points per trail, plus an interval limit of 3 that pairs with
    /// surfacetrails_interval_count.
    /// </summary>
    [NonSerialized]
    private const int surfacetrails_points = 300;
    [NonSerialized]
    private const int surfacetrails_interval_maxcount = 3;
    /// <summary>
    /// Small smoothing factor (0.05) paired with the last recorded position below, for deriving
    /// speed.
    /// </summary>
    [NonSerialized]
    private float speed_filter = 0.05f;
    [NonSerialized]
    private Vector3 speed_lastPosition = Vector3.zero;

    /// <summary>
    /// Static, so every GAircraft instance shares this one reference. Unity does not serialize
    /// static fields.
    /// </summary>
    public static GAircraft singleton;
    public float globalSimulationScale = 1f;
    public float globalDragMultiplier = 10f;
    public float globalLiftMultiplier = 10f;
    public bool globalAnalysisLaminarEnabled = true;
    public float globalAnalysisLaminarStallMultiplier = 1f;
    public float globalAnalysisLaminarStallExponent = 1.65f;

    /// <summary>
    /// Runtime readouts marked [NonSerialized], so they are neither saved nor shown in the
    /// Inspector and start at 0 after each load.
    /// </summary>
    [NonSerialized]
    public float height;
    [NonSerialized]
    public float speed;
    [NonSerialized]
    public float stall;

    /// <summary>
    /// Surface tallies are held as floats rather than ints.
    /// </summary>
    [NonSerialized]
    public float stalled_surfaces;

    [NonSerialized]
    public float laminar_surfaces;

    [NonSerialized]
    public float analysis_surfaces;

    [NonSerialized]
    public float total_surfaces;

    [NonSerialized]
    public float distanceToGround;
    [NonSerialized]
    public float yPositionOfGround;

    /// <summary>
    /// With no initializer this starts at the enum's first (zero) member.
    /// </summary>
    public GSurface.TSurfaceBehaviourType globalDefaultBehaviour;

    public GSurface.TSurfaceShapeType globalShapeDefaultSurface = GSurface.TSurfaceShapeType.plane;

    public string globalShapeDefaultSurfaceParameter = string.Empty;

    /// <summary>
    /// Default limit angles: laminar 15, turbulent 35 and stall 33.
    /// </summary>
    public float globalDefaultLaminarLimitAngle = 15f;

    public float globalDefaultTurbulentLimitAngle = 35f;

    public float globalDefaultStallLimitAngle = 33f;

    public bool globalDebugNodes = true;

    public bool globalDebugMore = true;

    /// <summary>
    /// Static flag shared by all instances and left out of serialization.
    /// </summary>
    [NonSerialized]
    public static bool GAircraftDropPointVelocity = false;

    private Vector3 rigidbodyVelocity = Vector3.zero;
    private Vector3 rigidbodyVelocity_lastValue = Vector3.zero;

    /// <summary>
    /// Trim moves in steps of 0.05 within [-0.5, 0.5], so 10 steps take it from 0 to either end.
    /// </summary>
    public float inputTrimStep = 0.05f;
    public float inputTrimMax = 0.5f;
    public float inputTrimMin = -0.5f;
    public KeyCode inputTrimKey = KeyCode.LeftShift;

    /// <summary>
    /// Sensitivity runs from 0.05 to 1.0 in 0.05 steps, which gives 20 distinct values and 19 steps
    /// from end to end.
    /// </summary>
    public float inputSensivity = 1.0f;
    public float inputSensivityStep = 0.05f;
    public float inputSensivityMin = 0.05f;
    public float inputSensivityMax = 1.0f;
    public KeyCode inputSensivityKeyForIncrement = KeyCode.KeypadPlus;
    public KeyCode inputSensivityKeyForDecrement = KeyCode.KeypadMinus;
    public float inputSensivityCoefficientSpeed = 1.000002f;
    public float inputSensivityCoefficientSpeedLimit = 0.25f;

    // elevator
    [NonSerialized]
    public float inputElevator_internal = 0.5f;
    [NonSerialized]
    public float inputElevator_output = 0.5f;
    /// <summary>
    /// Read by default from the Unity "Vertical" axis using the inv_unity_axis source. The keys are
    /// crossed relative to their position: S increments and W decrements.
    /// </summary>
    public TAxisSource inputElevatorSource = TAxisSource.inv_unity_axis;
    public float inputElevatorSourceExpK = 1.25f;
    public string inputElevatorSourceUnityAxis = "Vertical";
    public KeyCode inputElevatorKeyForIncrement = KeyCode.S;
    public KeyCode inputElevatorKeyForDecrement = KeyCode.W;
    public float inputElevatorKeySmoothFilter = 0.05f;
    public float inputElevatorGlobalSmoothFilter = 1.0f;
    public float inputElevatorSensivityCoefficientSpeed = 1.0f;
    public float inputElevatorTrim = 0;

    // ailerons
    [NonSerialized]
    public float inputAilerons_internal = 0.5f;
    [NonSerialized]
    public float inputAilerons_output = 0.5f;
    public TAxisSource inputAileronsSource = TAxisSource.unity_axis;
    public float inputAileronsSourceExpK = 1.25f;
    public string inputAileronsSourceUnityAxis = "Horizontal";
    public KeyCode inputAileronsKeyForIncrement = KeyCode.D;
    public KeyCode inputAileronsKeyForDecrement = KeyCode.A;
    public float inputAileronsKeySmoothFilter = 0.05f;
    public float inputAileronsGlobalSmoothFilter = 1.0f;
    public float inputAileronsSensivityCoefficientSpeed = 1.0f;
    public float inputAileronsTrim = 0;

    // rudder
    [NonSerialized]
    public float inputRudder_internal = 0.5f;
    [NonSerialized]
    public float inputRudder_output = 0.5f;
    public TAxisSource inputRudderSource = TAxisSource.keys;
    public float inputRudderSourceExpK = 1.25f;
    public string inputRudderSourceUnityAxis = "Write here the Rudder Axisname";
    public KeyCode inputRudderKeyForIncrement = KeyCode.E;
    public KeyCode inputRudderKeyForDecrement = KeyCode.Q;
    public float inputRudderKeySmoothFilter = 0.05f;
    public float inputRudderGlobalSmoothFilter = 1.0f;
    public float inputRudderSensivityCoefficientSpeed = 1.0f;
    public float inputRudderTrim = 0;

    // throttle
    [NonSerialized]
    public float inputThrottle_internal2 = 0;
    [NonSerialized]
    public float inputThrottle_internal;
    [NonSerialized]
    public float inputThrottle_output;
    public TAxisSource inputThrottleSource = TAxisSource.keys;
    public string inputThrottleSourceUnityAxis = "Write here the Throttle Axisname";
    /// <summary>
    /// Mode multipliers: afterburner 2, reverse -1 (sign flip) and nitro 3. Each mode has its own
    /// source and axis name.
    /// </summary>
    public float inputThrottleAfterburnerMultiplier = 2.0f;
    public TAxisSource inputThrottleAfterburnerSource = TAxisSource.keys;
    public string inputThrottleAfterburnerSourceUnityAxis = "Write here Throttle Afterburner Axisname";
    public float inputThrottleReverseMultiplier = -1.0f;
    public TAxisSource inputThrottleReverseSource = TAxisSource.keys;
    public string inputThrottleReverseSourceUnityAxis = "Write here Throttle Reverse Axisname";
    public float inputThrottleNitroMultiplier = 3.0f;
    public TAxisSource inputThrottleNitroSource = TAxisSource.keys;
    public string inputThrottleNitroSourceUnityAxis = "Write here Throttle Nitro Axisname";
    /// <summary>
    /// Nitro settings: 5 s per use and 5 uses, with an initial count kept apart from the running
    /// count so the running count can be restored.
    /// </summary>
    public float inputThrottleNitroTime = 5.0f;
    public float inputThrottleNitroFilter = 0.1f;
    public int inputThrottleNitroInitialCount = 5;
    public int inputThrottleNitroCount = 5;
    public string inputThrottleNitroSoundGameObjectName = "sound_nitro";
    /// <summary>
    /// Private and left without a value here, so it is not assigned from the Inspector.
    /// </summary>
    private AudioSource inputThrottleNitroSoundAudioSource;
    public float inputThrottleSourceExpK = 1.25f;
    /// <summary>
    /// At 0.01 per press of R or T, changing the throttle by 0.1 takes 10 steps.
    /// </summary>
    public float inputThrottleIncrementDecrementStep = 0.01f;
    public KeyCode inputThrottleKeyForIncrement = KeyCode.R;
    public KeyCode inputThrottleKeyForDecrement = KeyCode.T;
    /// <summary>
    /// Fixed presets: Delete is on the 0p field, Alpha1 to Alpha9 are on 10p to 90p, and Alpha0 is
    /// on 100p.
    /// </summary>
    public KeyCode inputThrottleKeyFor0p = KeyCode.Delete;  //cutoff
    public KeyCode inputThrottleKeyFor10p = KeyCode.Alpha1;
    public KeyCode inputThrottleKeyFor20p = KeyCode.Alpha2;
    public KeyCode inputThrottleKeyFor30p = KeyCode.Alpha3;
    public KeyCode inputThrottleKeyFor40p = KeyCode.Alpha4;
    public KeyCode inputThrottleKeyFor50p = KeyCode.Alpha5;
    public KeyCode inputThrottleKeyFor60p = KeyCode.Alpha6;
    public KeyCode inputThrottleKeyFor70p = KeyCode.Alpha7;
    public KeyCode inputThrottleKeyFor80p = KeyCode.Alpha8;
    public KeyCode inputThrottleKeyFor90p = KeyCode.Alpha9;
    public KeyCode inputThrottleKeyFor100p = KeyCode.Alpha0;
    public KeyCode inputThrottleKeyForAfterburner = KeyCode.Space;
    public KeyCode inputThrottleKeyForReverse = KeyCode.LeftControl;
    public KeyCode inputThrottleKeyForNitro = KeyCode.Tab;
    public float inputThrottleKeySmoothFilter = 0.05f;
    public float inputThrottleGlobalSmoothFilter = 1.0f;
    /// <summary>
    /// Runtime mode factors. Afterburner, reverse and nitro start at 0, while the nitro multiplier
    /// starts at 1 and its timer at 0.
    /// </summary>
    [NonSerialized]
    public float kThrottle_aft = 0;
    [NonSerialized]
    public float kThrottle_rev = 0;
    [NonSerialized]
    public float kThrottle_ntr = 0;
    [NonSerialized]
    public float kThrottle_ntr_time = 0;
    [NonSerialized]
    public float kThrottle_ntr_multiplier = 1;
    // gears
    [NonSerialized]
    private float inputGears_internal = 1;
    [NonSerialized]
    public bool inputGears_internal_enabled = true;
    [NonSerialized]
    public float inputGears_output = 1;
    public TAxisSource inputGearsSource = TAxisSource.keys;
    public string inputGearsSourceUnityAxis = "Write here the Gears Axisname";
    public float inputGearsSourceExpK = 1.25f;
    public KeyCode inputGearsKeyForToggle = KeyCode.G;
    /// <summary>
    /// The gear key filter of 0.01 is smaller than the 0.05 used by the other key filters.
    /// </summary>
    public float inputGearsKeySmoothFilter = 0.01f;
    public float inputGearsGlobalSmoothFilter = 1.0f;
    // flaps
    public TAxisSource inputFlapsSource = TAxisSource.keys;
    public string inputFlapsSourceUnityAxis = "Write here the Flaps Axisname";
    public float inputFlapsSourceExpK = 1.25f;
    [NonSerialized]
    private float inputFlaps_internal = 0;
    [NonSerialized]
    public bool inputFlaps_internal_enabled = false;
    [NonSerialized]
    public float inputFlaps_output = 0;
    public KeyCode inputFlapsKeyForToggle = KeyCode.F;
    public float inputFlapsKeySmoothFilter = 0.05f;
    public float inputFlapsGlobalSmoothFilter = 1.0f;
    // brakes
    public TAxisSource inputBrakesSource = TAxisSource.keys;
    public string inputBrakesSourceUnityAxis = "Write here the Brakes Axisname";
    public float inputBrakesSourceExpK = 1.25f;
    [NonSerialized]
    public float inputBrakes_internal = 0;
    [NonSerialized]
    public float inputBrakes_output = 0;
    public KeyCode inputBrakesKeyForIncrement = KeyCode.B;
    public float inputBrakesKeySmoothFilter = 0.05f;
    public float inputBrakesGlobalSmoothFilter = 1.0f;
    // trails
    [NonSerialized]
    private float inputTrails_internal = 0;
    [NonSerialized]
    public bool inputTrails_internal_enabled = true;
    [NonSerialized]
    private float inputTrails_output = 0;
    public TAxisSource inputTrailsSource = TAxisSource.keys;
    public string inputTrailsSourceUnityAxis = "Write here the Trails Axisname";
    public float inputTrailsSourceExpK = 1.25f;
    public KeyCode inputTrailsKeyForToggle = KeyCode.Z;
    public float inputTrailsKeySmoothFilter = 0.05f;
    public float inputTrailsGlobalSmoothFilter = 1.0f;
    [NonSerialized]
    private Vector3 addTrails_value = Vector3.zero;

    [NonSerialized]
    private Vector3 center = new Vector3(0, 0, 0);
    // surfaces
    [NonSerialized]
    private GSurface[] surfaces;
    [NonSerialized]
    private int surfaces_count;
    // labeled surfaces
    [NonSerialized]
    private LabeledSurfaceDesc[] labeled_surfaces;
    [NonSerialized]
    private int labeled_surfaces_count;
    //pivots
    [NonSerialized]
    private GPivot[] surfacepivots;
    [NonSerialized]
    private int surfacepivots_count;
    // labeled pivots
    [NonSerialized]
    private LabeledSurfacePivotDesc[] labeled_surfacepivots;
    [NonSerialized]
    private int labeled_surfacepivots_count;
    // labeled misc
    [NonSerialized]
    public LabeledSurfaceMiscDesc[] labeled_surfacemisc;
    [NonSerialized]
    public int labeled_surfacemisc_count;
    // drives
    [NonSerialized]
    private GDrive[] surfacedrives;
    [NonSerialized]
    private int surfacedrives_count;
    // labeled drives
    [NonSerialized]
    private LabeledSurfaceDriveDesc[] labeled_surfacedrives;
    [NonSerialized]
    private int labeled_surfacedrives_count;
    // surface trails
    [NonSerialized]
    private GTrail[] surfacetrails;
    [NonSerialized]
    private int surfacetrails_count;
    [NonSerialized]
    private LabeledSurfaceTrailDesc[] labeled_surfacetrails;
    [NonSerialized]
    private int labeled_surfacetrails_count;
    [NonSerialized]
    private int surfacetrails_interval_count;

    // body information regarding the model
    [NonSerialized]
    public float body_min_x;
    [NonSerialized]
    public float body_max_x;
    [NonSerialized]
    public float body_min_y;
    [NonSerialized]
    public float body_max_y;
    [NonSerialized]
    public float body_min_z;
    [NonSerialized]
    public float body_max_z;
    [NonSerialized]
    public Vector3 body_center;
    [NonSerialized]
    public float body_radius;

    // kinetics
    public float kineticsSurfaceDeltaFilter = 0;

    public TSurfaceMethod kineticsSurfaceMethod = TSurfaceMethod.deltaFilteredWithPropwash;

    /// <summary>
    /// Inertia-tensor state: an original value, a scratch value and the last applied value. The
    /// public tensor defaults to zero, and its scale and mass redistribution default to (1, 1, 1).
    /// </summary>
    [NonSerialized]
    private Vector3 kineticsInertiaTensor_original;
    [NonSerialized]
    private Vector3 kineticsInertiaTensor_tmp = Vector3.zero;
    [NonSerialized]
    private Vector3 kineticsInertiaTensor_lastValue = Vector3.zero;
    public Vector3 kineticsInertiaTensor = Vector3.zero;

    public Vector3 kineticsInertiaTensorScale = new Vector3(1f, 1f, 1f);

    public Vector3 kineticsMassRedistribution = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Reusable scratch values. The *2 factors start at 1, while the others start at 0.
    /// </summary>
    [NonSerialized]
    private float tmp_x;
    [NonSerialized]
    private float tmp_y;
    [NonSerialized]
    private float tmp_z;
    [NonSerialized]
    private float tmp_x2 = 1;
    [NonSerialized]
    private float tmp_y2 = 1;
    [NonSerialized]
    private float tmp_z2 = 1;
    [NonSerialized]
    private float tmp_xz;
    // reusable temp vector3
    [NonSerialized]
    private Vector3 tmp_v = Vector3.zero;
    [NonSerialized]
    private Vector3 tmp_v1 = Vector3.zero;
    // reusable temp quaternion
    [NonSerialized]
    private Quaternion tmp_q = Quaternion.identity;
    /// <summary>
    /// Magnitude tracker that starts at 1.0.
    /// </summary>
    [NonSerialized]
    private float max_magnitude = 1.0f;
    [NonSerialized]
    private float max_magnitude_now;
    [NonSerialized]
    private float airdensity;

    [NonSerialized]
    private float kdrag;
    [NonSerialized]
    private float klift;
    [NonSerialized]
    private Vector3 lift;
    [NonSerialized]
    private Vector3 drag;

    [NonSerialized]
    private Vector3 lastPosition;

    /// <summary>
    /// Switches for which surface sides take part. Thin, positive and negative start true, while
    /// the per-axis flags start false.
    /// </summary>
    [NonSerialized]
    private bool surfaceEnableThin = true;
    [NonSerialized]
    private bool surfaceEnablePositive = true;
    [NonSerialized]
    private bool surfaceEnableNegative = true;
    [NonSerialized]
    private Vector3 neg_windspeed;

    [NonSerialized]
    private bool surfaceEnableXPositive;
    [NonSerialized]
    private bool surfaceEnableYPositive;
    [NonSerialized]
    private bool surfaceEnableZPositive;
    [NonSerialized]
    private bool surfaceEnableXNegative;
    [NonSerialized]
    private bool surfaceEnableYNegative;
    [NonSerialized]
    private bool surfaceEnableZNegative;

    /// <summary>
    /// Per-face behaviour, set by default to parent_behaviour for all six faces.
    /// </summary>
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourXPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourYPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourZPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourXNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourYNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
    [NonSerialized]
    private GSurface.TSurfaceBehaviourType behaviourZNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
    /// <summary>
    /// Cached scale and surface values per axis, starting at 1.
    /// </summary>
    [NonSerialized]
    private float cachedXScale = 1;
    [NonSerialized]
    private float cachedYScale = 1;
    [NonSerialized]
    private float cachedZScale = 1;
    [NonSerialized]
    private float cachedXSurface = 1;
    [NonSerialized]
    private float cachedYSurface = 1;
    [NonSerialized]
    private float cachedZSurface = 1;

    [NonSerialized]
    private bool surfaceDebug;
    /// <summary>
    /// Per-direction drag coefficients default to 1. Cross-axis lift coefficients default to 0,
    /// except the Z-lift ones, which default to 0.1.
    /// </summary>
    [NonSerialized]
    private float coefficientXDragWhenXPositiveFlow = 1;
    [NonSerialized]
    private float coefficientYDragWhenYPositiveFlow = 1;
    [NonSerialized]
    private float coefficientZDragWhenZPositiveFlow = 1;
    [NonSerialized]
    private float coefficientXDragWhenXNegativeFlow = 1;
    [NonSerialized]
    private float coefficientYDragWhenYNegativeFlow = 1;
    [NonSerialized]
    private float coefficientZDragWhenZNegativeFlow = 1;
    [NonSerialized]
    private float coefficientXLiftWhenYPositiveFlow;
    [NonSerialized]
    private float coefficientYLiftWhenXPositiveFlow;
    [NonSerialized]
    private float coefficientXLiftWhenYNegativeFlow;
    [NonSerialized]
    private float coefficientYLiftWhenXNegativeFlow;
    [NonSerialized]
    private float coefficientXLiftWhenZPositiveFlow;
    [NonSerialized]
    private float coefficientYLiftWhenZPositiveFlow;
    [NonSerialized]
    private float coefficientXLiftWhenZNegativeFlow;
    [NonSerialized]
    private float coefficientYLiftWhenZNegativeFlow;
    [NonSerialized]
    private float coefficientZLiftWhenXPositiveFlow = 0.1f;
    [NonSerialized]
    private float coefficientZLiftWhenXNegativeFlow = 0.1f;
    [NonSerialized]
    private float coefficientZLiftWhenYPositiveFlow = 0.1f;
    [NonSerialized]
    private float coefficientZLiftWhenYNegativeFlow = 0.1f;
    /// <summary>
    /// Debug colours, all with an alpha of 0.25.
    /// </summary>
    [NonSerialized]
    private Color kColorStall = new Color(1f, 1f, 0.6f, 0.25f);
    [NonSerialized]
    private Color kColorRed = new Color(0.9f, 0.2f, 0.2f, 0.25f);
    [NonSerialized]
    private Color kColorGreen = new Color(0.2f, 0.9f, 0.2f, 0.25f);
    [NonSerialized]
    private Color kColorBlue = new Color(0.2f, 0.2f, 0.9f, 0.25f);

    /// <summary>
    /// Scratch references for a transform, a line renderer and a line material, reused across
    /// calls.
    /// </summary>
    [NonSerialized]
    private Transform tmp_transform;
    [NonSerialized]
    private LineRenderer tmp_lineRenderer;
    [NonSerialized]
    private float tmp_propWashFactor;
    [NonSerialized]
    private float tmp_coefficientExponent;
    [NonSerialized]
    private Material tmp_lineRenderer_material;

    /// <summary>
    /// Propwash settings: a limit of 0.25 and a multiplier of 1.05.
    /// </summary>
    public float kineticsPropwashLimit = 0.25f;
    public float kineticsPropwashMultiplier = 1.05f;
    [NonSerialized]
    private float kineticsPropwash_internal;

    [NonSerialized]
    private Vector3 kineticsAngularVelocity_lastValue = Vector3.zero;

    /// <summary>
    /// Filters default to 1.0, and force limits per unit of mass default to 1e6. The angular
    /// velocity limit is 2.0.
    /// </summary>
    public bool kineticsFiltersEnabled = true;
    public float kineticsDragFilter = 1.0f;
    public float kineticsDragForceByMassUnitLimit = 1000000f;
    public float kineticsLiftFilter = 1.0f;
    public float kineticsLiftForceByMassUnitLimit = 1000000f;
    public float kineticsAngularVelocityLimit = 2.0f;
    public float kineticsAngularVelocityFilter = 1.0f;
    /// <summary>
    /// -25 as a bit mask includes every layer except layers 3 and 4. It is used by the
    /// ground-effect probe.
    /// </summary>
    public LayerMask kineticsGroundEffectLayermask = -25;
    /// <summary>
    /// The ground-effect probe range runs from 0.01 to 20.
    /// </summary>
    public float kineticsGroundEffectProbeMinDistance = 0.01f;
    public float kineticsGroundEffectProbeMaxDistance = 20f;
    public float kineticsGroundEffectMaxValue = 10.0f;
    public float kineticsGroundEffectCoeficient = 0.01f;
    public float kineticsGroundEffectCoeficientDistance = 10f;

    /// <summary>
    /// With no initializer this starts at the enum's first member.
    /// </summary>
    public GAircraft.TGroundEffectType kineticsGroundEffect;

    [NonSerialized]
    private float kineticsGroundEffectForce = 0;

    /// <summary>
    /// Gauge outputs are runtime-only. Each gauge has a public *Generate flag that defaults to
    /// true, and some keep a private last value.
    /// </summary>
    [NonSerialized]
    public float gaugesShaft_output;

    [NonSerialized]
    public float gaugesAltimeter_output;

    public bool gaugesAltimeterGenerate = true;

    [NonSerialized]
    public float gaugesVario_output;

    [NonSerialized]
    private float gaugesVario_lastValue = 0;

    public bool gaugesVarioGenerate = true;

    [NonSerialized]
    public float gaugesRpm_output;

    [NonSerialized]
    private float gaugesRpm_lastValue = 0;

    public bool gaugesRpmGenerate = true;

    [NonSerialized]
    public float gaugesAirspeed_output;

    public bool gaugesAirspeedGenerate = true;

    [NonSerialized]
    public float gaugesHeading_output;

    public bool gaugesHeadingGenerate = true;

    [NonSerialized]
    public float gaugesGs_output;

    [NonSerialized]
    public float gaugesHGs_output;

    [NonSerialized]
    private Vector3 gaugesGs_lastValue = Vector3.zero;

    public bool gaugesGsGenerate = true;

    [NonSerialized]
    private Renderer engine_renderer;

    [NonSerialized]
    private float total_engine_force;

    /// <summary>
    /// The six points sit at plus and minus 0.5 along each local axis. The world distance between
    /// each pair is the length of one local unit along that axis.
    /// </summary>
    [NonSerialized]
    private Vector3 calcXScale_xp = new Vector3(0.5f, 0f, 0f);

    [NonSerialized]
    private Vector3 calcXScale_xn = new Vector3(-0.5f, 0f, 0f);

    [NonSerialized]
    private Vector3 calcXScale_yp = new Vector3(0f, 0.5f, 0f);

    [NonSerialized]
    private Vector3 calcXScale_yn = new Vector3(0f, -0.5f, 0f);

    [NonSerialized]
    private Vector3 calcXScale_zp = new Vector3(0f, 0f, 0.5f);

    [NonSerialized]
    private Vector3 calcXScale_zn = new Vector3(0f, 0f, -0.5f);

    /// <summary>
    /// Random generator shared by every vibrator id. vibratorsRndValidFor is its remaining lifetime
    /// in seconds.
    /// </summary>
    System.Random vibratorsRnd;

    float vibratorsRndValidFor;

    /// <summary>
    /// Sets the length of the vibrators array, which vibration() creates on first use with this
    /// count.
    /// </summary>
    [NonSerialized]
    public int vibratorCount = 16;

    [NonSerialized]
    public VibratorDesc[] vibrators;

    /// <summary>
    /// Vibrators 0 to 3 have their own subvibrator counts, and every other id uses the default. All
    /// of them default to 3.
    /// </summary>
    [NonSerialized]
    public int vibratorDefault_subvibratorCount = 3;
    [NonSerialized]
    public int vibrator0_subvibratorCount = 3;
    [NonSerialized]
    public int vibrator1_subvibratorCount = 3;
    [NonSerialized]
    public int vibrator2_subvibratorCount = 3;
    [NonSerialized]
    public int vibrator3_subvibratorCount = 3;

    /// <summary>
    /// Scratch state kept as fields so it persists between calls.
    /// </summary>
    private string ProcessLiftnDragOfElement_kname = string.Empty;
    private float floor_effect_add;
    private float floor_effect_ctr;
    private float total_effect_add;
    private float total_effect_ctr;
    private float ProcessLiftnDragOfElement_klift = 0.0f;

    private float ProcessLiftnDragOfElement_turbulencex;

    private float ProcessLiftnDragOfElement_turbulencey;

    private float ProcessLiftnDragOfElement_turbulencez;

    private float ProcessLiftnDragOfElement_kturbulencex;

    private float ProcessLiftnDragOfElement_kturbulencey;
    private float ProcessLiftnDragOfElement_kturbulencez;
    /// <summary>
    /// Scratch values kept as fields.
    /// </summary>
    private float prop_v;
    private float prop_vn;
    private float prop_vnd;
    private float prop_s;
    private float prop_o;
    private float prop_a;
    private float prop_a_l;

    private float prop_a_r;

    private float prop_a_b;

    /// <summary>
    /// Filtered engine force channels, kept across frames.
    /// </summary>
    private float engine_force_common_filtered;

    private float engine_force_pitch_filtered;

    private float engine_force_roll_filtered;

    private float engine_force_yaw_filtered;

    private float engine_force_dumper_filtered;

    /// <summary>
    /// Cached iteration references, reused rather than declared each time.
    /// </summary>
    private GAircraft.LabeledSurfaceDriveDesc iLabeledSurfaceDriveDesc;

    private GDrive iGDrive;

    /// <summary>
    /// Static pause flags shared by all aircraft, alongside a per-instance record of the previous
    /// paused state.
    /// </summary>
    public static bool isSimulationPaused = false;

    private bool wasPaused = false;

    public static bool isPhysicsPaused = false;

    /// <summary>
    /// Count of initial frames (default 100), with flags for when that phase is complete and when
    /// forces are active.
    /// </summary>
    public int simulationFirstFrames = 100;

    private bool simulationFirstFrames_complete = false;

    private bool simulationForcesActive = false;

    [NonSerialized]
    public float ignoreCrashUntil = 0;

    [NonSerialized]
    public bool isCrashed = false;

    public TCrashType crashType = TCrashType.airplane;

    /// <summary>
    /// Crash thresholds: 0.02 for flipped, 9.5 held for 1 s, and 40 held for 0.1 s. Each hold time
    /// has a private accumulator starting at 0.
    /// </summary>
    public float crashAccelerationFlippedThreshold = 0.02f;

    public float crashAcceleration1Threshold = 9.5f;

    public float crashAcceleration1HoldTime = 1f;

    private float crashAcceleration1HoldTime_count = 0;

    public float crashAcceleration2Threshold = 40f;

    public float crashAcceleration2HoldTime = 0.1f;

    private float crashAcceleration2HoldTime_count = 0;

    /// <summary>
    /// Static volume shared by every instance, defaulting to 1.
    /// </summary>
    public static float globalVolume = 1f;

    /// <summary>
    /// Logs only when globalDebugNodes is set. It returns true if a message was written; otherwise
    /// the message is dropped and false returned.
    /// </summary>
    public bool log(string msg) {
        if (globalDebugNodes) {
            Debug.Log(msg);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps by Time.fixedDeltaTime, the physics step length, whenever it is called.
    /// </summary>
    public float vibration(int vibratorid) {
        return vibration(vibratorid, Time.fixedDeltaTime);
    }

    /// <summary>
    /// Returns a clamped pseudo-random shake value for one vibrator id. Each subvibrator plays a
    /// burst of random length, frequency and amplitude, and when a burst ends a new one is drawn.
    /// </summary>
    public float vibration(int vibratorid, float deltaTime) {
        // Ids at or above vibratorCount return 0 and allocate nothing.
        if (vibratorid >= vibratorCount) {
            return 0;
        }
        // The array is created on first use, with a length equal to vibratorCount at that moment.
        if (vibrators == null) {
            vibrators = new VibratorDesc[vibratorCount];
        }
        // The first use of an id builds its descriptor. Ids 0 to 3 take their own subvibrator
        // count, and any other id takes the default count.
        if (vibrators[vibratorid] == null) {
            vibrators[vibratorid] = new VibratorDesc();
            switch (vibratorid) {
                default:
                    vibrators[vibratorid].subvibratorsCount = vibratorDefault_subvibratorCount;
                    break;
                case 0:
                    vibrators[vibratorid].subvibratorsCount = vibrator0_subvibratorCount;
                    break;
                case 1:
                    vibrators[vibratorid].subvibratorsCount = vibrator1_subvibratorCount;
                    break;
                case 2:
                    vibrators[vibratorid].subvibratorsCount = vibrator2_subvibratorCount;
                    break;
                case 3:
                    vibrators[vibratorid].subvibratorsCount = vibrator3_subvibratorCount;
                    break;
            }
            vibrators[vibratorid].subvibrators = new VibratorSubvibratorDesc[vibrators[vibratorid].subvibratorsCount];
            for (int i = 0; i < vibrators[vibratorid].subvibratorsCount; i++) {
                vibrators[vibratorid].subvibrators[i] = new VibratorSubvibratorDesc();
            }
        }
        // The generator is replaced when absent or when its random lifetime of 0 to 60 s runs out.
        // The seed is realtime in whole milliseconds, so 12.3456 s gives 12345. Every call for any
        // id subtracts deltaTime, so several vibrators per step wear down the lifetime faster.
        if (vibratorsRnd == null || vibratorsRndValidFor <= 0.0f) {
            vibratorsRnd = new System.Random(Mathf.FloorToInt(Time.realtimeSinceStartup * 1000));
            vibratorsRndValidFor = (float)vibratorsRnd.NextDouble() * 60;
        } else {
            vibratorsRndValidFor -= deltaTime;
        }
        float total = 0;
        for (int i = 0; i < vibrators[vibratorid].subvibratorsCount; i++) {
            // A finished burst draws a new one: length in [0, maxTime), then frequency = min + (1
            // - u^exp)(max - min). For example, u = 0.5, exp = 2, min = 10 and max = 30 give 25.
            // Amplitude is then a random fraction of maxAmplitude divided by frequency^ratio, so
            // higher frequencies come out weaker.
            if (vibrators[vibratorid].subvibrators[i].remainingTime <= 0.0f) {
                vibrators[vibratorid].subvibrators[i].totalTime = (float)vibratorsRnd.NextDouble() * vibrators[vibratorid].maxTime;
                vibrators[vibratorid].subvibrators[i].remainingTime = vibrators[vibratorid].subvibrators[i].totalTime;

                vibrators[vibratorid].subvibrators[i].frequency = vibrators[vibratorid].minFrequency + (1.0f - Mathf.Pow((float)vibratorsRnd.NextDouble(), vibrators[vibratorid].expFrequency)) * (vibrators[vibratorid].maxFrequency - vibrators[vibratorid].minFrequency);
                vibrators[vibratorid].subvibrators[i].amplitude = ((float)vibratorsRnd.NextDouble() * vibrators[vibratorid].maxAmplitude) / Mathf.Pow(vibrators[vibratorid].subvibrators[i].frequency, vibrators[vibratorid].amplitudeToFrequencyRatio);

            } else {
                // An active burst counts down by this call's deltaTime.
                vibrators[vibratorid].subvibrators[i].remainingTime -= deltaTime;
            }
            // The envelope sin(remaining/total·π) rises from 0 to 1 and back to 0 over the burst.
            // On the call that starts a burst, remaining equals total, so it adds almost nothing.
            // The carrier sin(remaining·frequency) treats frequency as radians per second.
            total += Mathf.Sin(vibrators[vibratorid].subvibrators[i].remainingTime / vibrators[vibratorid].subvibrators[i].totalTime * Mathf.PI) * vibrators[vibratorid].subvibrators[i].amplitude * Mathf.Sin(vibrators[vibratorid].subvibrators[i].remainingTime * vibrators[vibratorid].subvibrators[i].frequency);
        }
        // Clamps the sum to ±saturationAt, so with saturationAt = 1 a raw sum of 1.3 returns 1.
        if (total < -vibrators[vibratorid].saturationAt) {
            total = -vibrators[vibratorid].saturationAt;
        }
        if (total > vibrators[vibratorid].saturationAt) {
            total = vibrators[vibratorid].saturationAt;
        }
        return total;
    }

    /// <summary>
    /// Measures the world length of one local X unit, including parent scaling, and divides it by
    /// globalSimulationScale twice. A world length of 4 with a scale of 2 gives 4 / 2 / 2 = 1.
    /// </summary>
    private float calcXScale(GameObject obj) {
        return (obj.transform.TransformPoint(calcXScale_xp) - obj.transform.TransformPoint(calcXScale_xn)).magnitude / globalSimulationScale / globalSimulationScale;
    }

    /// <summary>
    /// Works like calcXScale but uses the Y pair of points.
    /// </summary>
    private float calcYScale(GameObject obj) {
        return (obj.transform.TransformPoint(calcXScale_yp) - obj.transform.TransformPoint(calcXScale_yn)).magnitude / globalSimulationScale / globalSimulationScale;
    }
}
