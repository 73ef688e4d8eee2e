// Stand-in for TextMesh Pro's UI text component: a Graphic holding its text, which draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        /// <summary>The text shown; copied with the component like the engine's serialized fields.</summary>
        public string text { get { return m_Text; } set { m_Text = value; } }
    }
}
