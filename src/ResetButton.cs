/*
 * Hides the mission-failed panel, then restarts the mission, when clicked.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour 
{
	void OnClick() {
		GameRoot.Gui.HidePanel(ScreenType.MissionFail);
		GameRoot.StartMission();
	}
}
