using UnityEngine;

namespace Events
{
    /// <summary>
    /// Forwards the engine's messages on its object (clicks, triggers) as events, with the object
    /// as sender.
    /// </summary>
    public class EventRouter : MonoBehaviour
    {
        public event SenderEventHandler MouseUpAsButton;
        public event ColliderEventHandler TriggerStayed;

        private void OnMouseUpAsButton()
        {
            if (MouseUpAsButton != null)
                MouseUpAsButton(gameObject);
        }

        private void OnTriggerStay(Collider other)
        {
            if (TriggerStayed != null)
                TriggerStayed(gameObject, other);
        }
    }
}
