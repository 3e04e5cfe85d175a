namespace AnimationOrTween
{
	/// <summary>
	/// Condition used when disabling an animation after it finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 pairs with Reverse, 1 with Forward.
		/// </summary>
		DisableAfterReverse  = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
