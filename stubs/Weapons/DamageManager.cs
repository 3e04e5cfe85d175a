// Stand-in for the weapons plug-in's DamageManager: hit points that damage takes away, raising OnBombEvent once when they reach 0.
using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public delegate void BombEvent(GameObject gameObject);

	public event BombEvent OnBombEvent;

	public int HP = 100;

	bool _destroyed;

	/// <summary>
	/// HP stops at 0; the event is raised on the hit that gets there, and later hits do nothing.
	/// </summary>
	public void ApplyDamage(int damage)
	{
		if (_destroyed)
			return;

		HP = Mathf.Max(HP - damage, 0);
		Debug.Log("DamageManager > " + name + " takes " + damage + ", HP " + HP);

		if (HP == 0)
		{
			_destroyed = true;
			if (OnBombEvent != null)
				OnBombEvent(gameObject);
		}
	}
}
