namespace AnimationOrTween
{
	/// <summary>
	/// Tween direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values: negating Forward (1) as int gives Reverse (-1); Toggle stays 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}
}
