/*
 * Settings screen that mirrors Config into three switch buttons whenever it is enabled. It applies
 * each switch change: music on or off, accelerometer or button controls, and arcade or simulator
 * mode. The calibration panel is visible only while the accelerometer is chosen.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour {
	public SwitchButton controlMethod;
	public SwitchButton difficulty;
	public SwitchButton music;
	public GameObject _calibrationPanel;
	
	private void OnEnable() {
		Debug.Log("SettingsPanel > set initial states");
		
		// These names must match the stateName values of each button's SwitchButonState children;
		// SwitchStateByName finds them by linear search.
		controlMethod.SwitchStateByName( Config.USE_ACCELEROMETER ? "accelerometer" : "buttons" );
		difficulty.SwitchStateByName( Config.ARCADE_MODE ? "arcade" : "simulator");
		music.SwitchStateByName( Config.MUSIC_ON ? "music_on" : "music_off");
		
		_calibrationPanel.SetActive( Config.USE_ACCELEROMETER );
		
		// Handlers are added after the initial states are set, so setting those states does not
		// trigger OnSwitchUpdated. OnDisable removes them again.
		controlMethod.OnSwitchEvent += OnSwitchUpdated;
		difficulty.OnSwitchEvent += OnSwitchUpdated;
		music.OnSwitchEvent += OnSwitchUpdated;
	}
	
	private void OnDisable() {
		controlMethod.OnSwitchEvent -= OnSwitchUpdated;
		difficulty.OnSwitchEvent -= OnSwitchUpdated;
		music.OnSwitchEvent -= OnSwitchUpdated;
	}
	
	/// <summary>
	/// Receives the new state name from whichever button switched, so all three buttons share this
	/// handler and their state names must be distinct from each other. An unknown name logs an
	/// error.
	/// </summary>
	private void OnSwitchUpdated( string switchName ) {
		if (switchName == "music_on") {
			GameRoot.Music.SwitchMusic(true);
		} else if (switchName == "music_off") {
			GameRoot.Music.SwitchMusic(false);
		} else if (switchName == "accelerometer") {
			GameRoot.Controls.ActivateAccelerometer(true);
			_calibrationPanel.SetActive(true);
		} else if (switchName == "buttons") {
			GameRoot.Controls.ActivateAccelerometer(false);
			_calibrationPanel.SetActive(false);
		} else if (switchName == "arcade") {
			GameRoot.Controls.ActivateArcadeMode(true);
		} else if (switchName == "simulator") {
			GameRoot.Controls.ActivateArcadeMode(false);
		} else {
			Debug.LogError("SettingsPanel > switch for \"" + switchName + "\" not found");
		}
	}
	
	private void Update() {
	}
}
