/*
 * Rotates a gear cover between its rotation at Start and the local Euler rotation in rotation:
 * Animate(0) gives the start and Animate(1) the end. RetractableGear supplies the value from this
 * cover's curves.
 */
using UnityEngine;

public class RetractableGearCover : MonoBehaviour {
    public Vector3 rotation;

    public AnimationCurve openCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public AnimationCurve closeCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private Quaternion _startRotation;

    private Quaternion _endRotation;

    // Use this for initialization
    void Start() {
        _startRotation = transform.localRotation;

        // The end rotation is absolute in local space, not an offset from the start.
        _endRotation = Quaternion.Euler(rotation);
    }

    public void Animate(float time) {
        transform.localRotation = Quaternion.Lerp(_startRotation, _endRotation, time);
    }
}
