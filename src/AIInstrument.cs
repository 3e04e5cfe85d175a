/*
 * Drives an attitude indicator: each frame it reads a pitch and roll pair, either from the
 * low-pass-filtered accelerometer or from the player's AI vector. It then shifts the fill
 * texture's shader offset by the pitch and rotates the fill by the roll.
 */
using UnityEngine;

public class AIInstrument : MonoBehaviour {
	public enum Target {
		Player,
		Accelerometer
	}
	
	private const float RollAngle = 90f;
	
	public UITexture fill;
	public Target inputTarget = Target.Accelerometer;
	private Material fillMaterial;
	
	private void Start() {
		fillMaterial = fill.GetComponent<UITexture>().material;
	}
	
	private void Update() {
		Vector3 euler = Vector3.zero;
		if (inputTarget == Target.Accelerometer) {
			var accelerometerVector = Accelerometer.LowPassFilterAccelerometer();
			// Accelerometer x becomes roll (z), and negated z becomes pitch (x).
			euler.z = accelerometerVector.x;
			euler.x = -accelerometerVector.z;
		}else if (inputTarget == Target.Player) {
			euler = GameRoot.Player.GetAIVector();
		}
		
		fillMaterial.SetFloat("_OffsetY", Mathf.Clamp( euler.x, -1f, 1f ) );
		// Roll is clamped to [-1, 1] and scaled by RollAngle, so a roll value of 0.5 turns the
		// fill by -45 degrees.
		fill.transform.rotation = Quaternion.Euler( 0f, 0f, Mathf.Clamp(-euler.z, -1f, 1f) * RollAngle);
	}
}
