/// <summary>
/// Update timing choices: DefaultUpdate (0), LateUpdate (1) or FixedUpdate (2).
/// </summary>
public enum UpdateType
{
	DefaultUpdate = 0,
	LateUpdate = 1,
	FixedUpdate = 2,
}
