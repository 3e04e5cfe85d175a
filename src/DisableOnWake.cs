using UnityEngine;

public class DisableOnWake : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		// The object is destroyed as soon as it wakes, so it never appears at runtime.
		Destroy(this.gameObject);
	}
}
