using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Text entry widget; Input is the input field whose text is read and written.
    /// </summary>
    public class UInputField : MonoBehaviour
    {
        public InputField Input;
    }
}
