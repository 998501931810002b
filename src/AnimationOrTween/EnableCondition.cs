/*
 * Gives three choices, numbered 0 to 2, for a disabled target before playing.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// How a disabled target is handled when an animation is requested.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
