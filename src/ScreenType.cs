/// <summary>
/// Menu screens, followed by the pause, HUD, loading and purchase overlays.
/// </summary>
public enum ScreenType
{
	Title,
	Settings,
	SelectAircraft,
	SelectLocation,
	Objectives,
	MissionSelect,
	Briefing,
	MissionFail,
	MissionSuccess,

	PauseOverlay,
	HUD,
	LoadingOverlay,

	PurchaseOverlay
};
