/// <summary>
/// Citizen identifiers numbered 1 to 25 in declaration order, with NONE as 0, the enum's default
/// value, standing for no citizen.
/// </summary>
public enum ECitizen
{
	NONE = 0,
	ALAN = 1,
	ANAIS = 2,
	ANTON = 3,
	BILLY = 4,
	CARMEN = 5,
	CARRIE_KRUEGER = 6,
	DARWIN = 7,
	GARY = 8,
	GRANNY_JOJO = 9,
	HAROLD_WILSON = 10,
	HOTDOG_GUY = 11,
	JUKE = 12,
	KAREN = 13,
	LARRY = 14,
	LESLIE = 15,
	LOUIE = 16,
	MARVIN = 17,
	MASAMI = 18,
	MR_SMALLS = 19,
	NICOLE = 20,
	OCHO = 21,
	PENNY = 22,
	PRINCIPAL_BROWN = 23,
	SARAH = 24,
	TOBIAS = 25,
}
