// Engine stand-in: renderers keep their state (enabled, sorting, material, colour) and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_SharedMaterial;
        bool instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }

        public string sortingLayerName
        {
            get { return SortingLayer.IDToName(sortingLayerID); }
            set { sortingLayerID = SortingLayer.NameToID(value); }
        }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; instanced = false; } }

        /// <summary>This renderer's own copy of its material, made on first use so the shared asset is left alone.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
                    m_SharedMaterial.name += " (Instance)";
                    instanced = true;
                }
                return m_SharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>The art is blank, so the box has no extent: it is the object's position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();

        /// <summary>
        /// Writing past the end grows the list with zero points up to that index, unlike Unity's
        /// LineRenderer, whose SetPosition never changes positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Default-Material"; }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (var pair in source.ints) ints[pair.Key] = pair.Value;
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public void SetInt(string name, int value) { ints[name] = value; }

        /// <summary>Readies this material for immediate drawing; there is no renderer here, so the pass is always ready.</summary>
        public bool SetPass(int pass) { return true; }
    }

    /// <summary>
    /// Find never gives null here, since it builds a new blank Shader for any name, unlike Unity,
    /// which gives null for a shader it cannot find.
    /// </summary>
    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        /// <summary>No shader is shipped: the named shader is a blank placeholder.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only the isPlaying flag is set, on this system or on the systems GetComponentsInChildren
        /// returns; unlike Unity, no particles are emitted or simulated.
        /// </summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.isPlaying = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.isPlaying = false;
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public struct SortingLayer
    {
        public static int NameToID(string name) { return ProjectSettings.sortingLayers.IndexOf(name) is int i && i >= 0 ? i : 0; }

        internal static string IDToName(int id) { return id >= 0 && id < ProjectSettings.sortingLayers.Count ? ProjectSettings.sortingLayers[id] : "Default"; }
    }
}
