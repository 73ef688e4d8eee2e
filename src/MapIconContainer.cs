/*
 * Holds the map frame texture and a serialized lookup from map icon type to sprite, which
 * MapPrompt reads through Instance.
 */
using UnityEngine;
using Inspector;

public class MapIconContainer : Manager<MapIconContainer>
{
	[System.Serializable]
	public class MapIconDictionary : UDictionary<MapIconType, Sprite> {}
	[HideInInspector]
	public const int MAP_SIZE = 10;
	
	public Texture mapFrameTexture;
	public MapIconDictionary MapIcons = new MapIconDictionary();
}
