/*
 * On click, shows the configured panel and hides the current one unless hideCurrent is false.
 */
using UnityEngine;

public class ChangeScreenCommand : MonoBehaviour
{
	public ScreenType panelType;
	public bool hideCurrent = true;
	void OnClick() {
		GameRoot.Gui.ShowPanel(panelType, hideCurrent);
	}
}
