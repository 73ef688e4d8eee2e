using UnityEngine;

namespace UI
{
    /// <summary>
    /// A view prefab that UIManager has pooled ahead of time, with the alpha its canvas group had
    /// before pooling.
    /// </summary>
    public class PreloadedViewInfo
    {
        public GameObject viewPrefab;
        public float initialAlpha;

        public PreloadedViewInfo(GameObject viewPrefab, float initialAlpha)
        {
            this.viewPrefab = viewPrefab;
            this.initialAlpha = initialAlpha;
        }
    }
}
