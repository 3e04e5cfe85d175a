/// <summary>
/// Two follow placements, from behind or from overhead.
/// </summary>
public enum FollowMode
{
	Behind,
	Overhead
};
