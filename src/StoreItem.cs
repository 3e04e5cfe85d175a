/*
 * Describes a purchasable product by type, product ID, optional discount ID and bought flag. Only
 * the bought flag can change after construction. UNLOCK_ALL is a single shared static instance, so
 * marking it bought is seen everywhere it is referenced.
 */
using UnityEngine;

public class StoreItem 
{
	/// <summary>
	/// The empty discount ID means lookups by discount ID match only an empty string.
	/// </summary>
	public static StoreItem UNLOCK_ALL = new StoreItem(
		StoreItemType.UNLOCK_ALL, 
		false, 
		"com.renvoro.aircombat.unlockall",
		string.Empty);
	
	public StoreItemType itemType { get { return _type; } }
	public bool isBought {	get { return _isBought; } set { _isBought = value; } }
	public string itemID { get { return _ID; } }
	public string itemDiscountID { get { return _discountID; } }
	
	private StoreItemType _type;
	private bool _isBought;
	private string _ID;
	private string _discountID;
	
	public StoreItem (StoreItemType type, bool isBought, string ID, string discountID)
	{
		_type = type;
		_isBought = isBought;
		_ID = ID;
		_discountID = discountID;
	}
	
	
	public override string ToString ()
	{
		return string.Format ("[StoreItem: itemType={0}, isBought={1}, itemID={2}, itemDiscountID={3}]", itemType, isBought, itemID, itemDiscountID);
	}


}
