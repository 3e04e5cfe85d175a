/*
 * Recalibrates the accelerometer whenever this widget is clicked.
 */
using UnityEngine;

public class CalibrateButton : MonoBehaviour {
	private void OnClick() {
		Accelerometer.Calibrate();
	}
}
