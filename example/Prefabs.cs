// The host's code building, in place of Unity prefab assets, the drones and effects the scripts
// load with Resources.Load.
using UnityEngine;

/// <summary>
/// The prefabs the scripts load with Resources.Load, built in code: the five drones
/// World.CreatePlane instantiates and the effects World adds. Register runs once at host start.
/// </summary>
public static class Prefabs {
	public static void Register() {
		// name, span/height/length (m), mass (kg), lift-off and top speed (m/s), thrust (m/s²),
		// gear height (m), missile launchers × missiles each, machine gun
		Drone("drones_new/MQ-1 Predator", new Vector3(15f, 2f, 8f), 1000f, 30f, 60f, 3.5f, 1f, 2, 1, false);
		Drone("drones_new/MQ-9 Reaper", new Vector3(20f, 2.5f, 11f), 4700f, 35f, 80f, 4.5f, 1.2f, 2, 2, true);
		Drone("drones_new/RQ-4 Global Hawk", new Vector3(40f, 4.5f, 14.5f), 14600f, 40f, 95f, 5f, 1.5f, 2, 1, false);
		Drone("drones_new/X47-B", new Vector3(19f, 3f, 12f), 20000f, 45f, 120f, 5.5f, 1.5f, 2, 2, true);
		Drone("drones_pro/AGM158", new Vector3(2.7f, 0.5f, 4.3f), 1000f, 45f, 130f, 6f, 0.8f, 1, 2, false);

		Engine.Build(() => Resources.Register("fx/PlaneExplosion", PlaneExplosion()));
		Engine.Build(() => Resources.Register("fx/PlaneSmoke", Effect("PlaneSmoke")));
		Engine.Build(() => Resources.Register("fx/VillageExplosion", Effect("VillageExplosion")));
	}

	static void Drone(string path, Vector3 size, float mass, float liftOffSpeed, float maxSpeed, float thrust,
			float gearHeight, int launchers, int missiles, bool machineGun) {
		Engine.Build(() => {
			GameObject root = new GameObject(path.Substring(path.IndexOf('/') + 1));
			BoxCollider box = root.AddComponent<BoxCollider>();
			box.size = size;
			Rigidbody body = root.AddComponent<Rigidbody>();
			body.mass = mass;
			body.useGravity = false;

			Aircraft aircraft = root.AddComponent<Aircraft>();
			aircraft.liftOffSpeed = liftOffSpeed;
			aircraft.maxSpeed = maxSpeed;
			aircraft.thrust = thrust;
			aircraft.gearHeight = gearHeight;
			aircraft.groundLayers = 1 << LocationScenes.TerrainLayer;

			// PlayerUFS brings its AudioSource and UFSProxy; the Aircraft before it steps first.
			PlayerUFS player = root.AddComponent<PlayerUFS>();
			player.cameraOffset = new Vector3(0f, 2f + size.x * 0.1f, -(size.z + size.x * 0.5f));

			TargetingSystem targeting = root.AddComponent<TargetingSystem>();
			targeting.targetTags = new string[] { LocationScenes.TargetTag };

			player.missileLaunchers = new ReloadableWeaponLauncher[launchers];
			for (int i = 0; i < launchers; i++) {
				float side = launchers == 1 ? 0f : (i == 0 ? -1f : 1f);
				GameObject launcher = Child(root, "MissileLauncher" + (i + 1), new Vector3(side * size.x * 0.25f, -size.y * 0.3f, 0f));
				WeaponLauncher weapon = launcher.AddComponent<WeaponLauncher>();
				weapon.Ammo = missiles;
				weapon.Damage = 100;
				weapon.Distance = 1500f;
				weapon.ReloadTime = 10f;
				ReloadableWeaponLauncher reloadable = launcher.AddComponent<ReloadableWeaponLauncher>();
				reloadable.bullets = new GameObject[missiles];
				for (int m = 0; m < missiles; m++) {
					reloadable.bullets[m] = Child(launcher, "Missile" + (m + 1), new Vector3(0f, -0.3f * m, 0f));
				}
				player.missileLaunchers[i] = reloadable;
			}

			player.hasMachinegun = machineGun;
			if (machineGun) {
				GameObject gun = Child(root, "MachineGun", new Vector3(0f, -size.y * 0.5f, size.z * 0.4f));
				WeaponLauncher weapon = gun.AddComponent<WeaponLauncher>();
				weapon.Ammo = 500;
				weapon.Damage = 2;
				weapon.Distance = 800f;
				weapon.ReloadTime = 5f;
				ReloadableWeaponLauncher reloadable = gun.AddComponent<ReloadableWeaponLauncher>();
				reloadable.bullets = new GameObject[0];
				reloadable.allowRotation = true;
				player.machineGun = reloadable;
			}

			player.gears = new RetractableGear[] {
				Gear(root, "GearFront", new Vector3(0f, -gearHeight * 0.5f, size.z * 0.35f), gearHeight),
				Gear(root, "GearLeft", new Vector3(-size.x * 0.1f, -gearHeight * 0.5f, -size.z * 0.05f), gearHeight),
				Gear(root, "GearRight", new Vector3(size.x * 0.1f, -gearHeight * 0.5f, -size.z * 0.05f), gearHeight)
			};

			player.trails = new ParticleSystem[] {
				Trail(root, "TrailLeft", new Vector3(-size.x * 0.5f, 0f, 0f), body),
				Trail(root, "TrailRight", new Vector3(size.x * 0.5f, 0f, 0f), body)
			};

			Resources.Register(path, root);
		});
	}

	/// <summary>
	/// A leg that folds forward into the fuselage, its door and its tire; the tire keeps a
	/// wheel-collider object on its position.
	/// </summary>
	static RetractableGear Gear(GameObject root, string name, Vector3 position, float height) {
		GameObject leg = Child(root, name, position);
		GameObject closed = Child(root, name + "Closed", position);
		closed.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		GameObject door = Child(root, name + "Door", position + new Vector3(0f, height * 0.5f, 0f));
		RetractableGearCover cover = door.AddComponent<RetractableGearCover>();
		cover.rotation = new Vector3(0f, 0f, 90f);

		GameObject tire = Child(leg, "Tire", new Vector3(0f, -height * 0.5f, 0f));
		tire.AddComponent<RetractableGearTire>().wheelColliderObject = Child(root, name + "Wheel", position + new Vector3(0f, -height * 0.5f, 0f));

		RetractableGear gear = leg.AddComponent<RetractableGear>();
		gear.closedRotation = closed.transform;
		gear.covers = new RetractableGearCover[] { cover };
		return gear;
	}

	/// <summary>A wing-tip trail, off until PlayerUFS starts it when the drone is handed over.</summary>
	static ParticleSystem Trail(GameObject root, string name, Vector3 position, Rigidbody body) {
		GameObject trail = Child(root, name, position);
		ParticleSystem particles = trail.AddComponent<ParticleSystem>();
		trail.AddComponent<VelocityBasedTrails>().targetRigidbody = body;
		trail.SetActive(false);
		return particles;
	}

	/// <summary>Fire, sound and four pieces of wreck that ExplosionParts throws out.</summary>
	static GameObject PlaneExplosion() {
		GameObject root = Effect("PlaneExplosion");
		root.AddComponent<ExplosionParts>();
		for (int i = 0; i < 4; i++) {
			GameObject part = Child(root, "Part" + (i + 1), new Vector3(i % 2 == 0 ? -1f : 1f, 0f, i < 2 ? -1f : 1f));
			part.AddComponent<Rigidbody>().mass = 20f;
		}
		return root;
	}

	static GameObject Effect(string name) {
		GameObject root = new GameObject(name);
		root.AddComponent<ParticleSystem>();
		root.AddComponent<AudioSource>();
		return root;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
