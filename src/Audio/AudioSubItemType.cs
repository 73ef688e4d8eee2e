/*
 * Marks a sub-item as a Clip (0) or an Item (1).
 */
namespace Audio
{
	public enum AudioSubItemType
	{
		Clip = 0,
		Item = 1,
	}
}
