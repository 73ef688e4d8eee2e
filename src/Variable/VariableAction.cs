/*
 * Nine actions numbered 0 to 8: Set, then each arithmetic operation paired with its To variant.
 */
namespace Variable
{
	public enum VariableAction
	{
		Set = 0,
		Addition = 1,
		AdditionTo = 2,
		Substraction = 3,
		SubstractionTo = 4,
		Multiplication = 5,
		MultiplicationTo = 6,
		Division = 7,
		DivisionTo = 8,
	}
}
