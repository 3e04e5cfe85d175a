/*
 * Moves wheelColliderObject to this object's position every frame, so the collider follows it.
 */
using UnityEngine;

public class RetractableGearTire : MonoBehaviour {

    public GameObject wheelColliderObject;

	void Update () {
        if (wheelColliderObject != null) {
            wheelColliderObject.transform.position = transform.position;
        }
	}
}
