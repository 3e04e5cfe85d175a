/*
 * Pauses the game through GameRoot when this widget is clicked.
 */
using UnityEngine;

public class PauseGameCommand : MonoBehaviour 
{
	void OnClick() {
		GameRoot.PauseGame();
	}
}
