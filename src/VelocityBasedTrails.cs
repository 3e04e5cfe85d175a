/*
 * Requires a ParticleEmitter, caches it in Start and keeps a rigidbody reference, a speed
 * threshold and an intensity factor. FxiedUpdate reads the speed of this object's own rigidbody
 * and compares it with startThreshold.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleEmitter))]
public class VelocityBasedTrails : MonoBehaviour {

    public Rigidbody targetRigidbody;

    public float startThreshold = 10;

    public float intensityPerInitSpeed = 10;

    private ParticleEmitter _emitter;

	// Use this for initialization
	void Start () {
        _emitter = GetComponent<ParticleEmitter>();
	}

    void FxiedUpdate() {
        float magnitude = rigidbody.velocity.magnitude;

        if (magnitude < startThreshold) {
        }
    }
}
