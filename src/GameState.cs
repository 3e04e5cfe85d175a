/*
 * Handles the in-mission state. Entering starts a coroutine that waits one physics step, loads the
 * selected level, waits five seconds, and then sets the follow camera, starts the mission, shows
 * the HUD, and enables controls, music and ads. FixedUpdate watches for the mission to complete or
 * fail; it then switches to the cinematic camera and, after Config.EndGameTimeout, hands control
 * back to GameRoot.MissionComplete. LeaveState disables controls, hides the HUD and resets the
 * world.
 */
using UnityEngine;
using System.Collections;

public class GameState : StateBase {
	public GameObject timerGroup;
	
	/// <summary>
	/// Makes FixedUpdate start the end sequence only once per entry; EnterState resets it.
	/// </summary>
	private bool _processedComplete = false;
	
	public GameObject[] interactiveHudElements;
	
	public override void EnterState()
	{
		_processedComplete = false;
		StartCoroutine(LoadLevelLater());
		base.EnterState ();
	}
	
	private IEnumerator LoadLevelLater() {
		yield return new WaitForFixedUpdate();
		
		Debug.Log("GameState > start level loading");
		GameRoot.World.LoadSelectedLevel();
		Debug.Log("GameState > wait 5 seconds");
		yield return new WaitForSeconds(5f);
		
		Debug.Log("GameState > level loading complete");
		Debug.Log("GameState > plane created");
		GameRoot.Gui.HidePanel(ScreenType.Briefing);
		GameRoot.Cameras.SwitchMode(CameraMode.CameraFollow);
		GameRoot.Missions.StartMission();
		GameRoot.ActivatePlaneControls(true);
		GameRoot.Gui.ShowPanel(ScreenType.HUD);
		// The timer group is shown only for missions with a positive time limit.
		if (GameRoot.Missions.timeLeft >0) {
			timerGroup.SetActive(true);	
		}else {
			timerGroup.SetActive(false);
		}
		
		GameRoot.Music.PlayMusic(SoundManager.MusicTrackId.GameMusic);
		
		ActivateInteractive(true);
		
		GameRoot.Gui.UpdateButtons();
		// One more physics step passes before the loading overlay is hidden and controls are
		// enabled.
		yield return new WaitForFixedUpdate();
		GameRoot.Gui.HidePanel(ScreenType.LoadingOverlay);
		GameRoot.Controls.Enable();
		GameRoot.Music.PlaySfx(SoundManager.SfxTrackId.MissionStarted);
		GameRoot.Ads.ShowTakeOffAds();
	}
	
	private void FixedUpdate() {
		if (GameRoot.Missions.isComplete || GameRoot.Missions.isFailed) {
			if (_processedComplete == false) {
				_processedComplete = true;
				GameRoot.Cameras.SwitchMode(CameraMode.CameraCinematic);
				StartCoroutine( EndMissionLater());
				ActivateInteractive(false);
			}
		}
	}
	
	private IEnumerator EndMissionLater() {
		yield return new WaitForSeconds(Config.EndGameTimeout);
		GameRoot.MissionComplete();
	}
	
	private void ActivateInteractive( bool activate ) {
		foreach(GameObject go in interactiveHudElements) {
			go.SetActive(activate);
		}
	}
	
	public override void LeaveState()
	{
		GameRoot.ActivatePlaneControls(false);
		GameRoot.Gui.HidePanel(ScreenType.HUD);
		GameRoot.World.Reset();
		GameRoot.Controls.Disable();
		
		base.LeaveState ();
	}
	
	private void OnApplicationPause( bool paused ) {
		// Pauses only while this state is active, so sending the app to the background from the
		// menu does not pause the game.
		if (paused && isActive) {
			GameRoot.PauseGame();
		}
	}
}
