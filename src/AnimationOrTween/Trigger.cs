namespace AnimationOrTween
{
	/// <summary>
	/// How an animation should be triggered on the target game object.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick is zero, so an unset trigger field holds OnClick.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
