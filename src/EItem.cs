/// <summary>
/// Item identifiers HOOK to REMOTE are 1 to 4; NONE is 0, the default.
/// </summary>
public enum EItem
{
	NONE = 0,
	HOOK = 1,
	MAGNET = 2,
	JETPACK = 3,
	REMOTE = 4,
}
