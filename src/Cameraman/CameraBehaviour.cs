using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// The component on a camera that places it from its targets and positioners.
    /// </summary>
    public class CameraBehaviour : MonoBehaviour
    {
    }
}
