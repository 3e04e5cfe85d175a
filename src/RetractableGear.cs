/*
 * Animates one landing gear and its covers between the rotation the gear has at Start, taken as
 * open, and the local rotation of closedRotation. CloseGear and OpenGear start a transition by
 * setting the state and zeroing _animationTime. Update advances that time by animationSpeed per
 * second, clamps it at 1 and ends the transition there. Holding key 8 or 9 also triggers these
 * calls.
 */
using UnityEngine;

public class RetractableGear : MonoBehaviour {
    public Transform closedRotation;

    public float animationSpeed = 1;

    public AnimationCurve openCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public AnimationCurve closeCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private Quaternion _openedRotation;

    private GearState _state;

    private float _animationTime;

    public RetractableGearCover[] covers;

    // Use this for initialization
    void Start() {
        _openedRotation = transform.localRotation;

        _state = GearState.Opened;
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKey(KeyCode.Alpha8)) {
            CloseGear();
        }

        if (Input.GetKey(KeyCode.Alpha9)) {
            OpenGear();
        }

        if (_state == GearState.Closing) {

            _animationTime += Time.deltaTime * animationSpeed;

            if (_animationTime > 1) {
                _animationTime = 1;
            }

            // Lerp starts from the current rotation each frame, so the gear moves ahead of the
            // curve value alone. Once the curve reaches 1 the gear sits exactly on the target.
            transform.localRotation = Quaternion.Lerp(transform.localRotation, closedRotation.localRotation, closeCurve.Evaluate(_animationTime));

            foreach (var cover in covers) {
                // While closing, covers follow their closeCurve forward.
                cover.Animate(cover.closeCurve.Evaluate(_animationTime));
            }

            if (_animationTime >= 1) {
                Debug.Log("Gear [" + name + "] closed");

                _state = GearState.Closed;
            }
        }
        else if (_state == GearState.Openning) {
            _animationTime += Time.deltaTime * animationSpeed;

            if (_animationTime > 1) {
                _animationTime = 1;
            }

            transform.localRotation = Quaternion.Lerp(transform.localRotation, _openedRotation, openCurve.Evaluate(_animationTime));

            foreach (var cover in covers) {
                // While opening, the cover curve gets 1 - time, so a cover driven toward its end
                // rotation while closing returns toward its start.
                cover.Animate(cover.openCurve.Evaluate(1 - _animationTime));
            }

            if (_animationTime >= 1) {
                Debug.Log("Gear [" + name + "] opened");

                _state = GearState.Opened;
            }
        }
    }

    public void CloseGear() {
        // Ignored when already closed or closing. Reversing mid-animation restarts the time at 0
        // but continues from the gear's current rotation.
        if (_state != GearState.Closed && _state != GearState.Closing) {
            Debug.Log("Gear [" + name + "] is closing");

            _state = GearState.Closing;

            _animationTime = 0;
        }
    }

    public void OpenGear() {
        if (_state != GearState.Opened && _state != GearState.Openning) {
            Debug.Log("Gear [" + name + "] is openning");

            _state = GearState.Openning;

            _animationTime = 0;
        }
    }

    private enum GearState {
        Opened,
        Openning,
        Closed,
        Closing
    }
}
