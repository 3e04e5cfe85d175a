using UnityEngine;

/// <summary>
/// Empty behaviour. It only gives a scene object a component of this type.
/// </summary>
public class AccelerometerButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
