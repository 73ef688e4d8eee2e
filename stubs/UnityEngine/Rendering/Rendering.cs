// Engine stand-in: the render-state enums a material's settings take, numbered as the engine numbers them.
namespace UnityEngine.Rendering
{
    public enum BlendMode { SrcAlpha = 5, OneMinusSrcAlpha = 10 }

    public enum CullMode { Off = 0 }
}
