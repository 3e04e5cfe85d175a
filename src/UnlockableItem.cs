/*
 * Shows or hides UI for an item that unlocks either when its store item is owned or when the
 * player reaches a rank. On enable it checks both conditions, toggles the locked and unlocked
 * object lists, and fades the listed sprites. It then listens for purchases of its store item
 * until disabled.
 */
using UnityEngine;

public class UnlockableItem : MonoBehaviour {
	public bool forceLocked;
	public GameObject[] showWhenLocked;
	public GameObject[] showWhenUnlocked;
	public UISprite[] fadeOutWhenLocked;
	
	public StoreItemType unlockingStoreItem;
	
	public UILabel injectRankToLabel;
	public float fadeOutStrength = .5f;
	
	public string unlockingRankName = string.Empty;
	
	/// <summary>
	/// Once cleared it stays cleared, because both checks in CheckState run only while it is still
	/// set.
	/// </summary>
	private bool _locked = true;
	
	public bool isLocked { get { return _locked; } }
	
	private void Start() {
		// inject rank into text
		if (injectRankToLabel != null) {
			// The label's own text is the format pattern, with the rank name as its argument; this
			// runs once, in Start.
			injectRankToLabel.text = string.Format( injectRankToLabel.text, unlockingRankName);
		}
	}
	
	private void OnEnable() {
		CheckState();
		ProcessState();
		
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}

	void HandleonPurchaseSuccessful (string productId)
	{
		var storeItem = GameRoot.Store.FindItemByType(unlockingStoreItem);
		if (productId == storeItem.itemID) {
			_locked = false;
			ProcessState();
		}
	}

	private void CheckState() {
		// check lifetime purchase
		if (_locked) {
			var lifetime = GameRoot.Store.FindItemByType(unlockingStoreItem);
			if (lifetime.isBought) _locked = false;
		}
		
		// check rank
		if (_locked) {
			var playerRank = GameRoot.Missions.playerProgress.rank;
			var unlockRank = GameRoot.Language.gameDesign.GetRankByName( unlockingRankName );
			// When the rank name is unknown, the item stays locked.
			if (unlockRank == null) {
				Debug.Log("UnlocakbleItem > failed to get rank for name \"" + unlockingRankName + "\"");
				return;
			}
			// The item stays locked while the player's rank compares below the required rank; an
			// equal or higher rank unlocks it.
			_locked = playerRank.Compare( unlockRank ) < 0;
		}	
	}
	
	private void ProcessState() {
		foreach (GameObject go in showWhenLocked) {
			go.SetActive( _locked );
		}
		foreach (GameObject go in showWhenUnlocked) {
			go.SetActive( !_locked );
		}
		foreach (UISprite sprite in fadeOutWhenLocked) {
			var color = sprite.color;
			// Sprites keep their color, but their alpha becomes fadeOutStrength (0.5 by default)
			// when locked and 1 when unlocked.
			color.a = _locked ? fadeOutStrength : 1f;
			sprite.color = color;
		}
	}
	
	void OnDisable() {
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}
}
