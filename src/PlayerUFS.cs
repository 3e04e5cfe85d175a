/*
 * Drives the player aircraft: once it is active, each physics step copies the shared ControlsUFS
 * outputs into the UFSProxy, moves the landing gear according to distance from the airport,
 * recounts missiles from the launchers and checks for a crash from the change in rigidbody
 * velocity. Awake disables Aircraft control, and FixedUpdate does nothing until _ready is set,
 * which ResetToAirport does through ActivateAircraftLater one second after placing the plane at
 * the spawn point. _isDestroyed is shared by crash detection, DestroyPlane and the control path;
 * once it is set, the engine is cut every step until the next activation clears it. Weapon calls
 * are passed on to ReloadableWeaponLauncher components, and the getters expose position, flight
 * data and state.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource), typeof(Aircraft), typeof(UFSProxy))]
public class PlayerUFS : MonoBehaviour {

    public delegate void BombEvent(GameObject gameObject);

    public delegate void MachineGunEvent(GameObject gameObject);

    public event BombEvent OnBombEvent;

    public event MachineGunEvent OnMachineGunEvent;

    /// <summary>
    /// Added to the airport spawn point position in ResetToAirport.
    /// </summary>
    public Vector3 spawnOffset = Vector3.zero;

    public float airSpeed = 100; // default mid air speed

    /// <summary>
    /// UpdateAmmo recomputes this from the launchers' ammo in Start and in every ready FixedUpdate,
    /// so changes made elsewhere last only until that recount.
    /// </summary>
    [HideInInspector]
    public int missiles;

    /// <summary>
    /// Copied from machineGun.ammo by UpdateAmmo when hasMachinegun is set; FireMachineGun reads
    /// this cached count.
    /// </summary>
    [HideInInspector]
    public int machineGunAmmo = 1000;

    /// <summary>
    /// FireMissile tries these in array order, their ammo sum is the missile count, and LockTarget
    /// gives each the same target.
    /// </summary>
    public ReloadableWeaponLauncher[] missileLaunchers;

    /// <summary>
    /// When false, machineGun is never touched, and the gun button and the touch plane stay hidden.
    /// </summary>
    public bool hasMachinegun;

    public ReloadableWeaponLauncher machineGun;

    public RangeFloat elevatorRange = new RangeFloat (-1, 1);

    public RangeFloat aileronRange = new RangeFloat (-1, 1);
    
    public RangeFloat rudderRange = new RangeFloat(-1, 1);

    /// <summary>
    /// CloseGears and OpenGears move every gear together and play one sound per gear.
    /// </summary>
    public RetractableGear[] gears;

    public AudioClip gearCloseSound;

    public AudioClip gearOpenSound;

    public Vector3 cameraOffset = Vector3.zero;

    public GameObject customExplosion;

    public AudioClip customExplosionSound;

    /// <summary>
    /// Enabled and played one second after a reset, in ActivateAircraftLater.
    /// </summary>
    public ParticleSystem[] trails;

    /// <summary>
    /// Starts true to match RetractableGear, which treats the rotation it has at Start as the open
    /// state.
    /// </summary>
    private bool _gearsOpen = true;

    private bool _isDestroyed;

    private UFSProxy _proxy;

    private Aircraft _aircraft;

    /// <summary>
    /// Stays false until ActivateAircraftLater or ResetToAir sets it; until then FixedUpdate and
    /// both gear methods do nothing.
    /// </summary>
    private bool _ready;

    /// <summary>
    /// Velocities from this fixed step and the previous one; their difference is the per-step
    /// change checked for crashes.
    /// </summary>
    private Vector3 _rigidbodyVelocity;

    private Vector3 _rigidbodyVelocityPrev;

    /// <summary>
    /// Seconds accumulated since each acceleration threshold was last not exceeded; zeroed on
    /// activation and after a skipped check.
    /// </summary>
    private float _crashAcceleration1HoldTime_count;

    private float _crashAcceleration2HoldTime_count;

    /// <summary>
    /// Set by ResetToAirport so the first check after a teleport only records a new baseline
    /// velocity.
    /// </summary>
    private bool _skipNextCrashCheck;

    private float _lastShotTime = 0;

    void Awake() {
        _aircraft = GetComponent<Aircraft>();
        // Control stays off until ActivateAircraftLater turns it on.
        _aircraft.EnableControl(false);

        _proxy = GetComponent<UFSProxy>();
        
        Debug.Log("PlayerUFS > ranges E " + elevatorRange + " A " + aileronRange + " R " + rudderRange);
    }

    void Start() {
        // Ammo is counted before the buttons are shown, because the missile button depends on the
        // count.
        UpdateAmmo();

        // The missile button appears only if the launchers hold ammo at start.
        GameRoot.Gui.missileButton.gameObject.SetActive(missiles > 0);

        GameRoot.Gui.gunButton.gameObject.SetActive(hasMachinegun);

        GameRoot.Gui.touchCommandPlane.gameObject.SetActive(hasMachinegun);
    }

    private void HandleOnReloadComplete(){
        // UpdateAmmo replaces this increment on the next ready FixedUpdate.
        missiles++;
    }

    /// <summary>
    /// Looks up a child transform by name, logging a warning and returning null if there is none.
    /// </summary>
    private GameObject FindChildWithName(string name) {
        Transform foundChild = transform.FindChild(name);

        if (foundChild != null) {
            return foundChild.gameObject;
        }

        Debug.LogWarning("Player > part with name '" + name + "' not found");

        return null;
    }

    /// <summary>
    /// Controls are applied before the crash check, so a crash found in this step takes effect on
    /// the engine in the next step.
    /// </summary>
    void FixedUpdate() {
        if (!_ready) {
            return;
        }

        // A destroyed plane keeps its engine cut on every step until ActivateAircraftLater clears
        // the flag.
        if (_isDestroyed) {
            _proxy.throttle = 0;

            _proxy.engineIginition = false;

            return;
        }

        ControlsUFS controls = GameRoot.instance.controls;

        // Both checks use 0.05: a throttle of 0.3 gives ignition on and brake off, 0.0 gives
        // ignition off and brake on, and exactly 0.05 leaves both off.
        _proxy.engineIginition = controls.throttleOutput > 0.05f;

        _proxy.throttle = controls.throttleOutput;

        _proxy.elevator = controls.elevatorOutput;

        _proxy.ailerons = controls.aileronOutput;

        _proxy.rudder = controls.rudderOutput;

        _proxy.wheelBrake = controls.throttleOutput < 0.05f;

        DebugHUD.Log("Player.Stat", GetDebugString());

        UpdateGears();

        UpdateAmmo();

        CheckCrashOnFixedUpdate();

        // Hack for aircraft crash/placement testinging
        if(Input.GetKeyDown(KeyCode.End)){
            // Sets the flag directly instead of calling DestroyPlane, so no explosion or smoke is
            // spawned; the next step only cuts the engine.
            _isDestroyed = true;
        }

        if (Input.GetKeyDown(KeyCode.Space)) {
            // The count is raised before firing, but FireMissile uses the first launcher with ammo
            // and does not read this count.
            missiles++;

            FireMissile();
        }
    }

    /// <summary>
    /// Measures the change in velocity between consecutive fixed steps. The plane is destroyed when
    /// that change stays above either threshold for longer than that threshold's hold time, or when
    /// velocity is nearly constant while the plane is upside down.
    /// </summary>
    private void CheckCrashOnFixedUpdate() {
        if (_isDestroyed) {
            return;
        }

        // After a teleport the stored velocity becomes the baseline and the counters restart, so
        // the jump in velocity is not read as an impact.
        if (_skipNextCrashCheck) {
            _skipNextCrashCheck = false;

            // save for the first fixedUpdate
            _rigidbodyVelocityPrev = rigidbody.velocity;

            _crashAcceleration1HoldTime_count = 0;

            _crashAcceleration2HoldTime_count = 0;

            return;
        }

        _rigidbodyVelocity = rigidbody.velocity;

        // This is a change per step and is not divided by the step length, so the thresholds
        // depend on the fixed time step.
        float mag = (_rigidbodyVelocity - _rigidbodyVelocityPrev).magnitude;

        CrashDetectionParams crashParams = Config.CurrentCrashParams;

        if (!_isDestroyed) {
            _crashAcceleration1HoldTime_count += Time.fixedDeltaTime;

            _crashAcceleration2HoldTime_count += Time.fixedDeltaTime;
        } else {
            _crashAcceleration1HoldTime_count = 0;

            _crashAcceleration2HoldTime_count = 0;
        }

        // A counter is zeroed only on a step at or below its threshold. With a 0.02 s step and a
        // 0.05 s hold time it reads 0.02, 0.04 and then 0.06, so the third consecutive step above
        // the threshold causes the crash.
        if (mag > crashParams.CrashAcceleration1Threshold) {
            if (_crashAcceleration1HoldTime_count > crashParams.CrashAcceleration1HoldTime) {
                Debug.Log("PlayerUFS > crashed due to accel 1 : " + mag + ">" + crashParams.CrashAcceleration1Threshold);

                _isDestroyed = true;
            }
        } else {
            _crashAcceleration1HoldTime_count = 0;
        }

        if (mag > crashParams.CrashAcceleration2Threshold) {
            if (_crashAcceleration2HoldTime_count > crashParams.CrashAcceleration2HoldTime) {
                Debug.Log("PlayerUFS > crashed due to accel 2 : " + mag + ">" + crashParams.CrashAcceleration2Threshold);

                _isDestroyed = true;
            }
        } else {
            _crashAcceleration2HoldTime_count = 0;
        }

        // A small change means steady motion; if the up axis then points below horizontal, the
        // plane counts as resting upside down.
        if (mag < crashParams.CrashAccelerationFlippedThreshold) {
            if (transform.up.y < 0) {
                Debug.Log("PlayerUFS > crashed due to upside-down");

                _isDestroyed = true;
            }
        }

        // Saved even on the crashing step; later checks return early until reactivation sets a new
        // baseline.
        _rigidbodyVelocityPrev = _rigidbodyVelocity;

        DebugHUD.Log("crash", "Mag: " + mag.ToString("F3") +
                    ", thre1: " + crashParams.CrashAcceleration1Threshold +
                    ", count1: " + _crashAcceleration1HoldTime_count +
                    ", thre2: " + crashParams.CrashAcceleration2Threshold +
                    ", count2: " + _crashAcceleration2HoldTime_count);

        // Reached once per crash, because later calls return at the top while _isDestroyed is set.
        if (_isDestroyed) {
            DestroyPlane();
        }
    }

    /// <summary>
    /// Destroys the plane, adding explosion and smoke effects.
    /// </summary>
    public void DestroyPlane() {
        // Each call spawns a new explosion and smoke trail, whether or not the plane was already
        // destroyed.
        _isDestroyed = true;

        GameRoot.World.AddPlaneExplosion(position);

        GameObject trail = GameRoot.World.AddPlaneSmoke(position);

        // Parenting the smoke to the plane keeps it following the wreck.
        trail.transform.parent = transform;

        rigidbody.Sleep();

        rigidbody.AddExplosionForce(500000, position, 100);// apply explosion effect

        if (customExplosionSound != null) {
            audio.PlayOneShot(customExplosionSound);
        }
    }

    /// <summary>
    /// Retracts the gear once the plane is at least GEARS_AIRPORT_DISTANCE from the airport and off
    /// the ground, and extends it whenever it comes closer, airborne or not. The _gearsOpen checks
    /// keep either change from repeating every step.
    /// </summary>
    private void UpdateGears() {
        float distance = GameRoot.World.GetDistanceToAirport();

        bool onGround = isOnGround;

        if (distance >= Config.GEARS_AIRPORT_DISTANCE && !onGround && _gearsOpen) {
            Debug.Log("FreeFlightTask > distance from airport is " + distance + ", close gears");

            CloseGears();
        }
        else if (distance < Config.GEARS_AIRPORT_DISTANCE && !_gearsOpen) {
            Debug.Log("FreeFlightTask > distance from airport is " + distance + ", open gears");

            OpenGears();
        }
    }

    public void CloseGears() {
        // Ignored before activation or when already closed; one clip is started per gear, so
        // several gears overlap their sounds.
        if (_gearsOpen && _ready) {
            foreach (RetractableGear gear in gears) {
                audio.PlayOneShot(gearCloseSound);

                gear.CloseGear();
            }

            _gearsOpen = false;
        }
    }

    public void OpenGears() {
        if (!_gearsOpen && _ready) {
            foreach (RetractableGear gear in gears) {
                audio.PlayOneShot(gearOpenSound);

                gear.OpenGear();
            }

            _gearsOpen = true;
        }
    }

    /// <summary>
    /// Builds three lines of HUD text: control outputs, raw inputs with engine and brake state, and
    /// distances to the ground and the airport.
    /// </summary>
    public string GetDebugString() {
        ControlsUFS controls = GameRoot.instance.controls;

        return "Plane Parts: " +
            "T " + controls.throttleOutput.ToString("F3") + " " +
            "A " + controls.aileronOutput.ToString("F3") + " " +
            "E " + controls.elevatorOutput.ToString("F3") + " " +
            "R " + controls.rudderOutput.ToString("F3") +

           "\nControls Inputs: " +
            "TI " + controls.throttleInput.ToString("F3") + " " +
            "SI " + controls.steeringInput.ToString("F3") + " " +
            "EI " + controls.elevatorInput.ToString("F3") + " " +
            "E " + (_proxy.engineIginition ? "IGNITION" : "OFF") + (_proxy.wheelBrake ? " BREAK!" : string.Empty) +

           "\nGrnd: " + distanceToGround.ToString("F2") + " m" + " Airport: " + GameRoot.World.GetDistanceToAirport().ToString("F2") + " m";
    }

    public bool isOnGround {
        get {
            // The plane counts as on the ground below Config.GROUND_DISTANCE_CHECK, as measured by
            // distanceToGround.
            return distanceToGround < Config.GROUND_DISTANCE_CHECK;
        }
    }

    /// <summary>
    /// Moves the plane to the spawn point plus spawnOffset, stops all motion and throttle, and
    /// activates the aircraft one second later. After a crash _isDestroyed stays set during that
    /// second, so FixedUpdate keeps the engine off.
    /// </summary>
    public void ResetToAirport() {
        Debug.Log("Player > reset to airport spawnPoint");

        Transform spawn = GameRoot.World.spawnPoint.transform;

        transform.position = spawn.position + spawnOffset;

        transform.rotation = spawn.rotation;

        rigidbody.velocity = Vector3.zero;

        rigidbody.angularVelocity = Vector3.zero;

        // Without this, the zeroed velocity would show up as a sudden change against the velocity
        // before the teleport.
        _skipNextCrashCheck = true;

        GameRoot.Controls.SetThrottle(0);

        ActivateAircraft();
    }

    public void ResetToAir(Transform spawn) {
        ResetToAir(spawn.position, spawn.rotation);
    }

    public void ResetToAir(Vector3 spawnPoint, Quaternion faceDirection) {
        _ready = true;
    }

    private void ActivateAircraft() {
        StartCoroutine(ActivateAircraftLater());
    }

    /// <summary>
    /// Must be run as a coroutine. After a one-second wait it starts the trails, enables control,
    /// clears the crash flag and sets a new crash-detection baseline, so the reset cannot register
    /// as an impact.
    /// </summary>
    public IEnumerator ActivateAircraftLater() {
        yield return new WaitForSeconds(1);

        foreach (var trail in trails) {
            trail.gameObject.SetActive(true);

            trail.Play();
        }

        _aircraft.EnableControl(true);

        _ready = true;

        _isDestroyed = false;

        _rigidbodyVelocityPrev = rigidbody.velocity;

        _crashAcceleration1HoldTime_count = 0;

        _crashAcceleration2HoldTime_count = 0;
    }

    public bool isCrashed {
        get {
            return _isDestroyed;
        }
    }

    public Vector3 position {
        get {
            return transform.position;
        }
    }

    public Vector3 heading {
        get {
            return transform.forward;
        }
    }

    public int missilesLeft {
        get {
            return missiles;
        }
    }

    public float altitude {
        get {
            // Divides the value that altitudeFeet returns unchanged by Conversions.MetersToFeet.
            return _aircraft.GetAltitude() / Conversions.MetersToFeet;
        }
    }

    public float altitudeFeet {
        get {
            return _aircraft.GetAltitude();
        }
    }

    public float distanceToGround {
        get {
            return GameRoot.World.GetDistanceToGround(transform.position);
        }
    }

    public float speedKnots {
        get {
            return _aircraft.GetAirspeedKnots();
        }
    }

    public float rateOfClimb {
        get {
            return _aircraft.GetRateOfClimbFPM();
        }
    }

    /// <summary>
    /// Fires at most one missile per call, from the first launcher in array order that still has
    /// ammo; it does nothing if every launcher is empty.
    /// </summary>
    public void FireMissile() {
        foreach (ReloadableWeaponLauncher launcher in missileLaunchers) {
            if (launcher.isReady) {
                Debug.Log("PlayerUFS > Fire in the whole!");

                launcher.TryShoot();

                break;
            }
        }
    }

    /// <summary>
    /// Sums the ammo of every launcher into missiles, replacing the previous value.
    /// </summary>
    private void UpdateAmmo() {
        missiles = 0;

        foreach (ReloadableWeaponLauncher launcher in missileLaunchers) {
            missiles += launcher.ammo;
        }

        if (hasMachinegun) {
            machineGunAmmo = machineGun.ammo;
        }
    }

    public bool isReady {
        get {
            return _ready;
        }
    }

    public void FireMachineGun() {
        // Checks the count cached by UpdateAmmo; TryShoot also checks the launcher's own ammo.
        if (hasMachinegun && machineGunAmmo > 0) {
            machineGun.TryShoot();
        }
    }

    /// <summary>
    /// Aims at a point given in main-camera viewport coordinates and fires; the launcher's Update
    /// performs the turn gradually.
    /// </summary>
    public void TargetMachineGun(Vector3 viewportTarget) {
        if (!hasMachinegun) {
            return;
        }

        machineGun.RotateTowards(viewportTarget);
        
        machineGun.TryShoot();
    }

    public void ResetMachineGunTarget() {
        if (!hasMachinegun) {
            return;
        }

        machineGun.ResetRotation();
    }

    public void LockTarget(GameObject target) {
        foreach (ReloadableWeaponLauncher w in missileLaunchers) {
            w.LockTarget(target);
        }
    }

    public void UnlockAllTargets() {
        foreach (ReloadableWeaponLauncher w in missileLaunchers) {
            w.UnlockAll();
        }
    }

    /// <summary>
    /// Maps pitch and bank so that 90 degrees becomes -1: a pitch of 30 gives -0.33, and 330 wraps
    /// to -30 and gives 0.33. The y component stays zero.
    /// </summary>
    public Vector3 GetAIVector() {
        // Normalize to -1 to 1 for elevator
        Vector3 answer = Vector3.zero;

        answer.x = transform.localEulerAngles.x;

        answer.x = answer.x > 90 ? answer.x - 360 : answer.x;

        answer.x /= -90;

        answer.z = _aircraft.GetBankDegrees();

        answer.z = answer.z > 90 ? answer.z - 360 : answer.z;

        answer.z /= -90;

        return answer;
    }
}
