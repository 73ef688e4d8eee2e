using System;
using UnityEngine.Events;

namespace UI
{
    /// <summary>
    /// Button that switches between on and off on each click and reports the new state through
    /// toggleEvent.
    /// </summary>
    public class UToggleButton : UButton
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        /// <summary>
        /// The state the button shows, set by its owner from the stored setting.
        /// </summary>
        public bool overrideDefaultState;

        public ToggleEvent toggleEvent = new ToggleEvent();
    }
}
