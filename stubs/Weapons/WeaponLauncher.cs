// Stand-in for the weapons plug-in's WeaponLauncher: each shot spends one round and, with a target that has a DamageManager, deals Damage to it.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public int Ammo = 10;
	public int Damage = 100;
	public GameObject Target;

	/// <summary>
	/// Does nothing without ammo; a shot without a target (or at one without a DamageManager) only
	/// spends the round.
	/// </summary>
	public void Shoot()
	{
		if (Ammo <= 0)
			return;

		Ammo--;

		if (Target != null)
		{
			DamageManager damageManager = Target.GetComponent<DamageManager>();
			if (damageManager != null)
				damageManager.ApplyDamage(Damage);
		}
	}
}
