// Engine stand-in: RectTransform, a Transform with a rectangle.
namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
    }
}
