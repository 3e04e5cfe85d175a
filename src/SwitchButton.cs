/*
 * Implements a cycling multi-state button. Each SwitchButonState child carries a name, only the
 * current state's object is active, and each click advances to the next state, wrapping to the
 * first. Switching activates the new state, points the UIButton's tween at it and raises
 * OnSwitchEvent with the new name. Awake starts at index 0 and hides the others without raising
 * the event.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SwitchButonState : MonoBehaviour {
	public string stateName;
}

[RequireComponent(typeof(UIButton))]
public class SwitchButton : MonoBehaviour {
	public SwitchButonState[] states;
	private SwitchButonState _currentState;
	private int _currentStateIndex;
	
	public delegate void SwitchEvent( string newState);
	public event SwitchEvent OnSwitchEvent;
	
	private void Awake() {
		if (states.Length == 0) {
			Debug.LogError("SwitchButton \"" + name + "\" > no states defined");
		}
		_currentState = states[0];
		_currentStateIndex = 0;
		
		foreach (SwitchButonState st in states) {
			if (st == _currentState) {
				continue;
			}
			st.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the first index whose stateName matches, or -1 when no state matches.
	/// </summary>
	public int FindStateByName(string stateName) {
		for (int i=0;i<states.Length; i++) {
			if (states[i].stateName == stateName) {
				return i;
			}
		}
		
		return -1;
	}
	
	public void SwitchState( int newStateIndex) {
		if (newStateIndex < 0 || newStateIndex >= states.Length) {
			if (newStateIndex != _currentStateIndex) {
				return;
			}
		}
			
		if (_currentState != null) {
			_currentState.gameObject.SetActive(false);
		} 
		var newState = states[newStateIndex];
		newState.gameObject.SetActive(true);
		
		Debug.Log("SwitchButton \"" + name + "\" > switch state to #" + newStateIndex + " " + newState.stateName + "");
		
		_currentState = newState;
		_currentStateIndex = newStateIndex;
		
		// The tween target follows the visible state, so press and hover tweens act on the child
		// that is shown.
		GetComponent<UIButton>().tweenTarget = _currentState.gameObject;
		
		if (OnSwitchEvent != null) OnSwitchEvent( _currentState.stateName);
	}
	
	public void SwitchStateByName( string switchName) {
		SwitchState(FindStateByName(switchName));
	}
	
	private void OnClick() {
		_currentStateIndex++;
		// Example: with three states and the current index at 2, a click wraps to 0.
		if (_currentStateIndex >=states.Length) _currentStateIndex = 0;
		SwitchState(_currentStateIndex);
	}
}
