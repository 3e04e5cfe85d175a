/*
 * Judges a deliberate crash. The task completes when the player crashes at least crashRadius from
 * target and fails when the crash is closer. The location hint is shown on Activate and removed on
 * Deactivate.
 */
using UnityEngine;

public class CrashTask : TaskBase {
	GameObject _hint;
	public float crashRadius = 100.0f;

	public CrashTask() : base()
	{
		
	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.CrashHint);
		_hint = GameRoot.Gui.ShowLocationHint(target, crashRadius);
		_complete = false;
		
		base.Activate();
	}
	
	public override bool UpdateTask ()
	{
		if (GameRoot.Player.isCrashed)
		{
			float d = Vector3.Distance(target, GameRoot.Player.transform.position);

			Debug.Log("CrashTask > crashed drone " + d + " m from target");

			// Example: with the default radius of 100, a crash 150 m away completes and one 60 m
			// away fails.
			if (d >= crashRadius)
			{
				GameRoot.ShowHint(Strings.MissionCompleteHint);
				_complete = true;
				_failed = false;
				return true;
			}
			else
			{
				_failed = true;
				return false;
			}

		}
		// The base update is not called, so a crash is judged here rather than failing
		// automatically.
		return _complete;
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();	
		GameRoot.Gui.HideLocationHint(_hint);
	}
}
