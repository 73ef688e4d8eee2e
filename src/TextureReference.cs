using System;
using UnityEngine;

/// <summary>
/// Closed non-generic subclass so Unity's serializer can store a texture reference as a field.
/// </summary>
[Serializable]
public class TextureReference : UWeakReference<Texture> {

}
