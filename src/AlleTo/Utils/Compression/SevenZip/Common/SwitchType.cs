/*
 * Lists five switch kinds, Simple through PostChar, numbered 0 to 4 in declaration order.
 */
namespace AlleTo.Utils.Compression.SevenZip.Common

{
	public enum SwitchType
	{
		Simple,
		PostMinus,
		LimitedPostString,
		UnLimitedPostString,
		PostChar
	};
}
