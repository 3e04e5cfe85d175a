/*
 * Blows apart the child rigidbodies of this object by applying one impulse explosion from its
 * position at Start.
 */
using UnityEngine;
using System.Collections;

public class ExplosionParts : MonoBehaviour {
	
	public float force = 200.0f;
	public float radius = 10.0f;
	

	// Use this for initialization
	void Start () {
		
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		
		foreach (Rigidbody part in bodies) {
			// An upwards modifier of 2 makes the force act as if the blast were 2 units lower,
			// which lifts the parts.
			part.AddExplosionForce(force, transform.position, radius, 2.0f, ForceMode.Impulse);
		}
		
		
	}
	
	IEnumerator Explode() {
		
		yield return new WaitForSeconds(0.1f);
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		
		foreach (Rigidbody part in bodies) {
			part.AddExplosionForce(force, transform.position, radius, 2.0f, ForceMode.Impulse);
		}

		
	}
	
}
