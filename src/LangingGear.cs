using UnityEngine;

/// <summary>
/// This component does nothing and has no fields or behaviour.
/// </summary>
public class LangingGear : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
