using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The flight-sim and weapons stand-ins: what the game's take-off, landing, crash and destroy rules rely on.</summary>
public class FlightTests : EngineTest {
	Rigidbody body;
	UFSProxy proxy;

	/// <summary>A terrain box with its top at y 0 (layer 8) and an Aircraft at the height and velocity given.</summary>
	void Fly(float height, Vector3 velocity, float pitch = 0f) {
		Engine.Build(() => {
			GameObject ground = new GameObject("Ground");
			ground.layer = 8;
			ground.AddComponent<BoxCollider>().size = new Vector3(20000f, 10f, 20000f);
			ground.transform.position = new Vector3(0f, -5f, 0f);
			GameObject plane = new GameObject("Plane");
			plane.transform.position = new Vector3(0f, height, 0f);
			plane.transform.rotation = Quaternion.Euler(-pitch, 0f, 0f);
			body = plane.AddComponent<Rigidbody>();
			body.velocity = velocity;
			proxy = plane.AddComponent<UFSProxy>();
			plane.AddComponent<Aircraft>();
		});
		proxy.engineIginition = false;
		proxy.wheelBrake = true;
	}

	float Y { get { return body.transform.position.y; } }

	/// <summary>Runs fixed steps; returns the largest velocity change of one step, which PlayerUFS reads as a crash.</summary>
	float Steps(float seconds, float minY = float.MinValue) {
		float largest = 0f;
		for (int i = 0; i < seconds / 0.02f; i++) {
			Vector3 before = body.velocity;
			Engine.Frame();
			largest = Mathf.Max(largest, (body.velocity - before).magnitude);
			Assert.True(Y >= minY - 1e-3f, "sank to " + Y);
		}
		return largest;
	}

	[Fact]
	public void TakesOffFromTheRunwayUnderThrottleAndClimbs() {
		Fly(1f, Vector3.zero);
		proxy.throttle = 1f;
		proxy.engineIginition = true;
		proxy.wheelBrake = false;
		float liftOff = 0f;
		for (int i = 0; i < 1000 && liftOff == 0f; i++) {
			Steps(0.02f, 1f);
			if (Y > 1.01f) liftOff = Time.fixedTime;
		}
		Assert.InRange(liftOff, 8f, 20f);
		Assert.True(body.velocity.z > 25f);
		Steps(10f, 1f);
		Assert.True(Y > 20f && body.velocity.y > 2f, "height " + Y + ", climb " + body.velocity.y);
	}

	[Fact]
	public void NoThrustOnTheGroundWithoutIgnition() {
		Fly(1f, Vector3.zero);
		proxy.throttle = 1f;
		proxy.wheelBrake = false;
		Steps(5f, 1f);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	[Fact]
	public void BrakesToAStopOnTheGround() {
		Fly(1f, new Vector3(0f, 0f, 25f));
		Steps(10f, 1f);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(1f, Y, 3);
	}

	[Fact]
	public void LosesLiftWhenSlow() {
		Fly(300f, new Vector3(0f, 0f, 50f));
		proxy.throttle = 1f;
		proxy.engineIginition = true;
		Steps(3f);
		Assert.InRange(Y, 295f, 305f);

		Engine.Reset();
		Fly(300f, new Vector3(0f, 0f, 12f));
		Steps(3f);
		Assert.True(Y < 280f && body.velocity.y < -8f, "height " + Y + ", sink " + body.velocity.y);
	}

	[Fact]
	public void GentleTouchdownRollsOutUprightWithSmallVelocityChanges() {
		Fly(20f, Quaternion.Euler(4f, 0f, 0f) * Vector3.forward * 40f, -4f);
		float largest = Steps(25f, 1f);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.True(body.transform.up.y > 0.99f);
		Assert.True(largest < 5f, "velocity change " + largest);
	}

	[Fact]
	public void DiveIntoTheGroundEndsAtRestUpsideDown() {
		Fly(30f, Quaternion.Euler(30f, 0f, 0f) * Vector3.forward * 40f, -30f);
		proxy.throttle = 1f;
		proxy.engineIginition = true;
		proxy.wheelBrake = false;
		Steps(6f, 1f);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.True(body.transform.up.y < -0.9f);
	}

	DamageManager Target(string name, Vector3 position, int hp) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
		DamageManager damage = go.AddComponent<DamageManager>();
		damage.HP = hp;
		return damage;
	}

	WeaponLauncher Launcher(int ammo, float reload) {
		WeaponLauncher launcher = new GameObject("Launcher").AddComponent<WeaponLauncher>();
		launcher.Ammo = ammo;
		launcher.Damage = 100;
		launcher.Distance = 500f;
		launcher.ReloadTime = reload;
		return launcher;
	}

	[Fact]
	public void LauncherSpendsAmmoOnTheTargetAndRefillsAfterReload() {
		WeaponLauncher launcher = null;
		DamageManager target = null, ahead = null;
		Engine.Build(() => {
			launcher = Launcher(2, 3f);
			target = Target("Target", new Vector3(300f, 0f, 0f), 250);
			ahead = Target("Ahead", new Vector3(0f, 0f, 100f), 250);
		});
		launcher.Target = target.gameObject;
		for (int i = 0; i < 3; i++) launcher.Shoot();
		Assert.Equal(0, launcher.Ammo);
		Assert.Equal(50, target.HP);
		Assert.Equal(250, ahead.HP);
		Engine.Run(2.5f);
		Assert.Equal(0, launcher.Ammo);
		Engine.Run(1f);
		Assert.Equal(2, launcher.Ammo);

		launcher.Target = null;
		launcher.Shoot();
		Assert.Equal(150, ahead.HP);
		Assert.Equal(50, target.HP);
	}

	[Fact]
	public void ShotWithoutTargetHitsOnlyTheFirstColliderAheadWithinRange() {
		WeaponLauncher launcher = null;
		DamageManager near = null, far = null, behind = null;
		Engine.Build(() => {
			launcher = Launcher(3, 5f);
			far = Target("Far", new Vector3(0f, 0f, 300f), 100);
			near = Target("Near", new Vector3(0f, 0f, 100f), 100);
			behind = Target("Behind", new Vector3(0f, 0f, -100f), 100);
		});
		launcher.Shoot();
		Assert.Equal(0, near.HP);
		Assert.Equal(100, far.HP);
		Assert.Equal(100, behind.HP);
		launcher.transform.position = new Vector3(0f, 0f, -700f);
		launcher.Shoot();
		Assert.Equal(100, behind.HP);
	}

	[Fact]
	public void DamageManagerRaisesOnBombEventOnceWhenHpReachesZero() {
		WeaponLauncher launcher = null;
		DamageManager target = null;
		Engine.Build(() => {
			launcher = Launcher(5, 5f);
			target = Target("Target", new Vector3(0f, 0f, 50f), 150);
		});
		List<GameObject> bombed = new List<GameObject>();
		target.OnBombEvent += bombed.Add;
		launcher.Target = target.gameObject;
		launcher.Shoot();
		Assert.Empty(bombed);
		for (int i = 0; i < 3; i++) launcher.Shoot();
		Assert.Equal(new[] { target.gameObject }, bombed);
		Assert.Equal(0, target.HP);
	}
}
