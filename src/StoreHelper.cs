/*
 * Tracks in-app purchases for a fixed product list. Bought state is stored in PlayerPrefs under
 * "StoreHelper_" plus the product ID, and each processed purchase is announced through
 * onPurchaseSuccessful. At start it replays saved purchases, or clears them when resetIAP is set.
 * It then marks every item bought when GameRoot.isFreeVersion is false, and only after that sets
 * productListReady. Purchase acts only in debugIAP mode, where it waits one fixed-update step and
 * then processes the item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreHelper : MonoBehaviour
{
	public delegate void PurchaseSuccessful(string productId);
	public event PurchaseSuccessful onPurchaseSuccessful;
	
	public bool resetIAP = false;
	public bool debugIAP = false;
	
	public bool productListReady { get; private set; }
	
	List<StoreItem> _items;
	
	private string[] _productIdentifiers = new string[]
	{
		StoreItem.UNLOCK_ALL.itemID
	};
	
	void Start()
	{
		Debug.Log("StoreHelper > initializing");

		productListReady = false;
		_items = new List<StoreItem>();
		_items.Add(StoreItem.UNLOCK_ALL);
		
		if (resetIAP)
			ResetPurchases();
		else
		{
			foreach (string productIdentifier in _productIdentifiers)
			{
				// GetInt returns 0 for a missing key, so a product never saved counts as not
				// bought.
				if (PlayerPrefs.GetInt("StoreHelper_" + productIdentifier) == 1)
				{
					ProcessPurchase(productIdentifier);
				}
			}
		}
		
		if (!GameRoot.isFreeVersion)
		{
			foreach (StoreItem item in _items)
			{
				// In the full version every item is processed as bought, which also saves the flag
				// and raises the success event for each item.
				ProcessPurchase(item.itemID);
			}
		}
		 
		// This is set last, so anyone checking productListReady sees true only after all saved and
		// full-version purchases have been applied.
		productListReady = true;
	}
	
	public void ResetPurchases()
	{
		foreach(string productIdentifier in _productIdentifiers) 
		{
			PlayerPrefs.SetInt("StoreHelper_" + productIdentifier, 0);
		}
	}
	
	public void LoadProductList()
	{
		
	}
	
	void HandleOnProductListFailed()
	{
		
	}
	
	void HandleOnProductListReady()
	{
		
	}
	
	public void RestorePurchase()
	{
		
	}
	
	StoreItem FindItemByID(string id)
	{
		foreach (StoreItem item in _items)
			if (item.itemID == id || item.itemDiscountID == id)
				return item;
			
		return null;
	}
	
	public StoreItem FindItemByType(StoreItemType type)
	{
		foreach (StoreItem item in _items)
			if (item.itemType == type)
				return item;
			
		return null;
	}
	
	public void ProcessPurchase(string itemId)
	{
		Debug.Log("StoreHelper > new purchase {" + itemId + "}");
		StoreItem item = FindItemByID(itemId);
		if (item == null)
		{
			Debug.LogWarning("StoreHelper > item not found");
			return;
		}
		
		// The list holds the shared static StoreItem instance, so this flag is visible to every
		// other reference to that item.
		item.isBought = true;
		
		PlayerPrefs.SetInt("StoreHelper_" + itemId, 1);
		
		// The event is null when nothing has subscribed, so it is checked before being raised.
		if (onPurchaseSuccessful != null)
			onPurchaseSuccessful(itemId);
	}
	
	//>>>LISTENERS>>>
	void OnPurchaseSuccessful(string productId)
	{
		ProcessPurchase(productId);
	}
	//<<<LISTENERS<<<
	
	
	void OnDisable()
	{
		
	}
	
	public void Purchase(StoreItemType itemType)
	{
		// FindItemByType returns null when no item has that type, and reading itemID then throws a
		// NullReferenceException.
		string itemId = FindItemByType(itemType).itemID;
		Purchase(itemId);
	}
	
	public void Purchase(string itemId)
	{
        if (debugIAP)
        {
			Debug.LogWarning("StoreHelper > debug mode");
			StartCoroutine(PurchaseInDebugLater(itemId));
            return;
        }
	}
	
	IEnumerator PurchaseInDebugLater(string itemId)
	{
		// The wait defers the simulated success by one physics step, so listeners are not called
		// synchronously inside Purchase.
		yield return new WaitForFixedUpdate();
		OnPurchaseSuccessful(itemId);
	}
	
	public void ProcessNewPurchase(string itemId)
	{
		// Unlike ProcessPurchase, this only raises the event. It neither marks the item bought nor
		// writes PlayerPrefs.
		if (onPurchaseSuccessful != null)
			onPurchaseSuccessful(itemId);
	}
}
