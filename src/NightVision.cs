/*
 * Sets the scene's ambient light to the night-vision tint while enabled, and restores the color
 * captured at enable time when disabled.
 */
using UnityEngine;

public class NightVision : MonoBehaviour
{
	private Color _originalColor;
	public Color _nightvisionColor = new Color(0.5f, 0.5f, 1f, 1f);
	
	void OnEnable() {
		_originalColor = RenderSettings.ambientLight;
		RenderSettings.ambientLight = _nightvisionColor;
	}
	
	void OnDisable() {
		RenderSettings.ambientLight = _originalColor;
	}
}
