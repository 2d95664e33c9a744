/*
 * Three direction values: Reverse is -1, Toggle is 0 and Forward is +1.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
