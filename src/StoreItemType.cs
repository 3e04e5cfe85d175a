/// <summary>
/// Items sold in the store; UNLOCK_ALL is the only member.
/// </summary>
public enum StoreItemType
{
	UNLOCK_ALL,
};
