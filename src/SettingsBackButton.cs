/*
 * Returns from settings to the pause overlay during play, and to the title screen otherwise.
 */
using UnityEngine;

public class SettingsBackButton : MonoBehaviour 
{
	void OnClick() {

		if (GameRoot.State.isGameState) {
			GameRoot.Gui.ShowPanel(ScreenType.PauseOverlay, true);
		} else {
			GameRoot.Gui.ShowPanel(ScreenType.Title, true);
		}
	}
}
