using UnityEngine;

/// <summary>
/// Has no state or behaviour; both Unity callbacks are empty.
/// </summary>
public class AlertBounds : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
