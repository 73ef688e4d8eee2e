/*
 * Build targets whose values are each a distinct power of two, from 1 up to 1048576 (2 to the
 * 20th), so every target has its own bit.
 */
namespace Bundles
{
	public enum AssetBuildTarget
	{
		StandaloneOSXUniversal = 1,
		StandaloneOSXIntel = 2,
		StandaloneWindows = 4,
		WebPlayer = 8,
		WebPlayerStreamed = 16,
		Wii = 32,
		iPhone = 64,
		PS3 = 128,
		XBOX360 = 256,
		Android = 512,
		StandaloneGLESEmu = 1024,
		NaCl = 2048,
		StandaloneLinux = 4096,
		FlashPlayer = 8192,
		StandaloneWindows64 = 16384,
		MetroPlayer = 32768,
		StandaloneLinux64 = 65536,
		StandaloneLinuxUniversal = 131072,
		WP8Player = 262144,
		StandaloneOSXIntel64 = 524288,
		BlackBerry = 1048576,
	}
}
