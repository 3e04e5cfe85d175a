/*
 * Hides the configured panel through the GUI when clicked.
 */
using UnityEngine;

public class HidePanelCommand : MonoBehaviour 
{
	public ScreenType panel;
	void OnClick() {
		GameRoot.Gui.HidePanel(panel);
	}
}
