/*
 * Runs a destroy objective against a target picked by type. The constructor resolves the target
 * and caches the DamageManager on its linked object. Activate shows the hint and a primary target
 * frame and subscribes to the manager's bomb event. That event completes the task, while
 * UpdateTask refreshes a distance hint about once per second, and Deactivate undoes the
 * subscription and the frame.
 */
using UnityEngine;

public class BombTask : TaskBase {
	private float _lastTimeCheckedMissiles;
	private TargetFrame _frame;
	TargetDefintion _targetDef;
	DamageManager _damageObj;
	/// <summary>
	/// Time.fixedTime of the last distance refresh; Activate zeroes it, so the first update after
	/// activation refreshes at once.
	/// </summary>
	float _lastDistanceUpdate;

	public BombTask(string targetType)
	{
		_targetDef = GameRoot.World.PickTarget(targetType);
		Debug.Log("BombTask > pick target: " + targetType + ", result: " + _targetDef);
		target = _targetDef.transform.position;

		_damageObj = _targetDef.linkedObject.GetComponent<DamageManager>();

		if (_damageObj != null)
		{
		}
	}

	public override void Activate()
	{
		GameRoot.ShowHint(Strings.BombHint);
		_frame = GameRoot.Gui.ShowTargetFrame(_targetDef);

		_frame.SetPrimary();

		_complete = false;
		// This handler must be removed in Deactivate, or it stays attached to the damage manager
		// after the task ends.
		_damageObj.OnBombEvent += HandleOnBombEvent;
		_lastDistanceUpdate = 0;

		base.Activate();
	}

	void HandleOnBombEvent (GameObject gameObject)
	{
		_complete = true;
		GameRoot.ShowHint(Strings.TargetDestroyed);

	}
	
	public override bool UpdateTask ()
	{
		if (Time.fixedTime - _lastDistanceUpdate > 1.0f)
		{
			float dist = Vector3.Distance(GameRoot.Player.position, _targetDef.linkedObject.transform.position);

			string strDist = string.Empty;

			// Example: 3200 m shows "3.2 km", and 850 m shows "850 m"; exactly 1000 m still uses
			// metres.
			if (dist > 1000.0f)
			{
				strDist = ((dist / 1000.0f).ToString("F1")) + " km";
			}
			else
			{
				strDist = dist.ToString("F0") + " m";
			}

			_lastDistanceUpdate = Time.fixedTime;
			GameRoot.ShowHint(Strings.BombHint, strDist);
		}

		// The base call returns _complete and marks the task failed if the player has crashed.
		return base.UpdateTask ();
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
		_damageObj.OnBombEvent -= HandleOnBombEvent;
		GameRoot.Gui.HideTargetFrame(_frame.gameObject);
	}
}
