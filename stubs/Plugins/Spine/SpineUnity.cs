// Stand-in for the Spine runtime's namespace Spine.Unity: SplashScreen.cs imports it and uses none of its types.
namespace Spine.Unity
{
    /// <summary>Not a Spine type: a namespace exists only through a type, and the game names none of Spine's.</summary>
    internal static class NamespaceMarker { }
}
