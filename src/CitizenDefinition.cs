using System;
using UnityEngine;

/// <summary>
/// One citizen: the prefab spawned in the level and the picture shown in the HUD and yearbook.
/// </summary>
[Serializable]
public class CitizenDefinition
{
    public GameObject prefab;
    public TextureReference Picture;
}
