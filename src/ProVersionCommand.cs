/*
 * Opens the Android store page for the pro version when this widget is clicked.
 */
using UnityEngine;

public class ProVersionCommand : MonoBehaviour 
{
	void OnClick() {
		Application.OpenURL(Config.ProVersionUrlAndroid);
	}
}
