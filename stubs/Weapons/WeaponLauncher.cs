// Stand-in for the weapons plug-in's WeaponLauncher: each shot spends a round and hits at once (the locked Target, else the first collider ahead within range); an empty launcher reloads.
using System.Collections;
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public int Ammo = 10;
	public int Damage = 100;

	/// <summary>
	/// Range in metres of a shot without a Target.
	/// </summary>
	public float Distance = 1000f;

	/// <summary>
	/// Seconds after the last round until the launcher is full again.
	/// </summary>
	public float ReloadTime = 5f;

	public GameObject Target;

	int _capacity;

	void Awake()
	{
		// A reload fills the launcher back to the rounds it started with.
		_capacity = Ammo;
	}

	/// <summary>
	/// Does nothing without ammo. A shot that hits something without a DamageManager (the ground,
	/// or no target at all) only spends the round.
	/// </summary>
	public void Shoot()
	{
		if (Ammo <= 0)
			return;

		Ammo--;

		DamageManager damageManager = Target != null ? Target.GetComponent<DamageManager>() : FirstAhead();
		if (damageManager != null)
			damageManager.ApplyDamage(Damage);

		if (Ammo == 0)
			StartCoroutine(Reload());
	}

	IEnumerator Reload()
	{
		yield return new WaitForSeconds(ReloadTime);
		Ammo = _capacity;
		Debug.Log("WeaponLauncher > " + name + " reloaded, " + Ammo);
	}

	/// <summary>
	/// The DamageManager of the nearest solid collider along the launcher's forward axis, on the
	/// collider's object or a parent; the launcher's own aircraft and triggers are passed through.
	/// </summary>
	DamageManager FirstAhead()
	{
		foreach (RaycastHit hit in Physics.RaycastAll(transform.position, transform.forward, Distance))
		{
			if (hit.collider.isTrigger || hit.transform.root == transform.root)
				continue;

			for (Transform t = hit.transform; t != null; t = t.parent)
			{
				DamageManager damageManager = t.GetComponent<DamageManager>();
				if (damageManager != null)
					return damageManager;
			}
			return null;
		}
		return null;
	}
}
