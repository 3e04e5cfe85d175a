/*
 * Asks the player to find a target picked by type. Within locateRadius of it, a marker button
 * bound to this task appears and the hint changes; leaving the radius reverses both. Completion is
 * not decided here and comes through Complete, after which updates return true at once.
 */
using UnityEngine;

public class LocateTask : TaskBase {
	/// <summary>
	/// Records whether the marker button is shown, so show and hide run once per crossing of the
	/// radius rather than every frame.
	/// </summary>
	bool _buttonActive;
	GameObject _locationHint;

	public float locateRadius = 100.0f;
    public bool showLocationHint = true;

    public LocateTask(string targetType) : base()
	{
		TargetDefintion td = GameRoot.World.PickTarget(targetType);
		target = td.transform.position;

        // This overrides the field initializer, so every LocateTask ends up with a radius of 2500.
        locateRadius = 2500;
	}
	
	public override void Activate()
	{
		GameRoot.ShowHint(Strings.LocateHint);

        if (showLocationHint)
        {
            _locationHint = GameRoot.Gui.ShowLocationHint(target, locateRadius);
        }
        else
            {
            _locationHint = null;
            }

        _buttonActive = false;
		_complete = false;
		// base.Activate is not called, so the flags are reset here directly.
		_failed = false;
	}

	public override bool UpdateTask ()
	{
		// A completed task returns before the base crash check.
		if (_complete)
			return true;

        float d = Vector3.Distance(GameRoot.Player.transform.position, target);

		// Example: at 2400 m the button appears once; moving out to 2600 m hides it and restores
		// the locate hint.
		if (d <= locateRadius && _buttonActive == false)
		{
			GameRoot.Gui.ShowMarkerButton(this);
			GameRoot.ShowHint(Strings.MarkerHint);
			_buttonActive = true;
			ShowTaskHint();
		}
		else if (d > locateRadius && _buttonActive == true)
		{
			GameRoot.Gui.HideMarkerButton();
			GameRoot.ShowHint(Strings.LocateHint);
			_buttonActive = false;
		}

		return base.UpdateTask();
	}

	public override void Deactivate ()
	{
        if (_locationHint != null)
        {
            GameRoot.Gui.HideLocationHint(_locationHint);
        }
		GameRoot.ClearHint();
	}
}
