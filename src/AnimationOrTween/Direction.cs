/*
 * Play directions whose sign, -1, 0 or 1, gives the way.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Which direction an animation should play in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
