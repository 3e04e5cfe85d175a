/*
 * Switches between the menu and game states, calling LeaveState on the current state before
 * EnterState on the new one.
 */
using UnityEngine;

public class StateManager : MonoBehaviour {
	public StateBase menuState;
	public StateBase gameState;
	
	/// <summary>
	/// Reads the current state's type, so it requires that a state has already been entered.
	/// </summary>
	public StateEnum state { get { return _state.stateType; } }
	
	private StateBase _state;
	
	public void ChangeState( StateEnum state ) {
		Debug.Log("GameRoot > enter state : " + state);
		if (_state != null)
			_state.LeaveState();
		
		StateBase newState = null;
		// Only GameState and MenuState map to a state object.
		switch (state) {
		case StateEnum.GameState:
			newState = gameState;
			break;
		case StateEnum.MenuState:
			newState = menuState;
			break;
		}
		_state = newState;
		_state.EnterState();
	}
	
	public bool isGameState {
		get {
			return _state == gameState;
		}
	}
}
