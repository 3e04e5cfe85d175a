/*
 * Selects this location and opens the next screen. If an UnlockableItem on the same object reports
 * that it is locked, the purchase overlay is shown instead.
 */
using UnityEngine;

public class SelectLocationCommand : MonoBehaviour {

	public LocationType location;
	public ScreenType showScreen;
	
	void OnClick() {
		UnlockableItem locked = GetComponent<UnlockableItem>();
		if (locked != null) {
			if (locked.isLocked) {
				GameRoot.Gui.ShowOverlay(ScreenType.PurchaseOverlay);
			} else {
				LoadLocation();
			}
		} else {
			LoadLocation();
		}
	}
	
	private void LoadLocation() {
		GameRoot.Missions.SelectLocation(location);
		GameRoot.Gui.ShowPanel(showScreen);
	}
}
