/*
 * Purchase button that is shown only while its store item is not bought, and hides itself when a
 * purchase of that item's id succeeds. The success handler is added on enable and removed on
 * disable. A click opens the purchase overlay, or the pro version page when openPopup is false.
 */
using UnityEngine;

public class PurchaseProductButton : MonoBehaviour
{
	public StoreItemType itemType;
	public bool openPopup = true;
	
	private string _itemId;
	
	void OnEnable() {
		StoreItem item = GameRoot.Store.FindItemByType(itemType);
		_itemId = item.itemID;
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
		if (item.isBought) {
			this.gameObject.SetActive(false);
		} else {
			this.gameObject.SetActive(true);
		}
	}
	
	void HandleonPurchaseSuccessful (string productId)
	{
		// Purchases of other items leave this button visible.
		if (productId == _itemId) {
			this.gameObject.SetActive(false);
		}
	}

	void OnClick() {
		Debug.Log("PurchaseProductButton > trying to purchase item: " + itemType.ToString());
		if (openPopup) {
			GameRoot.Gui.ShowOverlay(ScreenType.PurchaseOverlay);
		} else {
			Application.OpenURL(Config.ProVersionUrlAndroid);
		}
	}
	
	void OnDisable() {
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}
}
