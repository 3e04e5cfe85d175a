// The host's code building the main scene (scene 1) in place of Unity's scene file: GameRoot with
// its managers, the menu panels, the HUD and the cameras, wired as the scripts' fields expect.
using UnityEngine;

/// <summary>
/// Builds the main scene's whole object tree in one call to Build and fills the public fields the
/// game's scripts read. Build creates GameRoot with its manager children, the UI root and the two
/// state objects, then passes the UIManager and UI root to one builder per screen. Each builder
/// creates a panel under the UI root, stores it in a UIManager field and adds the screen's buttons,
/// labels and scripts. The helpers at the end create every object, so each button gets a child
/// label named after it and each panel gets a UIPanel. Object names matter: the host's click, slide
/// and inspect commands find active objects by these names.
/// </summary>
public static class MainScene {
	public static void Build() {
		// GameRoot and its managers. The store comes before GameRoot on the same object, so its
		// items exist when GameRoot's Start shows the first panel.
		GameObject rootObj = new GameObject("GameRoot");
		StoreHelper store = rootObj.AddComponent<StoreHelper>();
		GameRoot root = rootObj.AddComponent<GameRoot>();
		root.store = store;
		root.world = Child<World>("World", rootObj);
		// This is a layer mask, not a layer index. With TerrainLayer 8 it is 1 << 8 = 256, so only
		// objects that LocationScenes puts on layer 8, its terrain and runways, match the mask.
		root.world.terrainLayers = 1 << LocationScenes.TerrainLayer;
		root.controls = Child<ControlsUFS>("Controls", rootObj);
		root.missions = Child<MissionManager>("Missions", rootObj);
		root.language = Child<LanguageManager>("Language", rootObj);
		root.ads = Child<AdsManager>("Ads", rootObj);

		root.music = Child<SoundManager>("Sound", rootObj);
		// The scene's only AudioListener is created here, on the Sound object, not on either
		// camera.
		root.music.gameObject.AddComponent<AudioListener>();
		root.music.musicList = new SoundManager.MusicTrackInfo[] {
			new SoundManager.MusicTrackInfo { id = SoundManager.MusicTrackId.TitleMusic, track = Clip("title_theme") },
			new SoundManager.MusicTrackInfo { id = SoundManager.MusicTrackId.GameMusic, track = Clip("game_theme") },
		};
		// Each id from 0 to 3 gets the entry at the same index, so sfxList[i].id equals
		// (SfxTrackId)i. Its clip is named with the id's ToString, so the member whose value is 2
		// gets a clip carrying that member's name.
		root.music.sfxList = new SoundManager.SfxTrackInfo[4];
		for (int i = 0; i < 4; i++) {
			SoundManager.SfxTrackId id = (SoundManager.SfxTrackId)i;
			root.music.sfxList[i] = new SoundManager.SfxTrackInfo { id = id, track = Clip(id.ToString()) };
		}

		root.cameras = Child<CameraManager>("Cameras", rootObj);
		root.cameras.follow = Obj("FollowCamera", root.cameras.gameObject).AddComponent<Camera>();
		root.cameras.photo = Obj("PhotoCamera", root.cameras.gameObject).AddComponent<Camera>();
		// A 90 degree turn about x points the camera's forward axis from +z to -y, so the photo
		// camera looks straight down.
		root.cameras.photo.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		root.cameras.photo.gameObject.AddComponent<NightVision>();

		// The user interface: UIManager on the root, so its Awake hides the panels before theirs.
		GameObject ui = new GameObject("UI");
		UIManager gui = ui.AddComponent<UIManager>();
		root.gui = gui;

		root.state = Child<StateManager>("State", rootObj);
		MenuState menuState = Child<MenuState>("MenuState", root.state.gameObject);
		menuState.stateType = StateEnum.MenuState;
		// The menu background is a panel under the UI root like the others, but only MenuState
		// holds a reference to it; no UIManager field does.
		menuState.commonBack = Panel("MenuBackground", ui);
		GameState gameState = Child<GameState>("GameState", root.state.gameObject);
		gameState.stateType = StateEnum.GameState;
		root.state.menuState = menuState;
		root.state.gameState = gameState;

		BuildTitle(gui, ui);
		BuildSettings(gui, ui);
		BuildAircraftChoice(gui, ui);
		BuildLocationChoice(gui, ui);
		BuildBriefing(gui, ui);
		BuildResults(gui, ui);
		// BuildHud must run after gameState exists, because it writes the GameState's timerGroup
		// and interactiveHudElements. root.gui is set above, before any of these builders fill the
		// UIManager's panel fields.
		BuildHud(gui, ui, gameState);

		gui.pauseOverlay = Panel("PauseOverlay", ui);
		Label("PauseLabel", gui.pauseOverlay.gameObject, "Paused");
		Button<UnpauseGameCommand>("ResumeButton", gui.pauseOverlay.gameObject, "Resume");
		Button<ExitMissionCommand>("ExitMissionButton", gui.pauseOverlay.gameObject, "Exit mission");
		// The pause overlay reuses the title's Settings command, so the same settings panel opens
		// from inside a mission.
		Button<ChangeScreenCommand>("PauseSettingsButton", gui.pauseOverlay.gameObject, "Settings").panelType = ScreenType.Settings;

		gui.loadingOverlay = Panel("LoadingOverlay", ui);
		Label("LoadingLabel", gui.loadingOverlay.gameObject, "Loading...");

		gui.purchaseOverlay = Panel("PurchaseOverlay", ui);
		ProcessPruchasePopup popup = gui.purchaseOverlay.gameObject.AddComponent<ProcessPruchasePopup>();
		Label("PurchaseTitleLabel", gui.purchaseOverlay.gameObject, "Unlock all drones and locations");
		popup.purchaseButton = Button<UIImageButton>("PurchaseButton", gui.purchaseOverlay.gameObject, "Buy");
		popup.messageLabel = Label("PurchaseMessageLabel", gui.purchaseOverlay.gameObject, "");
		// The close button names its own overlay, so HidePanelCommand hides the popup it sits in.
		Button<HidePanelCommand>("PurchaseCloseButton", gui.purchaseOverlay.gameObject, "Close").panel = ScreenType.PurchaseOverlay;

		// The hint overlay stops time while it shows; a click turns its pages.
		GameObject hint = Obj("HintOverlay", ui);
		// The hint overlay is built by hand rather than with Panel because the same object also
		// carries the HintOverlay script. Only that script is stored in the UIManager; the UIPanel
		// reference is not kept.
		hint.AddComponent<UIPanel>();
		gui.hintOverlay = hint.AddComponent<HintOverlay>();
		gui.hintOverlay.hintLabel = Label("HintOverlayLabel", hint, "");

		// World-space markers the missions copy.
		gui.locatorCylinder = new GameObject("LocatorCylinder");
		gui.locationMarker = new GameObject("LocationMarker");
	}

	private static void BuildTitle(UIManager gui, GameObject ui) {
		gui.titlePanel = Panel("TitlePanel", ui);
		GameObject title = gui.titlePanel.gameObject;
		Label("TitleLabel", title, "Drone Missions");
		Button<ChangeScreenCommand>("PlayButton", title, "Play").panelType = ScreenType.SelectAircraft;
		Button<ChangeScreenCommand>("SettingsButton", title, "Settings").panelType = ScreenType.Settings;
		Button<PurchaseProductButton>("UnlockAllButton", title, "Unlock all").itemType = StoreItemType.UNLOCK_ALL;
		Button<RestorePurchaseCommand>("RestorePurchaseButton", title, "Restore purchase");
		// HideInPro is added to the button's own object, so it applies to that one button.
		Button<ProVersionCommand>("ProVersionButton", title, "Get the pro version").gameObject.AddComponent<HideInPro>();
		ResetProgressCommand reset = Button<ResetProgressCommand>("ResetProgressButton", title, "Hold to reset progress");
		reset.resetCompleteOverlay = Obj("ResetCompleteOverlay", title);
		reset.resetCompleteOverlay.AddComponent<CloseOnTouchCommand>();
		Label("ResetCompleteLabel", reset.resetCompleteOverlay, "Progress reset");
		// The overlay is deactivated only after its touch script and label exist, so it starts
		// hidden with its children in place. ResetProgressCommand keeps the reference to it.
		reset.resetCompleteOverlay.SetActive(false);
	}

	private static void BuildSettings(UIManager gui, GameObject ui) {
		gui.settingsPanel = Panel("SettingsPanel", ui);
		GameObject settings = gui.settingsPanel.gameObject;
		SettingsPanel panel = settings.AddComponent<SettingsPanel>();
		// Arguments come in pairs of state name and text. Here "buttons" and "Controls: buttons"
		// give a child named ControlMethodSwitch_buttons whose label reads "Controls: buttons".
		panel.controlMethod = Switch("ControlMethodSwitch", settings, "buttons", "Controls: buttons", "accelerometer", "Controls: accelerometer");
		panel.difficulty = Switch("DifficultySwitch", settings, "arcade", "Difficulty: arcade", "simulator", "Difficulty: simulator");
		panel.music = Switch("MusicSwitch", settings, "music_on", "Music: on", "music_off", "Music: off");
		// The calibration group is a plain object, not a UIPanel, and it holds only the Calibrate
		// button.
		panel._calibrationPanel = Obj("CalibrationPanel", settings);
		Button<CalibrateButton>("CalibrateButton", panel._calibrationPanel, "Calibrate");
		Button<SettingsBackButton>("SettingsBackButton", settings, "Back");
	}

	private static SwitchButton Switch(string name, GameObject parent, params string[] statesAndTexts) {
		GameObject go = Obj(name, parent);
		SwitchButton button = go.AddComponent<SwitchButton>();
		// The state count is half the argument count, rounded down. Four strings give two states,
		// named from arguments 0 and 2 and labelled with arguments 1 and 3. An odd last string is
		// ignored.
		button.states = new SwitchButonState[statesAndTexts.Length / 2];
		for (int i = 0; i < button.states.Length; i++) {
			string stateName = statesAndTexts[i * 2];
			GameObject stateObj = Obj(name + "_" + stateName, go);
			button.states[i] = stateObj.AddComponent<SwitchButonState>();
			button.states[i].stateName = stateName;
			stateObj.AddComponent<UILabel>().text = statesAndTexts[i * 2 + 1];
		}
		return button;
	}

	private static void BuildAircraftChoice(UIManager gui, GameObject ui) {
		gui.selectAircraftPanel = Panel("SelectAircraftPanel", ui);
		GameObject panel = gui.selectAircraftPanel.gameObject;
		GameObject listObj = Obj("AircraftList", panel);
		AircraftList list = listObj.AddComponent<AircraftList>();
		UIDraggablePanel draggable = listObj.AddComponent<UIDraggablePanel>();
		// drones, names and ranks are parallel arrays of five entries, matched by index.
		DroneType[] drones = { DroneType.Predator, DroneType.Reaper, DroneType.GlobalHawk, DroneType.AGM158, DroneType.X47 };
		string[] names = { "Predator", "Reaper", "Global Hawk", "AGM-158", "X47B" };
		// The first two are free; the others open at a rank, or with the unlock-all item.
		string[] ranks = { "", "", "Drone Operator", "Flight Officer", "Squadron Leader" };
		for (int i = 0; i < drones.Length; i++) {
			GameObject item = Obj(drones[i].ToString(), listObj);
			// Items sit 300 units apart on x, the same distance as Arrow's default scrollPower, so
			// one arrow press moves the list by one aircraft.
			item.transform.localPosition = new Vector3(300f * i, 0f, 0f);
			item.AddComponent<AircraftListItem>().droneType = drones[i];
			// The sprite name comes from the enum member's name; Predator gives "drone_Predator".
			item.AddComponent<UISprite>().spriteName = "drone_" + drones[i];
			Label(drones[i] + "Name", item, names[i]);
			// An empty rank means no UnlockableItem is added, so the Predator and Reaper are never
			// locked.
			if (ranks[i].Length > 0) Unlockable(item, ranks[i]);
		}
		list.scrollLeft = Arrow("AircraftLeftButton", panel, draggable, ScrollListButtonGeneric.ScrollDirection.ScrollLeft);
		list.scrollRight = Arrow("AircraftRightButton", panel, draggable, ScrollListButtonGeneric.ScrollDirection.ScrollRight);
		list.playButton = Button<UIImageButton>("SelectAircraftButton", panel, "Select");
		SelectAircraftCommand select = list.playButton.gameObject.AddComponent<SelectAircraftCommand>();
		select.aircraftList = listObj.GetComponent<UICenterOnChild>();
		select.showScreen = ScreenType.SelectLocation;
		Button<BackButtonCommand>("AircraftBackButton", panel, "Back");
	}

	private static void BuildLocationChoice(UIManager gui, GameObject ui) {
		gui.selectLocationPanel = Panel("SelectLocationPanel", ui);
		GameObject panel = gui.selectLocationPanel.gameObject;
		GameObject listObj = Obj("LocationList", panel);
		ListWithPages list = listObj.AddComponent<ListWithPages>();
		UIDraggablePanel draggable = listObj.AddComponent<UIDraggablePanel>();
		// The grid's cellWidth of 400 sets both the item spacing below and the arrows' scroll
		// step.
		UIGrid grid = listObj.GetComponent<UIGrid>();
		grid.cellWidth = 400f;
		LocationType[] locations = { LocationType.DesertStorm, LocationType.FijiIsland };
		string[] names = { "Desert Storm", "Fiji Island" };
		for (int i = 0; i < locations.Length; i++) {
			GameObject item = Obj(locations[i].ToString(), listObj);
			item.transform.localPosition = new Vector3(grid.cellWidth * i, 0f, 0f);
			SelectLocationCommand select = item.AddComponent<SelectLocationCommand>();
			select.location = locations[i];
			select.showScreen = ScreenType.Briefing;
			Label(locations[i] + "Name", item, names[i]);
			// Only the first location is free. Fiji Island, at index 1, is locked until the
			// Trainee Pilot rank.
			if (i > 0) Unlockable(item, "Trainee Pilot");
		}
		list.scrollLeft = Arrow("LocationLeftButton", panel, draggable, ScrollListButtonGeneric.ScrollDirection.ScrollLeft);
		list.scrollRight = Arrow("LocationRightButton", panel, draggable, ScrollListButtonGeneric.ScrollDirection.ScrollRight);
		list.scrollLeft.GetComponent<ScrollListButtonGeneric>().scrollPower = grid.cellWidth;
		// These lines override Arrow's default step of 300 with 400, so one press moves by one
		// location: items sit at x 0 and 400.
		list.scrollRight.GetComponent<ScrollListButtonGeneric>().scrollPower = grid.cellWidth;
		Button<BackButtonCommand>("LocationBackButton", panel, "Back");
	}

	/// <summary>An item locked below a rank unless the unlock-all item is bought; its label names the rank.</summary>
	private static void Unlockable(GameObject item, string rankName) {
		UnlockableItem unlockable = item.AddComponent<UnlockableItem>();
		unlockable.unlockingStoreItem = StoreItemType.UNLOCK_ALL;
		unlockable.unlockingRankName = rankName;
		GameObject locked = Obj(item.name + "Locked", item);
		// The "{0}" in the text is where the rank name goes when it is injected into the label.
		unlockable.injectRankToLabel = Label(item.name + "LockedLabel", locked, "Locked: reach {0}");
		unlockable.showWhenLocked = new GameObject[] { locked };
		// The array is empty, so nothing extra appears once the item is unlocked; only the locked
		// group hides.
		unlockable.showWhenUnlocked = new GameObject[0];
		// Aircraft items already have a sprite from BuildAircraftChoice, and that sprite is
		// reused. Location items have none, so one is added here to fade.
		unlockable.fadeOutWhenLocked = new UISprite[] { item.GetComponent<UISprite>() ?? item.AddComponent<UISprite>() };
	}

	private static UIImageButton Arrow(string name, GameObject parent, UIDraggablePanel draggable, ScrollListButtonGeneric.ScrollDirection direction) {
		// Button<UIImageButton> always adds a sprite, even though the arrow's text "<" or ">" is
		// short.
		UIImageButton button = Button<UIImageButton>(name, parent, direction == ScrollListButtonGeneric.ScrollDirection.ScrollLeft ? "<" : ">");
		ScrollListButtonGeneric scroll = button.gameObject.AddComponent<ScrollListButtonGeneric>();
		scroll.draggablePanel = draggable;
		scroll.scrollingDirection = direction;
		scroll.scrollPower = 300f;
		return button;
	}

	private static void BuildBriefing(UIManager gui, GameObject ui) {
		gui.briefingPanel = Panel("BriefingPanel", ui);
		GameObject panel = gui.briefingPanel.gameObject;
		MissionBriefing briefing = panel.AddComponent<MissionBriefing>();
		briefing.aircraftNameLabel = Label("AircraftNameLabel", panel, "");
		// The object names differ from the field names here (RankLabel is titleLabel, XpLabel is
		// scoreAmountLabel). Host commands use the object names, while the script uses the fields.
		briefing.titleLabel = Label("RankLabel", panel, "");
		briefing.descriptionLabel = Label("DescriptionLabel", panel, "");
		briefing.scoreAmountLabel = Label("XpLabel", panel, "");
		briefing.timerGroup = Obj("BriefingTimerGroup", panel);
		briefing.timerAmountLabel = Label("BriefingTimerLabel", briefing.timerGroup, "");
		briefing.objective1 = Objective("Objective1", panel);
		briefing.objective2 = Objective("Objective2", panel);
		briefing.objective3 = Objective("Objective3", panel);
		Button<StartMissionCommand>("StartMissionButton", panel, "Start mission");
		Button<PlayMissionCommand>("FlyButton", panel, "Fly");
		Button<BackButtonCommand>("BriefingBackButton", panel, "Back");
	}

	/// <summary>An objective line: its label, and three star sprites of which the objective's exp shows one.</summary>
	private static ObjectiveListItem Objective(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		Label(name + "Label", go, "");
		// The stars are children named mission_stars_1 to mission_stars_3, with sprites stars_1 to
		// stars_3.
		for (int i = 1; i <= 3; i++) Obj("mission_stars_" + i, go).AddComponent<UISprite>().spriteName = "stars_" + i;
		// ObjectiveListItem is added last, after its label and star children already exist.
		return go.AddComponent<ObjectiveListItem>();
	}

	private static void BuildResults(UIManager gui, GameObject ui) {
		gui.missionFailPanel = Panel("MissionFailPanel", ui);
		GameObject fail = gui.missionFailPanel.gameObject;
		Label("MissionFailLabel", fail, "Mission failed");
		Button<ResetButton>("RetryButton", fail, "Retry");
		Button<ChangeScreenCommand>("FailMenuButton", fail, "Menu").panelType = ScreenType.Title;

		gui.missionSuccessPanel = Panel("MissionSuccessPanel", ui);
		GameObject success = gui.missionSuccessPanel.gameObject;
		MissionSuccessPanel result = success.AddComponent<MissionSuccessPanel>();
		result.resultLabel = Label("ResultLabel", success, "");
		result.newRankLabelMessage = Label("NewRankMessageLabel", success, "");
		result.newRankLabel = Label("NewRankLabel", success, "");
		result.objective1 = Objective("SuccessObjective1", success);
		result.objective2 = Objective("SuccessObjective2", success);
		result.objective3 = Objective("SuccessObjective3", success);
		Button<ReplayMissionCommand>("ReplayButton", success, "Play next mission");
		Button<ChangeScreenCommand>("SuccessMenuButton", success, "Menu").panelType = ScreenType.Title;
	}

	private static void BuildHud(UIManager gui, GameObject ui, GameState gameState) {
		gui.hudPanel = Panel("HUDPanel", ui);
		GameObject hud = gui.hudPanel.gameObject;

		gui._throttleSlider = Obj("ThrottleSlider", hud).AddComponent<UISlider>();
		// The throttle starts at 0. A host command such as "slide ThrottleSlider 0.75" sets it
		// while the HUD is active.
		gui._throttleSlider.sliderValue = 0f;
		GameObject steering = Obj("SteeringControls", hud);
		VirtualButtons buttons = steering.AddComponent<VirtualButtons>();
		buttons._steerLeft = Button<SteeringButton>("SteerLeft", steering, "<");
		buttons._steerRight = Button<SteeringButton>("SteerRight", steering, ">");
		buttons._steerUp = Button<SteeringButton>("SteerUp", steering, "^");
		buttons._steerDown = Button<SteeringButton>("SteerDown", steering, "v");
		// The same four steering objects are stored on both VirtualButtons and the UIManager, in
		// the order left, right, up, down.
		gui._steeringButtons = new GameObject[] { buttons._steerLeft.gameObject, buttons._steerRight.gameObject, buttons._steerUp.gameObject, buttons._steerDown.gameObject };
		GameObject afterburner = Button<AfterburnerCommand>("AfterburnerButton", hud, "Afterburner").gameObject;
		GameObject cameraSwitch = Button<SwitchCameraCommand>("CameraSwitchButton", hud, "Camera").gameObject;
		GameObject pause = Button<PauseGameCommand>("PauseButton", hud, "Pause").gameObject;

		gui.photoButton = Button<ShotButton>("PhotoButton", hud, "Hold for photo");
		gui.markerButton = Obj("MarkerButton", hud).AddComponent<MarkerButton>();
		gui.markerButton.gameObject.AddComponent<UIAnchor>();
		gui.markerButton.circleShape = Obj("MarkerCircle", gui.markerButton.gameObject);
		gui.hintLabel = Label("HintLabel", hud, "");

		GameObject timerGroup = Obj("TimerGroup", hud);
		gameState.timerGroup = timerGroup;
		gui.timerLabel = Obj("TimerLabel", timerGroup).AddComponent<TimerLabel>();
		// The TimerLabel script is added before the UILabel it sits beside, both on one object.
		gui.timerLabel.gameObject.AddComponent<UILabel>();

		// The photo panel is a child of the HUD, not of the UI root, so it follows the HUD's
		// active state.
		gui.photoPanel = Panel("PhotoPanel", hud);
		gui.photoProgress = Obj("PhotoProgress", gui.photoPanel.gameObject).AddComponent<UISlider>();
		gui.photoProgress.sliderValue = 0f;
		gui.photoProgress.gameObject.AddComponent<PhotoProgress>();
		Label("PhotoProgressLabel", gui.photoProgress.gameObject, "");
		// It is deactivated only after its slider, script and label exist, so the panel starts
		// hidden with its contents in place.
		gui.photoPanel.gameObject.SetActive(false);

		gui.missileButton = Button<MissileButton>("MissileButton", hud, "");
		// These buttons are built with empty text, so Button adds no sprite; the sprite is added
		// here instead.
		gui.missileButton.gameObject.AddComponent<UISprite>();
		gui.gunButton = Button<MachineGunButton>("GunButton", hud, "");
		gui.gunButton.gameObject.AddComponent<UISprite>();
		gui.touchCommandPlane = Obj("TouchPlane", hud).AddComponent<HandleTouchCommand>();

		Obj("AltLabel", hud).AddComponent<AltLabel>();
		Obj("SpeedLabel", hud).AddComponent<SpeedLabel>();
		MissionRadar radar = Obj("Radar", hud).AddComponent<MissionRadar>();
		radar.arrowObject = Obj("RadarArrow", radar.gameObject);
		AIInstrument attitude = Obj("AttitudeInstrument", hud).AddComponent<AIInstrument>();
		attitude.inputTarget = AIInstrument.Target.Player;
		attitude.fill = Obj("AttitudeFill", attitude.gameObject).AddComponent<UITexture>();
		Obj("DebugLabel", hud).AddComponent<DebugHUD>();

		TargetFrame frame = Obj("TargetFrame", hud).AddComponent<TargetFrame>();
		frame.distanceLabel = Label("TargetDistanceLabel", frame.gameObject, "");
		frame.hpLabel = Label("TargetHpLabel", frame.gameObject, "");
		frame.objectFrame = Obj("ObjectFrame", frame.gameObject).AddComponent<UISprite>();
		frame.targetFrame = Obj("TargetMark", frame.gameObject).AddComponent<UISprite>();
		frame.primaryColor = Color.yellow;
		frame.lockedColor = Color.red;
		// The target frame is stored as a template, one finished frame with its labels, sprites
		// and colours already set.
		gui.targetFrameTemplate = frame;

		// These are the five HUD controls the GameState is given; the photo, marker and weapon
		// buttons are not among them.
		gameState.interactiveHudElements = new GameObject[] { gui._throttleSlider.gameObject, steering, afterburner, cameraSwitch, pause };
	}

	// ---- building blocks ----

	private static GameObject Obj(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	private static T Child<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	private static UIPanel Panel(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<UIPanel>();
	}

	private static UILabel Label(string name, GameObject parent, string text) {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A touchable object with the given script, a label child named NAME + "Label", and a sprite when there is text (always on an image button).</summary>
	private static T Button<T>(string name, GameObject parent, string text) where T : Component {
		// The label child is always created, even for empty text. MissileButton, for example, gets
		// a MissileButtonLabel with no text and no sprite from this method.
		GameObject go = Obj(name, parent);
		if (text.Length > 0 || typeof(T) == typeof(UIImageButton)) go.AddComponent<UISprite>();
		// An existing T is looked for first, so a type already added above, such as UISprite, is
		// returned rather than added a second time.
		T script = go.GetComponent<T>() ?? go.AddComponent<T>();
		Label(name + "Label", go, text);
		return script;
	}

	private static AudioClip Clip(string name) {
		// A plain clip with only a name and a one-second length. The host's screen command prints
		// this name, such as "music: title_theme", for a looping source that is playing.
		return new AudioClip { name = name, length = 1f };
	}
}
