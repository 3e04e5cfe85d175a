/*
 * Passes the press state to the afterburner control: true while held, false on release.
 */
using UnityEngine;

public class AfterburnerCommand : MonoBehaviour 
{
	void OnPress(bool hold) {
		GameRoot.Controls.ActivateAfterburner(hold);
	}
}
