/// <summary>
/// Enumerates two location choices: DesertStorm (value 0) and FijiIsland (value 1).
/// </summary>
public enum LocationType
{
	DesertStorm,
	FijiIsland
};
