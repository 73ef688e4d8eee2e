/*
 * Four loop modes numbered 0 to 3, from DoNotLoop to LoopSequenceGapless.
 */
namespace Audio
{
	public enum AudioLoopMode
	{
		DoNotLoop = 0,
		LoopSubItem = 1,
		LoopSequence = 2,
		LoopSequenceGapless = 3,
	}
}
