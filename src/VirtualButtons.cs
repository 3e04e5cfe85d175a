/*
 * Turns four on-screen steering buttons into smoothed elevator and steering inputs, written to
 * GameRoot.Controls every frame. Each axis targets -1, 0 or 1 from the buttons, and the current
 * value eases toward that target.
 */
using UnityEngine;

public class VirtualButtons : MonoBehaviour {
    public SteeringButton _steerLeft;

    public SteeringButton _steerRight;

    public SteeringButton _steerUp;

    public SteeringButton _steerDown;

    public float steeringSensivity = 1;

    private Vector2 _targetSteering = new Vector2();

    private Vector2 _currentSteering = new Vector2();
	
    // Update is called once per frame
    public void Update() {
        // Left takes priority when left and right are both held; up likewise wins over down.
        if (!_steerLeft.isDown && !_steerRight.isDown) {
            _targetSteering.x = 0;
        } else if (_steerLeft.isDown) {
            _targetSteering.x = -1;
        } else if (_steerRight.isDown) {
            _targetSteering.x = 1;
        }

        if (!_steerUp.isDown && !_steerDown.isDown) {
            _targetSteering.y = 0;
        } else if (_steerUp.isDown) {
            _targetSteering.y = 1;
        } else if (_steerDown.isDown) {
            _targetSteering.y = -1;
        }

        // Each frame closes deltaTime × steeringSensivity of the remaining gap. With sensitivity 1
        // at 60 frames per second, about 63% of a sudden change is covered after one second.
        _currentSteering = Vector2.Lerp(_currentSteering, _targetSteering, Time.deltaTime * steeringSensivity);

        DebugHUD.Log("VirtualButtons", _targetSteering.ToString("F2"));

        GameRoot.Controls.elevatorInput = _currentSteering.y;

        GameRoot.Controls.steeringInput = _currentSteering.x;
    }
}
