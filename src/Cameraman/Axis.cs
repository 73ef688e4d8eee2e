/*
 * Values 1, 2 and 4 are separate bits, so X | Z gives 5.
 */
namespace Cameraman
{
	public enum Axis
	{
		X = 1,
		Y = 2,
		Z = 4,
	}
}
