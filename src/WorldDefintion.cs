/*
 * Scene-level setup that passes this level's spawn point, airports, targets, skybox, fog, ambient
 * light and camera to the game root. It then creates the selected drone and resets it to an
 * airport. When no game root instance exists, it loads scene index 1 instead.
 */
using UnityEngine;

public class WorldDefintion : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if (GameRoot.instance == null) {
			Application.LoadLevel(1);
		} else {
			Debug.Log("WorldDefintion > setup spawn point " + spawnPoint + ", airports: " + airports);
			GameRoot.World.spawnPoint = spawnPoint;
			GameRoot.World.airports = airports;
			GameRoot.World.targets = targets;
			GameRoot.Missions.operationTerrain = this.gameObject;
			
			// Without a skybox material, the current skybox stays in place.
			if (skyboxMaterial != null)
				RenderSettings.skybox = skyboxMaterial;
			
			RenderSettings.fogColor = fogColor;
			RenderSettings.ambientLight = ambientLightColor;
			
			// The follow camera and world data are set before the plane is created and reset to an
			// airport.
			GameRoot.Cameras.ReplaceFollowCamera(mainCamera);
			GameRoot.CreatePlane(GameRoot.Missions.selectedDrone);
			GameRoot.Player.ResetToAirport();
		}
	}
	
	public GameObject spawnPoint;
	public GameObject[] airports;
	public TargetDefintion[] targets;
	
	public Material skyboxMaterial;
	public Color fogColor = Color.white;
	public Color ambientLightColor = Color.white;
	
	public Camera mainCamera; // Use this camera instead of default
}
