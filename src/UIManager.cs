/*
 * Manages the game's UI screens and in-flight HUD widgets. Awake maps each ScreenType to its panel
 * in a static dictionary and deactivates every panel. Start hides the mission widgets and
 * templates and routes the throttle slider to GameRoot.Controls. Screens are switched through
 * ShowPanel, which tracks the current and previous panel so ChangePanelBack can return one step.
 * Overlays are shown and hidden without changing that tracking. Markers, locator cylinders and
 * target frames are cloned from inactive templates: location markers are kept for
 * RemoveTempObjects, while cylinders and frames are handed back for the caller to destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	public UISlider _throttleSlider;
	public GameObject[] _steeringButtons;
	public ShotButton photoButton;
	public MarkerButton markerButton;
	public UILabel hintLabel;
	public TimerLabel timerLabel;
	public UIPanel photoPanel;
	public UISlider photoProgress;
	public MissileButton missileButton;
	public MachineGunButton gunButton;
	public HandleTouchCommand touchCommandPlane;
	public HintOverlay hintOverlay;
	public GameObject locatorCylinder;
	public GameObject locationMarker;
	public TargetFrame targetFrameTemplate;
	
	public UIPanel titlePanel;
	public UIPanel settingsPanel;
	public UIPanel selectAircraftPanel;
	public UIPanel selectLocationPanel;
	public UIPanel briefingPanel;
	public UIPanel missionFailPanel;
	public UIPanel missionSuccessPanel;
	public UIPanel pauseOverlay;
	public UIPanel hudPanel;
	public UIPanel loadingOverlay;
	public UIPanel purchaseOverlay;
	
	private UIPanel _currentPanel;
	private UIPanel _previousPanel;
	/// <summary>
	/// The dictionary is static and rebuilt by each Awake. GetPanelByType throws a
	/// NullReferenceException if called before any Awake has run, and a KeyNotFoundException for a
	/// type that was never mapped.
	/// </summary>
	private static Dictionary<ScreenType, UIPanel> _panels;
	
	List<GameObject> _tempGameObjects = new List<GameObject>();
	
	void Awake()
	{
		_panels = new Dictionary<ScreenType, UIPanel>();
		_panels[ScreenType.Title] = titlePanel;
		_panels[ScreenType.Settings] = settingsPanel;
		_panels[ScreenType.SelectAircraft] = selectAircraftPanel;
		_panels[ScreenType.SelectLocation] = selectLocationPanel;
		_panels[ScreenType.Briefing] = briefingPanel;
		_panels[ScreenType.MissionFail] = missionFailPanel;
		_panels[ScreenType.MissionSuccess] = missionSuccessPanel;
		_panels[ScreenType.PauseOverlay] = pauseOverlay;
		_panels[ScreenType.HUD] = hudPanel;
		_panels[ScreenType.LoadingOverlay] = loadingOverlay;
		_panels[ScreenType.PurchaseOverlay] = purchaseOverlay;
		
		// Every screen starts hidden, so nothing shows until a ShowPanel or ShowOverlay call.
		foreach (UIPanel panel in _panels.Values)
			panel.gameObject.SetActive(false);
	}
	
	void Start () 
	{
		_throttleSlider.onValueChange = OnThrottleChange;
		
		photoButton.gameObject.SetActive(false);
		markerButton.gameObject.SetActive(false);
		locationMarker.SetActive(false);
		locatorCylinder.SetActive(false);
		targetFrameTemplate.gameObject.SetActive(false);
		
		hintOverlay.gameObject.SetActive(false);
		
		touchCommandPlane.gameObject.SetActive(false);
		
		UpdateButtons();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so holding Escape keeps requesting a
		// quit.
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
	
	public void UpdateButtons()
	{
		// On-screen steering buttons appear only when accelerometer steering is off.
		bool useSensor = Config.USE_ACCELEROMETER;
		
		foreach (GameObject button in _steeringButtons)
			button.SetActive(!useSensor);
	}
	
	public void OnThrottleChange(float val)
	{
		GameRoot.Controls.throttleInput = val;
	}
	
	/**
	 * Photo button
	 */
	public void ShowSpyButton()
	{
		photoButton.gameObject.SetActive(true);
	}
	
	public void HideSpyButton()
	{
		photoButton.gameObject.SetActive(false);
	}
	
	/**
	 * Place marker button
	 */
	public void ShowMarkerButton(TaskBase task)
	{
		// The button keeps the task so a marker press can report back to it. Hiding clears the
		// task so a stale reference is not kept.
		markerButton.task = task;
		markerButton.gameObject.SetActive(true);
	}
	
	public void HideMarkerButton()
	{
		markerButton.task = null;
		markerButton.gameObject.SetActive(false);
	}
	
	
	/**
	 * Task hint
	 */
	 
	public void ShowHint(string text)
	{
		hintLabel.text = text;
	}
	
	public void ClearHint()
	{
		hintLabel.text = string.Empty;
	}
	
	public void SetThrottle(float throttle)
	{
		_throttleSlider.sliderValue = throttle;
	}
	
	public GameObject ShowLocationHint(Vector3 target, float locateRadius)
	{
		Debug.Log("UI > show location hint cylinder");
		// The template stays inactive, so each clone must be activated explicitly.
		GameObject hint = (GameObject) Instantiate(locatorCylinder);
		hint.SetActive(true);
		hint.transform.position = target;
		// Scale is set to the diameter on every axis. A radius of 50 gives a scale of 100, a
		// sphere 100 units across for a mesh one unit in size.
		hint.transform.localScale = new Vector3(locateRadius * 2, locateRadius * 2, locateRadius * 2);
		return hint;
	}
	
	public void HideLocationHint(GameObject hint)
	{
		Destroy(hint);
	}
	
	public TargetFrame ShowTargetFrame(Vector3 target)
	{
		Debug.Log("UI > show target frame for targetPos: " + target);
		GameObject frame = (GameObject) Instantiate(targetFrameTemplate.gameObject);
		// Parenting the clone under the template's parent places the frame in the same UI
		// hierarchy as the template.
		frame.transform.parent = targetFrameTemplate.transform.parent;
		frame.SetActive(true);
		TargetFrame targetFrame = frame.GetComponent<TargetFrame>();
		targetFrame.targetPosition = target;
		
		return targetFrame;
	}
	public TargetFrame ShowTargetFrame(TargetDefintion targetDef)
	{
		Debug.Log("UI > show target frame for targetDef: " + targetDef);
		GameObject frame = (GameObject) Instantiate(targetFrameTemplate.gameObject);
		frame.transform.parent = targetFrameTemplate.transform.parent;
		frame.SetActive(true);
		TargetFrame targetFrame = frame.GetComponent<TargetFrame>();
		targetFrame.targetDef = targetDef;
		
		return targetFrame;
	}
	
	public void HideTargetFrame(GameObject frame)
	{
		Destroy(frame);
	}
	
	public void HideTargetFrame(TargetFrame frame)
	{
		Destroy(frame.gameObject);
	}
	
	public void ShowLocationMarkerAt(Vector3 position)
	{
		GameObject obj = (GameObject) Instantiate(locationMarker);
		obj.SetActive(true);
		obj.transform.position = position;
		
		// Tracked so RemoveTempObjects can destroy every marker placed during a mission.
		_tempGameObjects.Add(obj);
	}
	
	public void RemoveTempObjects()
	{
		// Destroy is deferred to the end of the frame, so destroying while iterating does not
		// change the list. Clear then drops the references.
		foreach (GameObject item in _tempGameObjects)
			Destroy(item);
		
		_tempGameObjects.Clear();
	}
	
	/**
	 * Timer
	 */
	public void ShowTimer()
	{
		timerLabel.gameObject.SetActive(true);
	}
	
	public void HideTimer()
	{
		timerLabel.gameObject.SetActive(false);
	}
	
	
	/**
	 * Photo panel 
	 */
	public void ShowPhotoPanel()
	{
		photoPanel.gameObject.SetActive(true);
	}
	
	public void HidePhotoPanel()
	{
		photoPanel.gameObject.SetActive(false);
	}
	
	/**
	 * Screen changing
	 */
	public void ShowPanel(ScreenType panelType, bool hideCurrent)
	{
		UIPanel panel = GetPanelByType(panelType);
		ShowPanel(panel, hideCurrent);
	}
	
	public void ShowPanel(UIPanel panel, bool hideCurrent)
	{
		// With hideCurrent false, the new panel is stacked over the current one, which stays
		// visible.
		if (_currentPanel != null && hideCurrent)
			HidePanel(_currentPanel);
		
		Debug.Log("GUI > change panel \"" + panel + "\" " + (hideCurrent ? "and hide current \"" + _currentPanel : "\""));
		// The previous panel changes only when the current one is hidden. A stacked panel
		// therefore leaves the back target unchanged.
		if (hideCurrent)
			_previousPanel = _currentPanel;
		
		_currentPanel = panel;
		
		_currentPanel.gameObject.SetActive(true);
		// Refresh runs after activation, so the panel updates while its GameObject is active.
		_currentPanel.Refresh();
		_currentPanel.enabled = true;
	}
	
	public void ShowPanel(UIPanel panel)
	{
		ShowPanel(panel, true);
	}
	
	public void ShowPanel(ScreenType panelType)
	{
		UIPanel panel = GetPanelByType(panelType);
		ShowPanel(panel, true);
	}
	
	public void HidePanel(UIPanel panel)
	{
		Debug.Log("GUI > hide panel: " + panel);
		panel.gameObject.SetActive(false);
	}
	
	public void HidePanel(ScreenType panelType)
	{
		UIPanel panel = GetPanelByType(panelType);
		HidePanel(panel);
	}
	
	public void HidePanels(UIPanel[] panels)
	{
		foreach (UIPanel panel in panels)
			HidePanel(panel);
	}
	
	public void HidePanels(params ScreenType[] panels)
	{
		foreach (ScreenType panel in panels)
			HidePanel(panel);
	}
	
	/// <summary>
	/// Going back calls ShowPanel with hiding, which makes the panel being left the new previous
	/// panel. For example, Title then Settings gives previous Title; going back shows Title and
	/// sets previous to Settings, so repeated calls toggle between the two.
	/// </summary>
	public void ChangePanelBack()
	{
		if (_previousPanel != null)
			ShowPanel(_previousPanel);
	}
	
	public static UIPanel GetPanelByType(ScreenType type)
	{
		return _panels[type];
	}
	
	
	public void ShowHintOverlay(string text)
	{
		Debug.Log("GUI > show hint overlay: \"" + text + "\"");
		hintOverlay.gameObject.SetActive(true);
		hintOverlay.SetHintText(text);
	}
	
	public void ShowHintOverlay(Strings stringId)
	{
		// Looks up the text for the key through GameRoot.Language and shows it as overlay text.
		ShowHintOverlay(GameRoot.Language.GetString(stringId));
	}
	
	/// <summary>
	/// Overlays bypass the current and previous tracking, so they do not affect ChangePanelBack.
	/// </summary>
	public void ShowOverlay(ScreenType panelType)
	{
		UIPanel panel = GetPanelByType(panelType);
		panel.gameObject.SetActive(true);
		panel.Refresh();
	}
	
	public void HideOverlay(ScreenType panelType)
	{
		UIPanel panel = GetPanelByType(panelType);
		panel.gameObject.SetActive(false);
	}
}
