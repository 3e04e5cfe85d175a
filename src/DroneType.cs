/// <summary>
/// Five drone kinds, named like the Prefabs drones but ordered differently.
/// </summary>
public enum DroneType
{
	GlobalHawk,
	Predator,
	Reaper,
	X47,
	AGM158
};
