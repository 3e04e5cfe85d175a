/*
 * Drives the purchase popup. On enable it greys out and disables the purchase button unless the
 * store reports its product list ready, and it subscribes to the store's purchase-success event.
 * It unsubscribes on disable, so a hidden popup gets no notifications. When the unlock-all product
 * is reported bought, it hides the purchase overlay.
 */
using UnityEngine;

public class ProcessPruchasePopup : MonoBehaviour 
{
	public UIImageButton purchaseButton;
	public UILabel messageLabel;
	
	void Awake()
	{
		messageLabel.text = string.Empty;
	}
	
	void OnEnable()
	{
		Debug.Log("ProcessPruchasePopup > prepare");
		
		if (GameRoot.Store.productListReady)
			EnablePurchase();
		else
            DisablePurchase();
		
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}
	
	void OnProductListReady()
	{
		EnablePurchase();
	}
	
	void OnProductListFailed()
	{
		ShowError();
	}
	
	void DisablePurchase()
	{
		// Alpha 0.5 makes the button sprite half transparent, marking it unavailable.
		purchaseButton.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1, 0.5f);
		purchaseButton.enabled = false;
	}
	
	void EnablePurchase()
	{
		messageLabel.text = string.Empty;
		purchaseButton.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1, 1);
        purchaseButton.enabled = true;
	}
	
	void ShowError()
	{
		messageLabel.text = "Product unavailable";
	}
	
	void OnDisable()
	{
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}

	//>>>LISTENERS>>>
	void HandleonPurchaseSuccessful (string productId)
	{
		// Only the main item ID is compared here. A purchase reported under the discount ID would
		// leave the overlay open.
		if (productId == StoreItem.UNLOCK_ALL.itemID)
			GameRoot.Gui.HideOverlay(ScreenType.PurchaseOverlay);
	}
	//<<<LISTENERS<<<

}
