/*
 * Shows the free-flight hint and sets no completion of its own. The task finishes only through
 * Complete, and the base update fails it on a crash.
 */
using UnityEngine;

public class FreeFlightTask : TaskBase {
	private bool _closedGears;

	public FreeFlightTask() : base()
	{

	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.FreeFlightHint);
		
		base.Activate();
	}
	
	public override bool UpdateTask ()
	{
		PlayerUFS player = GameRoot.Player;
		
		if (!player.isReady)
		{
			return base.UpdateTask();
		}

		return base.UpdateTask();
	}
	
	public override void Deactivate ()
	{
		GameRoot.ClearHint();
		
		_closedGears = false;
	}
	
}
