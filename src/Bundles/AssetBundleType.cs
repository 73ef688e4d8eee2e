/*
 * Asset bundle categories numbered 0 to 14, from Localization to Misc.
 */
namespace Bundles
{
	public enum AssetBundleType
	{
		Localization = 0,
		Achievement = 1,
		Products = 2,
		Audios = 3,
		Musics = 4,
		Textures = 5,
		Meshes = 6,
		Animations = 7,
		Characters = 8,
		Prefabs = 9,
		Items = 10,
		UI = 11,
		Scenes = 12,
		World = 13,
		Misc = 14,
	}
}
