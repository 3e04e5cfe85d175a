/*
 * On click, refreshes the GUI buttons and then unpauses through GameRoot.
 */
using UnityEngine;

public class UnpauseGameCommand : MonoBehaviour {
	
	private void OnClick() {
		GameRoot.Gui.UpdateButtons();
		GameRoot.UnpauseGame();
	}
}
