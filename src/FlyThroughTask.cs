/*
 * Completes when the picked target's trigger reports the player inside it. The constructor
 * resolves the target position, and Activate shows the target's name and a primary frame at that
 * position.
 */
using UnityEngine;

public class FlyThroughTask : TaskBase {

	private TargetDefintion _targetDef;
	private TargetFrame _frame;

	public FlyThroughTask(string targetType) : base()
	{
		_targetDef = GameRoot.World.PickTarget(targetType);

		// Without a picked definition, target keeps its default of Vector3.zero.
		if (_targetDef != null)
		{
			target = _targetDef.transform.position;
		}
	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.FlyThroughHint, _targetDef.gameObject.name);
		
		_frame = GameRoot.Gui.ShowTargetFrame(target);
		
		_frame.SetPrimary();
		
		_complete = false;

		base.Activate();
	}
	
	public override bool UpdateTask ()
	{
		// The flag is maintained by TargetDefintion's trigger callbacks.
		if (_targetDef.isPlayerInTarget)
		{
			Debug.Log("FlyThroughTask > complete");
			_complete = true;
		}

		return base.UpdateTask();
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
		GameRoot.Gui.HideTargetFrame(_frame.gameObject);
	}
}
