/*
 * Base for game states: EnterState and LeaveState set the active flag, so overrides must call the
 * base versions to keep it in step.
 */
using UnityEngine;

public class StateBase : MonoBehaviour {
	public StateEnum stateType;
	
	private bool _isActive;
	
	public bool isActive { get { return _isActive; } }
	
	public virtual void EnterState() {
		_isActive = true;
	}
	
	public virtual void LeaveState() {
		_isActive = false;
	}
}
