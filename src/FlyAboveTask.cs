/*
 * Completes once the player's altitude reaches the value given at construction, and shows that
 * altitude with digit grouping in the hint.
 */
using UnityEngine;

public class FlyAboveTask : TaskBase {
	int _altitude;

	public FlyAboveTask(int altitude) : base()
	{
		_altitude = altitude;
	}

	public override void Activate()
	{
		GameRoot.ShowHint(Strings.FlyAboveHint, _altitude.ToString("N0"));

		_complete = false;

		base.Activate();
	}
	
	public override bool UpdateTask ()
	{
		// The comparison is inclusive, and _complete stays set even if the player descends again.
		if (GameRoot.Player.altitude >= _altitude)
		{
			Debug.Log("FlyAboveTask > complete");
			_complete = true;
		}

		return base.UpdateTask();
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
	}
}
