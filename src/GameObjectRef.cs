using System;
using UnityEngine;

/// <summary>
/// Closed non-generic subclass so Unity's serializer can store a prefab reference as a field.
/// </summary>
[Serializable]
public class GameObjectRef : UWeakReference<GameObject> {

}
