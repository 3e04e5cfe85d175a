/*
 * Opens the configured screen when the image button is enabled; otherwise it shows the purchase
 * overlay.
 */
using UnityEngine;

[RequireComponent(typeof(UIImageButton))]
public class SelectAircraftCommand : MonoBehaviour
{
	public UICenterOnChild aircraftList;
	public ScreenType showScreen;
	
	void OnClick() {
		UIImageButton button = GetComponent<UIImageButton>();
		if (button.enabled) {
			GameRoot.Gui.ShowPanel(showScreen);
		} else {
			GameRoot.Gui.ShowOverlay(ScreenType.PurchaseOverlay);
		}
	}
}
