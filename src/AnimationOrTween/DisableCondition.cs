/*
 * Uses the same sign scheme as Direction, with 0 meaning never disable.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Whether the target should be disabled once an animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
