/*
 * Scene states Stop (0), Play (1), Pause (2) and Resolved (3).
 */
namespace Stage
{
	public enum SceneState
	{
		Stop = 0,
		Play = 1,
		Pause = 2,
		Resolved = 3,
	}
}
