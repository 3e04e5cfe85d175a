// Stand-in for the flight-sim plug-in's Conversions: unit factors.
public static class Conversions
{
	/// <summary>
	/// Feet in one metre.
	/// </summary>
	public const float MetersToFeet = 3.28084f;
}
