// The host's code building the two location scenes (2: Desert Storm, 3: Fiji Island) in place of
// Unity scene files. They load additively over the main scene; everything hangs under the
// WorldDefintion object, which MissionManager destroys when the mission ends.
using UnityEngine;

public static class LocationScenes {
	/// <summary>The layer of the ground and runways, which World and the flight model raycast against.</summary>
	public const int TerrainLayer = 8;
	/// <summary>The tag the drones' TargetingSystem looks for; only destroy targets carry it.</summary>
	public const string TargetTag = "Target";

	public static void BuildDesertStorm() {
		WorldDefintion world = CreateWorld("DesertStorm", new Color(0.9f, 0.8f, 0.6f));
		world.airports = new GameObject[] { Runway(world, "Runway", Vector3.zero) };
		world.targets = new TargetDefintion[] {
			FlyThrough(world, "Gate", new Vector3(0f, 60f, 1500f)),
			Target(world, "Camp", "Camp", new Vector3(2000f, 0f, 1000f), 300f),
			Target(world, "Convoy", "Convoy", new Vector3(-1000f, 0f, 4500f), 0f),
			Destroyable(world, "SmallTarget", "Truck", new Vector3(800f, 1.5f, 2000f), new Vector3(4f, 3f, 8f)),
			Destroyable(world, "Bunker", "Bunker", new Vector3(-1500f, 2.5f, 2500f), new Vector3(20f, 5f, 20f)),
		};
	}

	public static void BuildFijiIsland() {
		WorldDefintion world = CreateWorld("FijiIsland", new Color(0.7f, 0.85f, 1f));
		world.airports = new GameObject[] {
			Runway(world, "Runway", Vector3.zero),
			Runway(world, "Airstrip", new Vector3(3000f, 0f, 2500f)),
		};
		world.targets = new TargetDefintion[] {
			FlyThrough(world, "Gate", new Vector3(-300f, 50f, 1800f)),
			Target(world, "Camp", "Camp", new Vector3(-2200f, 0f, 1500f), 300f),
			Target(world, "Convoy", "Convoy", new Vector3(1500f, 0f, 5000f), 0f),
			Destroyable(world, "SmallTarget", "Boat", new Vector3(-1200f, 1.5f, 2800f), new Vector3(4f, 3f, 10f)),
			Destroyable(world, "Bunker", "Bunker", new Vector3(2500f, 2.5f, 3500f), new Vector3(20f, 5f, 20f)),
		};
	}

	/// <summary>
	/// The location's root with its WorldDefintion, a flat ground, the spawn point at the south end
	/// of the runway at the origin (facing north, +z), a blinking runway light and the follow camera.
	/// </summary>
	private static WorldDefintion CreateWorld(string name, Color fog) {
		GameObject root = new GameObject(name);
		WorldDefintion world = root.AddComponent<WorldDefintion>();
		world.fogColor = fog;

		GameObject terrain = Child(root, "Terrain", new Vector3(0f, -0.5f, 0f));
		terrain.layer = TerrainLayer;
		terrain.AddComponent<BoxCollider>().size = new Vector3(20000f, 1f, 20000f);

		world.spawnPoint = Child(root, "SpawnPoint", new Vector3(0f, 0.5f, -450f));

		GameObject light = Child(root, "RunwayLight", new Vector3(25f, 3f, -500f));
		light.AddComponent<Light>().color = Color.red;
		light.AddComponent<BlinkingLight>();

		Camera camera = Child(root, "Main Camera", new Vector3(0f, 100f, -450f)).AddComponent<Camera>();
		camera.farClipPlane = 10000f;
		world.mainCamera = camera;
		return world;
	}

	private static GameObject Child(WorldDefintion world, string name, Vector3 position) {
		return Child(world.gameObject, name, position);
	}

	private static GameObject Child(GameObject parent, string name, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>A 40 x 1000 m runway along z, its top at y 0.5, on the terrain layer.</summary>
	private static GameObject Runway(WorldDefintion world, string name, Vector3 center) {
		GameObject runway = Child(world, name, center);
		runway.layer = TerrainLayer;
		runway.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 1000f);
		return runway;
	}

	/// <summary>A photo or locate target; floatParam is the photo task's activation radius.</summary>
	private static TargetDefintion Target(WorldDefintion world, string targetType, string name, Vector3 position, float floatParam) {
		TargetDefintion target = Child(world, name, position).AddComponent<TargetDefintion>();
		target.targetType = targetType;
		target.floatParam = floatParam;
		return target;
	}

	/// <summary>A gate to fly through: a trigger box 80 m wide and 60 m high.</summary>
	private static TargetDefintion FlyThrough(WorldDefintion world, string targetType, Vector3 position) {
		TargetDefintion target = Target(world, targetType, "gate", position, 0f);
		BoxCollider trigger = target.gameObject.AddComponent<BoxCollider>();
		trigger.size = new Vector3(80f, 60f, 10f);
		trigger.isTrigger = true;
		return target;
	}

	/// <summary>A destroy target: tagged for the targeting system, linked to its own DamageManager.</summary>
	private static TargetDefintion Destroyable(WorldDefintion world, string targetType, string name, Vector3 position, Vector3 size) {
		TargetDefintion target = Target(world, targetType, name, position, 0f);
		target.gameObject.tag = TargetTag;
		target.gameObject.AddComponent<BoxCollider>().size = size;
		target.linkedObject = target.gameObject;
		target.gameObject.AddComponent<DamageManager>();
		return target;
	}
}
