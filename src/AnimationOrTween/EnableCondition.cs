namespace AnimationOrTween
{
	/// <summary>
	/// Condition used when enabling an animation.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero and thus the value of an unassigned field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
