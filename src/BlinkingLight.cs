/*
 * Pulses a Light's intensity along an animation curve, scaled by the intensity the light had at
 * Start. A new pulse starts once fixedTime passes the last blink plus blinkDelay.
 */
using UnityEngine;

[RequireComponent (typeof(Light))]
public class BlinkingLight : MonoBehaviour
{
  public AnimationCurve blinkCurve = DefaultCurve;
  public float blinkDelay = 2.0f; // In seconds
  public float blinkSpeed = 1.0f;

  private float _lastBlink = 0.0f;
  private float _animationTime = 1.0f;
  private Light _light;
  private float _baseIntensity;

  private void Start() {
    _light = GetComponent<Light>();
    _baseIntensity = _light.intensity;
  }
  
  private void Update()
  {
    if (Time.fixedTime - _lastBlink > blinkDelay) {
      // _lastBlink is pushed blinkSpeed seconds into the future, so pulses are blinkDelay plus
      // blinkSpeed apart; with the defaults that is 2 + 1 = 3 seconds.
      _lastBlink = Time.fixedTime + blinkSpeed;
      
      _animationTime = 0.0f;
    }
    
    // Curve time runs from 0 to 1, so at blinkSpeed 1 a pulse lasts one second.
    if (_animationTime <= 1.0f) {

      _light.intensity = blinkCurve.Evaluate(_animationTime) * _baseIntensity;
      
      _animationTime += Time.deltaTime * blinkSpeed;
    }
  }

  public static AnimationCurve DefaultCurve {
    get
    {
      // Blink
      AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 0); // Minimum 0
      // Adds a full-intensity peak at 0.2 on a curve that starts and ends at zero; both tangents
      // are effectively zero, which gives a flat top.
      curve.AddKey(new Keyframe(0.2f, 1.0f, Mathf.Tan(Mathf.PI), Mathf.Tan(0)));
      
      return curve;
    }
  }
}
