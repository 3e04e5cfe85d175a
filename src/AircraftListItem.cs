using UnityEngine;

/// <summary>
/// This holds the drone type for one entry in the aircraft carousel.
/// </summary>
public class AircraftListItem : MonoBehaviour {
	
	
	public DroneType droneType;
	public bool isFree = true;
	
	// Use this for initialization
	void Start () {
	
	}
}
