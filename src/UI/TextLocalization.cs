/*
 * Sets the sibling TextMeshPro label once at Start from the string conversion of the serialized
 * TextID.
 */
using Localization;
using TMPro;
using UnityEngine;

namespace UI
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextLocalization : MonoBehaviour
    {
        public TextID text = new ();

        private void Start()
        {
            GetComponent<TextMeshProUGUI>().text = (string)text;
        }
    }
}
