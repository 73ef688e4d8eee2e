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
        /// The state the button shows, set by its owner from the stored setting; each accepted click
        /// switches it.
        /// </summary>
        public bool overrideDefaultState;

        public ToggleEvent toggleEvent = new ToggleEvent();

        /// <summary>
        /// The switch listens to the button's click, so the button's guards apply to it too.
        /// </summary>
        private void Start()
        {
            onClick.AddListener(Toggle);
        }

        private void Toggle()
        {
            overrideDefaultState = !overrideDefaultState;
            toggleEvent.Invoke(overrideDefaultState);
        }
    }
}
