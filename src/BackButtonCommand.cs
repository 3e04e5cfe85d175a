/*
 * Switches the GUI back to the previous panel when this widget is clicked.
 */
using UnityEngine;

public class BackButtonCommand : MonoBehaviour
{
	void OnClick() {
		GameRoot.Gui.ChangePanelBack();
	}
}
