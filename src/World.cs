/*
 * Scene helper that holds the spawn point, airports and targets, and tracks the effects spawned
 * during a mission. CreatePlane instantiates a drone prefab from Resources. The effect helpers
 * record each instance so Reset can destroy them along with the player plane. Airport checks use
 * collider bounds in the XZ plane. The ground raycast result is cached until the next FixedUpdate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class World : MonoBehaviour {
	
	// scene objects
	[HideInInspector]public GameObject spawnPoint;
	[HideInInspector]public GameObject[] airports;
	[HideInInspector]public TargetDefintion[] targets;
	
	// object references
	public LayerMask terrainLayers;
	
	// misc
	private List<GameObject> _tempObjects;
	/// <summary>
	/// -1 means no cached value; FixedUpdate clears it every physics step.
	/// </summary>
	private float savedDistanceToGround = -1;
	
	
	private void Start() {
		_tempObjects = new List<GameObject>();
	}
	
	/// <summary>
	/// The first airport, or null when the array is empty.
	/// </summary>
	public GameObject defaultAirport {
		get {
			if (airports.Length == 0) return null;
			return airports[0];
		}
	}
	
	private void FixedUpdate() {
		savedDistanceToGround = -1;
	}
	
	/// <summary>
	/// Returns null for a drone type with no prefab case. Otherwise it returns the new PlayerUFS
	/// without assigning it to GameRoot.
	/// </summary>
	public PlayerUFS CreatePlane(DroneType drone) {
		Debug.Log("GameRoot > create plane " + drone);
		GameObject newPlaneObj = null;
		
		switch (drone) {
			
		case DroneType.GlobalHawk:
			newPlaneObj = GameObject.Instantiate(Resources.Load("drones_new/RQ-4 Global Hawk")) as GameObject;
			break;
			
		case DroneType.Predator:
			newPlaneObj = GameObject.Instantiate(Resources.Load("drones_new/MQ-1 Predator")) as GameObject;
			break;
			
		case DroneType.Reaper:
			newPlaneObj = GameObject.Instantiate(Resources.Load("drones_new/MQ-9 Reaper")) as GameObject;
			break;
		
		case DroneType.X47:
			newPlaneObj = GameObject.Instantiate(Resources.Load("drones_new/X47-B")) as GameObject;
			break;
			
		case DroneType.AGM158:
			newPlaneObj = GameObject.Instantiate(Resources.Load("drones_pro/AGM158")) as GameObject;
			break;
			
		default:
			Debug.LogError("GameRoot > create place failed, drone type not implemented (" + drone + ")");
			return null;
		}
		
		newPlaneObj.SetActive(true);
		PlayerUFS plane = newPlaneObj.GetComponent<PlayerUFS>();
		Debug.Log("GameRoot > new player object : " + GameRoot.instance.player);
		return plane;
	}
	
	
	/// <summary>
	/// Destroys the player plane and every tracked effect, then nulls the scene references. It
	/// needs Start to have created _tempObjects.
	/// </summary>
	public void Reset() {
		PlayerUFS playerPlane = GameRoot.Player;
		if (playerPlane != null) {
			GameObject.Destroy(playerPlane.gameObject);
		}
		
		GameRoot.instance.player = null;
		
		foreach (GameObject go in _tempObjects) {
			if (go != null && go.gameObject != null) {
				GameObject.Destroy(go.gameObject);
			}
		}
		_tempObjects.Clear();
		
		airports = null;
		targets = null;
		spawnPoint = null;
	}
	
	
	public GameObject AddPlaneExplosion(Vector3 explosionPoint) {
		GameObject exp;
		if (GameRoot.Player.customExplosion == null) {
			exp = GameObject.Instantiate(Resources.Load("fx/PlaneExplosion")) as GameObject;
		} else {
			exp = GameObject.Instantiate(GameRoot.Player.customExplosion) as GameObject;
		}
	
		exp.transform.position = explosionPoint;
		_tempObjects.Add(exp);
		return exp;
	}
	
	public GameObject AddVillageExplosion(Vector3 explosionPoint) {
		GameObject exp = GameObject.Instantiate(Resources.Load("fx/VillageExplosion")) as GameObject;
	
		exp.transform.position = explosionPoint;
		_tempObjects.Add(exp);
		return exp;
	}
	
	public GameObject AddPlaneSmoke(Vector3 smokePoint) {
		GameObject smoke = GameObject.Instantiate(Resources.Load("fx/PlaneSmoke")) as GameObject;
		smoke.transform.position = smokePoint;
		_tempObjects.Add(smoke);
		return smoke;
	}
	
	public bool CheckValidAirport(Vector3 position) {
		return CheckValidAirport(position, 0);
	}
	
	/// <summary>
	/// Tests only X and Z against runway bounds widened by precision on each side. With bounds x
	/// 0..100 and precision 5, x = 103 still counts; height is ignored.
	/// </summary>
	public bool CheckValidAirport(Vector3 position, float precision) {
		foreach (GameObject airport in airports) {
			Bounds runwayBounds = airport.collider.bounds;
			
			if (position.x >= runwayBounds.min.x - precision && position.x <= runwayBounds.max.x + precision) {
				if (position.z >= runwayBounds.min.z - precision && position.z <= runwayBounds.max.z + precision) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Takes the nearest of the default runway's centre and its two bounding corners, measured from
	/// the player.
	/// </summary>
	public float GetDistanceToAirport() {
		Vector3 pos = GameRoot.Player.position;
		Bounds runwayBounds = defaultAirport.collider.bounds;
		return Math.Min(
			Vector3.Distance(runwayBounds.center, pos),
			Math.Min(
				Vector3.Distance(runwayBounds.min, pos),
				Vector3.Distance(runwayBounds.max, pos)
				)
			);
	}
	
	/// <summary>
	/// Only the first call in a physics step casts the ray, down to 10000 units on terrainLayers.
	/// Later calls in that step return the same result, even for another position. If nothing is
	/// hit, -1 is returned and the next call casts again.
	/// </summary>
	public float GetDistanceToGround(Vector3 position) {
		RaycastHit hit;
		if (savedDistanceToGround == -1 && Physics.Raycast(position, Vector3.down, out hit, 10000.0f, terrainLayers)) {
			savedDistanceToGround = hit.distance;
		}
		return savedDistanceToGround;
	}
	
	/// <summary>
	/// Picks at random among unpicked targets whose type matches, ignoring case, or returns null if
	/// there are none. It does not mark the chosen target as picked.
	/// </summary>
	public TargetDefintion PickTarget(string targetType) {
		List<TargetDefintion> result = new List<TargetDefintion>();
		foreach (TargetDefintion target in targets) {
			if (!target.picked && target.targetType.Equals(targetType, StringComparison.OrdinalIgnoreCase)) {
				result.Add(target);
			}
		}
		
		if (result.Count == 0) {
			return null;
		}
		
		int idx = UnityEngine.Random.Range(0, result.Count);
		return result[idx];
	}
	
	public void ResetPickedTargets() {
		foreach (TargetDefintion target in targets) {
			target.picked = false;
		}
	}
	
	/// <summary>
	/// Maps the location to a build index (DesertStorm 2, FijiIsland 3, any other 1) and loads that
	/// scene on top of the current one.
	/// </summary>
	public void LoadSelectedLevel() {
		LocationType selectedLocation = GameRoot.Missions.selectedLocation;
		int lvl = 1;
		switch (selectedLocation) {
		case LocationType.DesertStorm:
			lvl = 2;
			break;
			
		case LocationType.FijiIsland:
			lvl = 3;
			break;
		}
		Application.LoadLevelAdditive(lvl);
	}
}
