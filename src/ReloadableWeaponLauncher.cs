/*
 * Wraps the WeaponLauncher on the same object: readiness and ammo come from its Ammo, TryShoot
 * fires only while Ammo is positive, and targets are passed to its Target. Each frame the first
 * Ammo entries of bullets are shown as loaded rounds. When rotation is allowed, the launcher turns
 * smoothly toward a rotation set by RotateTowards or ResetRotation.
 */
using UnityEngine;

[RequireComponent(typeof(WeaponLauncher))]
public class ReloadableWeaponLauncher : MonoBehaviour {

    private WeaponLauncher _launcher;

    public GameObject[] bullets;

    public bool allowRotation;

    /// <summary>
    /// Local rotation at Awake, restored as the target by ResetRotation.
    /// </summary>
    private Quaternion _originalRotation;

    private Quaternion _targetRotation;

    public float rotationSpeed = 5;

    // Use this for initialization
    void Awake() {
        _launcher = GetComponent<WeaponLauncher>();

        _originalRotation = _launcher.transform.localRotation;

        _targetRotation = _originalRotation;
    }

    public bool isReady {
        get {
            return _launcher.Ammo > 0;
        }
    }

    public int ammo {
        get {
            return _launcher.Ammo;
        }
    }

    public void TryShoot() {
        if (_launcher.Ammo > 0) {
            _launcher.Shoot();
        }
    }

    void Update() {
        if (bullets.Length > 0) {
            for (int i = 0; i < bullets.Length; i++) {
                // With Ammo at 2 and four bullets, entries 0 and 1 stay active while 2 and 3 are
                // hidden.
                bullets[i].SetActive(i < _launcher.Ammo);
            }
        }

        if (allowRotation) {
            // Each frame covers a fraction of the remaining angle; with rotationSpeed 5 at 60
            // frames per second that is about a twelfth.
            _launcher.transform.localRotation = Quaternion.Lerp(_launcher.transform.localRotation, _targetRotation, Time.deltaTime * rotationSpeed);
        }
    }

    public void LockTarget(GameObject target) {
        _launcher.Target = target;
    }

    public void UnlockAll() {
        _launcher.Target = null;
    }

    public void RotateTowards(Vector3 viewportPoint) {
        if (!allowRotation) {
            return;
        }

        // Places the aim point 150 units in front of the main camera.
        viewportPoint.z = 150;

        Vector3 aimPoint = Camera.main.ViewportToWorldPoint(viewportPoint);

        // hack: temporarily reset rotation of WeaponSlot (_launcher)

        Quaternion backup = _launcher.transform.localRotation;

        // Setting the world rotation and then reading localRotation converts the look direction
        // into parent space; restoring the backup afterwards leaves the turn to Update.
        _launcher.transform.rotation = Quaternion.LookRotation(aimPoint - _launcher.transform.position, Vector3.forward);

        _targetRotation = _launcher.transform.localRotation;

        _launcher.transform.localRotation = backup;
    }

    public void ResetRotation() {
        _targetRotation = _originalRotation;
    }
}
