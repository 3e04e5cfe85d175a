/*
 * Guides the player to a photo spot picked by type, with a primary target frame. While the player
 * is within the definition's radius, the spy button is shown; outside it, the button is hidden.
 * The task sets no completion itself and relies on Complete, and Deactivate removes the frame, the
 * hint and the button.
 */
using UnityEngine;

public class PhotoTask : TaskBase {
	private TargetFrame _frame;
	public float activationRadius = 100.0f;

	public PhotoTask(string targetType)  : base()
	{
		TargetDefintion d = GameRoot.World.PickTarget(targetType);

		Debug.Log("PhotoTask > picked target: \"" + targetType + "\": " + d);

		target = d.transform.position;

		// The definition's floatParam replaces the default radius of 100.
		activationRadius = d.floatParam;
	}

	public override void Activate()
	{
		GameRoot.ShowHint(Strings.PhotoHint);
		
		_frame = GameRoot.Gui.ShowTargetFrame(target);

		_frame.SetPrimary();

		_complete = false;

		base.Activate();
	}

	public override bool UpdateTask ()
	{
		// check if player is within target range
		float d = Vector3.Distance(GameRoot.Player.position, target);

		// The button is shown or hidden on every update, not only when the player crosses the
		// radius.
		if (d <= activationRadius)
		{
			GameRoot.Gui.ShowSpyButton();
		}
		else
		{
			GameRoot.Gui.HideSpyButton();
		}

		return base.UpdateTask();
	}

	public override void Deactivate ()
	{
		GameRoot.ClearHint();
		GameRoot.Gui.HideTargetFrame(_frame.gameObject);
		// _complete is cleared on deactivation, so later reads of isComplete report false.
		_complete = false;
		GameRoot.Gui.HideSpyButton();
	}
}
