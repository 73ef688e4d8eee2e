/// <summary>
/// Achievement identifiers numbered 1 to 12, with NONE as 0, the enum's default value.
/// </summary>
public enum EAchievement
{
	NONE = 0,
	CASH = 1,
	CITIZEN = 2,
	ISLAND = 3,
	SCORE = 4,
	SAVE_ALL_CITIZEN = 5,
	BUY_HAIRSPRAY = 6,
	BUY_REMOTE = 7,
	BUY_MAGNET = 8,
	BUY_STICKY_HAND = 9,
	USE_MAGIC_BALL = 10,
	USE_JANICE_HARD = 11,
	DO_TRIPLE_JUMP = 12,
}
