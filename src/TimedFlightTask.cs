/*
 * A task that completes after its timeout in seconds of fixed time. It shows a countdown hint
 * while it runs and clears the hint when deactivated.
 */
using UnityEngine;

public class TimedFlightTask : TaskBase {
	
	private int _timeout;
	private float _activatedTime;
	
	public TimedFlightTask(int timeout) {
		_timeout = timeout;
	}
	
	public override void Activate ()
	{
		GameRoot.ShowHint(Strings.TimedFlightHint, _timeout.ToString());
		
		// Resetting here lets a reactivated task count again from zero.
		_complete = false;
		_activatedTime = Time.fixedTime;
		
		base.Activate();
	}

	
	public override bool UpdateTask () {
		
		float diff = Time.fixedTime - _activatedTime;
		
		// The countdown rounds the remaining seconds; for example, a 30 s timeout after 12.6 s
		// shows 17.
		GameRoot.ShowHint(Strings.TimedFlightHint, (_timeout - diff).ToString("F0"));
		if (diff >= _timeout) {
			Debug.Log("TimedFlightTask > complete");
			_complete = true;
		}
	
		return base.UpdateTask();
	}
	
	public override void Deactivate() {
		GameRoot.ClearHint();
	}
}
