/*
 * Acts as the scene's hub. Awake stores this object in the static instance, loads settings, and
 * deactivates the object if a required manager reference is missing. Static properties then expose
 * each manager to the rest of the game. Static helpers route hints, plane creation, mission start,
 * completion and exit, and pausing through those managers, so none of them can run before Awake
 * has set the instance. Pausing works by setting Time.timeScale to zero and showing the pause
 * overlay.
 */
using UnityEngine;
using System.Collections;

public class GameRoot : MonoBehaviour {
	/// <summary>
	/// Set in Awake; every static accessor and helper dereferences it.
	/// </summary>
	public static GameRoot instance;
	
	public World world;
	public ControlsUFS controls;
	public UIManager gui;
	public MissionManager missions;
	public CameraManager cameras;
	public LanguageManager language;
	public StateManager state;
	public SoundManager music;
	public AdsManager ads;
	public StoreHelper store;
	
	[HideInInspector]
	public PlayerUFS player;
	[HideInInspector]
	public bool freeVersion = false;
	
	private bool _isPaused;
	
	public static PlayerUFS Player { get { return instance.player; } }
	public static CameraManager Cameras { get { return instance.cameras; } }
	public static UIManager Gui { get { return instance.gui; } }
	public static MissionManager Missions { get { return instance.missions; } }
	public static World World { get { return instance.world; } }
	public static ControlsUFS Controls { get { return instance.controls; } }
	public static StateManager State { get { return instance.state; } }
	public static LanguageManager Language { get { return instance.language; } }
	public static SoundManager Music { get { return instance.music; } }
	public static bool isFreeVersion { get { return instance.freeVersion; } }
	public static StoreHelper Store { get { return instance.store; } }
	public static AdsManager Ads { get { return instance.ads; } }
	
	#region MonoBehaviour

	private void Awake() {
		instance = this;
		Config.LoadSettings();		
		_isPaused = false;
		
		// Each missing reference logs an error and deactivates this object; the checks keep going,
		// so every missing reference gets reported.
		if (world == null) {
			Debug.LogError("GameRoot > World instance not set");
			gameObject.SetActive(false);
		}
		
		if (controls == null) {
			Debug.LogError("GameRoot > Controls instance not set");
			gameObject.SetActive(false);
		}
		
		if (missions == null) {
			Debug.LogError("GameRoot > Missions instance not set");
			gameObject.SetActive(false);
		}
		
		if (music == null) {
			Debug.LogError("GameRoot > SoundManager instance not set");
			gameObject.SetActive(false);
		}
		
		if (state == null) {
			Debug.LogError("GameRoot > state instance not set");
			gameObject.SetActive(false);
		}
		
		store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}

	void HandleonPurchaseSuccessful (string productId)
	{
		// unlock pro version
		if (productId == store.FindItemByType(StoreItemType.UNLOCK_ALL).itemID) {
			freeVersion = false;
		}
	}

	private void Start() {
		// Missions are initialized before the first state change, because MenuState reads the
		// mission flags when it is entered.
		missions.Initialize();
		state.ChangeState(StateEnum.MenuState);
		
		if (freeVersion) {
			ads.ShowStartupAds();	
		}
	}

	private IEnumerator StartGameLater() {
		yield return new WaitForSeconds(2f);
		state.ChangeState(StateEnum.MenuState);
	}
	
	#endregion
	
	public static void ActivatePlaneControls( bool isActive) {
		Debug.Log("GameRoot > activate plane controls " + isActive);
		instance.controls.gameObject.SetActive(isActive);
	}
	
	/// <summary>
	/// Applies the accelerometer choice to the live controls and persists it through Config.
	/// </summary>
	public void EnableAccelerometer( bool isActive ) {
		Controls.useAccelerometer = isActive;
		Config.USE_ACCELEROMETER = isActive;
		Config.SaveSettings();
	}
	
	public void ResetLevel() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public static void ActivateSpyCamera( bool enable ) {
		if (enable) {
			instance.cameras.SwitchMode(CameraMode.CameraPhoto);
		}else {
			instance.cameras.SwitchMode(CameraMode.CameraFollow);
		}
	}
	
	public static void ShowHint( string text) {
		instance.gui.ShowHint( text);
	}
	
	public static void ShowHint( Strings stringId ) {
		instance.gui.ShowHint(instance.language.GetString(stringId));
	}
	
	public static void ShowHint( Strings stringId, string param) {
		// The localized string is used as a format pattern, with param as its single argument.
		instance.gui.ShowHint(string.Format(instance.language.GetString(stringId), param));
	}
	
	public static void ClearHint() {
		instance.gui.ClearHint();
	}
	
	/// <summary>
	/// Any existing player plane is destroyed before the world builds one for the given drone, so
	/// this field holds one plane at a time.
	/// </summary>
	public static void CreatePlane(DroneType drone) {
		if (instance.player != null) {
			Destroy(instance.player.gameObject);
		}
		instance.player = instance.world.CreatePlane( drone );
	}
	
	/// <summary>
	/// Ends the mission and returns to the menu, where MenuState picks the success or fail panel;
	/// end-of-mission ads are shown after that.
	/// </summary>
	public static void MissionComplete() {
		instance.missions.EndMission();
		instance.state.ChangeState(StateEnum.MenuState);
		instance.ads.ShowMissionEndAds();
	}
	
	public static void StartMission() {
		// The loading overlay is shown here, and GameState hides it once the level has loaded.
		Gui.ShowPanel( ScreenType.LoadingOverlay, false);
		State.ChangeState( StateEnum.GameState);
	}
	
	public static void HardReset() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public static void PauseGame() {
		// The guard makes repeated calls harmless: time is frozen, and the overlay and pause ads
		// are shown, only on the first call.
		if (!instance.isPaused) {
			Time.timeScale = 0f;	
			instance._isPaused = true;
			
			instance.gui.ShowPanel(ScreenType.PauseOverlay, false);
			
			instance.ads.ShowPauseAds();
		}
	}
	
	public static void UnpauseGame() {
		if (instance.isPaused) {
			Time.timeScale = 1f;
			instance.gui.HidePanel(ScreenType.PauseOverlay);
			
			instance._isPaused = false;
		}
	}
	
	public bool isPaused { 
		get {
			return _isPaused;
		}
	}
	
	public static void ReplayMission() {
		Gui.HidePanels(ScreenType.MissionFail, ScreenType.MissionSuccess);
		StartMission();
	}
	
	public static void ExitMission() {
		Debug.Log("GameRoot > exit mission");
		// Time scale is restored before failing the mission; otherwise the WaitForSeconds-based
		// end sequence in GameState would stay frozen at scale zero.
		UnpauseGame();
		instance.missions.FailMission( MissionFailReason.UserCancelled );
	}
}
