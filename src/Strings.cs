/// <summary>
/// Identifiers for UI text: objective and mission hints come first, followed by drone names and
/// labels for weapons, reloading, rank and experience.
/// </summary>
public enum Strings
{
	MarkerHint,
	RelandHint,
	LocateHint,
	CrashHint,
	PhotoHint,
	BombHint,
	TakeOffHint,
	MachineGunHint,
	NukeHint,
	FreeFlightHint,
	TimedFlightHint,
	FlyAboveHint,
	FlyThroughHint,
	TargetDestroyed,
	MissionFailedHint,
	MissionCompleteHint,
	MissionTimeoutHint,

	DroneGlobalHawk,
	DroneReaper,
	DronePredator,
	DroneX47,
	DroneAGM158,
	Missiles,
	Ammo,
	Reloading,
	MissionSuccessLabel,
	NextRankLabel,
	NeedExpLabel,
	TakeoffMissionHint,
	TakeOffHint2,
};
