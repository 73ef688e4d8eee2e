/*
 * Looks up Unity's physics layer indices and navigation mesh area indices by name once, then
 * returns the same two cache objects from read-only properties on every call. A name that isn't
 * defined in the project gives -1.
 */
using UnityEngine;

public static class GameLayer
{
    public class LayerCache
    {
        public int DEFAULT = LayerMask.NameToLayer("Default");
        public int TRANSPARENT_FX = LayerMask.NameToLayer("TransparentFX");
        public int IGNORE_RAYCAST = LayerMask.NameToLayer("Ignore Raycast");
        public int WATER = LayerMask.NameToLayer("Water");
    }

    public class NavMeshLayerCache
    {
        public int DEFAULT = NavMesh.GetAreaFromName("Default");
        public int NOT_WALKABLE = NavMesh.GetAreaFromName("Not Walkable");
        public int JUMP = NavMesh.GetAreaFromName("Jump");
    }

    /// <summary>
    /// These static initializers run on first use of the class, so the lookups happen only once.
    /// </summary>
    private static LayerCache layers = new LayerCache();
    private static NavMeshLayerCache navMeshLayers = new NavMeshLayerCache();

    public static LayerCache Layers
    {
        get
        {
            return layers;
        }        
    }

    public static NavMeshLayerCache NavMeshLayers
    {
        get
        {
            return navMeshLayers;
        }
    }
}
