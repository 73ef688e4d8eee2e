/*
 * Five bundle steps, Launching (0) through Loaded (4), in declaration order.
 */
namespace Bundles
{
	public enum AssetBundleSteps
	{
		Launching,
		Getting,
		Downloading,
		Loading,
		Loaded,
	}
}
