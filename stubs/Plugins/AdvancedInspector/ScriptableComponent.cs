// Stand-in for Advanced Inspector's ScriptableComponent: the base of the game's ScriptableObject sub-assets.
using UnityEngine;

/// <summary>Global, like ComponentMonoBehaviour; the game derives from it and calls none of its members.</summary>
public abstract class ScriptableComponent : ScriptableObject { }
