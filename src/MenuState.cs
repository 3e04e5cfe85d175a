/*
 * Handles the menu state. Entering sets the menu camera and title music, and shows either the
 * title panel or, after a finished mission, the fail or success panel before resetting the
 * missions. Leaving hides the shared backdrop and the briefing and aircraft selection panels.
 */
using UnityEngine;

public class MenuState : StateBase {
	public UIPanel commonBack;
	
	private void Start() {
		GameRoot.Gui.HidePanels( ScreenType.MissionFail, ScreenType.MissionSuccess );
	}
	
	public override void EnterState()
	{
		commonBack.gameObject.SetActive(true);
		GameRoot.Cameras.SwitchMode( CameraMode.CameraMenu);
		
		if (!GameRoot.Missions.isComplete) {
			GameRoot.Gui.ShowPanel(ScreenType.Title);
		}else {
			if (GameRoot.Missions.isFailed) {
				GameRoot.Gui.ShowPanel(ScreenType.MissionFail);
			}else {
				GameRoot.Gui.ShowPanel(ScreenType.MissionSuccess);
			}
			// Reset runs only after the result panel has been chosen, because the choice reads the
			// mission flags.
			GameRoot.Missions.Reset();
		}
		GameRoot.Music.PlayMusic(SoundManager.MusicTrackId.TitleMusic);
		
		base.EnterState ();
	}

	public override void LeaveState()
	{
		commonBack.gameObject.SetActive(false);
		GameRoot.Gui.HidePanels( ScreenType.Briefing, ScreenType.SelectAircraft );
		base.LeaveState ();
	}
}
