/*
 * Drives the aircraft carousel. Each time the centering component settles on a child, it shows or
 * hides the scroll arrows based on that item's drone type. It enables the play button and selects
 * the aircraft in the mission manager only when the item is unlocked. A successful purchase of the
 * unlock-all store item refreshes the buttons with a forced unlock. That handler is subscribed in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;

[RequireComponent (typeof(UICenterOnChild))]
public class AircraftList : MonoBehaviour {
	
	public UIImageButton playButton;
	
	// arrows
	public UIImageButton scrollLeft;
	public UIImageButton scrollRight;
	
	private UICenterOnChild _center;
	
	private void OnEnable() {
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}

	private void HandleonPurchaseSuccessful (string productId)
	{
		StoreItem unlockAllItem = GameRoot.Store.FindItemByType(StoreItemType.UNLOCK_ALL);
		// Purchases of any other product leave the buttons unchanged.
		if (unlockAllItem.itemID == productId) {
			
			UpdateButtons(true);
		}
	}

	
	// Use this for initialization
	private void Start () {
		
		_center = GetComponent<UICenterOnChild>();
		_center.onFinished += OnCenterFinished;
		scrollLeft.gameObject.SetActive(false);
		scrollRight.gameObject.SetActive(true);
		playButton.gameObject.SetActive(true);
		
		UpdateButtons();
	}
	


	public void OnCenterFinished () {
		Debug.Log("AircraftList > selected item " + _center.centeredObject);
		UpdateButtons();
	}
	
	public void UpdateButtons(bool forceUnlock = false) {
		// Before centering has settled there is no item to read, so nothing changes.
		if (_center.centeredObject == null) {
			return;
		}
		AircraftListItem item = _center.centeredObject.GetComponent<AircraftListItem>();
		UnlockableItem locked = _center.centeredObject.GetComponent<UnlockableItem>();
		
		bool isUnlocked = true;
		// Items without an UnlockableItem component count as unlocked.
		if (locked != null) {
			isUnlocked = !locked.isLocked;
		}
		
		// Predator is treated as the first entry and X47 as the last, so the arrow pointing past
		// either end is hidden.
		scrollLeft.gameObject.SetActive(item.droneType != DroneType.Predator);
		scrollRight.gameObject.SetActive(item.droneType != DroneType.X47);
		
		// The forced unlock overrides the lock check that ran above.
		if (forceUnlock) {
			isUnlocked = true;
		}
		
		if (isUnlocked) {
			GameRoot.Missions.SelectAircraft(item.droneType);
			playButton.GetComponentInChildren<UISprite>().color = Color.white;
			playButton.enabled = true;
		} else {
			// A locked item dims the play button to half alpha and leaves the previous aircraft
			// selection in place.
			playButton.GetComponentInChildren<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
			playButton.enabled = false;
		}
		
	}
	
	private void OnDisable() {
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}
}
