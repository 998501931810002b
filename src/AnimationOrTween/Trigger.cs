/*
 * Lists the input events that can start an animation, with plain, True and False variants.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Which type of event should cause an animation to play?
	/// </summary>

	public enum Trigger
	{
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
