/*
 * Completes as soon as the player leaves the ground, and shows one overlay at activation and a
 * follow-up overlay at liftoff.
 */
using UnityEngine;

public class TakeoffTask : TaskBase {

	public TakeoffTask() : base()
	{
		
	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.TakeOffHint);
		
		_complete = false;

		// The mission overlay is shown after the base activation clears the flags.
		base.Activate();

		GameRoot.Gui.ShowHintOverlay(Strings.TakeoffMissionHint);
	}

	public override bool UpdateTask ()
	{
		// MissionBase advances in the same update that completion is returned, so the second
		// overlay is shown once.
		if (!GameRoot.Player.isOnGround)
		{
			Debug.Log("TakeoffTask > complete");
			GameRoot.Gui.ShowHintOverlay(Strings.TakeOffHint2);
			_complete = true;
		}

		return base.UpdateTask();
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
	}

}
