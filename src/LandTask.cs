/*
 * Sends the player back to the default airport. Activate points a primary frame and the task
 * target at the airport and plays the landing cue. UpdateTask judges the landing once the player
 * is on the ground at 5 knots or less.
 */
using UnityEngine;

public class LandTask : TaskBase {
	TargetFrame _frame;

	public LandTask() : base()
	{
		
	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.RelandHint);

		Vector3 arp = GameRoot.World.defaultAirport.transform.position;

		_frame = GameRoot.Gui.ShowTargetFrame(arp);

		_frame.SetPrimary();

		target = arp;

		GameRoot.Music.PlaySfx(SoundManager.SfxTrackId.TimeToLand);

		base.Activate();
	}

	public override bool UpdateTask ()
	{
		// If the task is already complete, it reports success before any new judgement.
		if (base.UpdateTask())
			return true;

		if (GameRoot.Player.isOnGround &&
		    GameRoot.Player.speedKnots <= 5.0f)
		{
			// A stop within 100 units of a valid airport completes the task, and any other stop
			// fails it.
			if (GameRoot.World.CheckValidAirport(GameRoot.Player.position, 100.0f))
			{
				_complete = true;
			}
			else
			{
				_failed = true;
			}
		}

		// False is returned even when _complete was just set, so success is reported by the base
		// check on the next update.
		return false;
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
		GameRoot.Gui.HideTargetFrame(_frame);
	}
}
