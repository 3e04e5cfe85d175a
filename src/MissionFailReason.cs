/// <summary>
/// Reasons a mission can end in failure, such as crashing or timing out.
/// </summary>
public enum MissionFailReason
{
	PlaneCrashed,
	PrimaryTaskFailed,
	Timeout,
	UserCancelled,
	OutOfWeapons,
}
