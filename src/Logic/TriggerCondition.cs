/*
 * Condition that holds while a target object is reported inside a trigger by the trigger's
 * EventRouter. Init subscribes to the router, each FixedUpdate clears the flag, and the
 * TriggerStayed callback sets it again when the reported collider belongs to the target.
 */
using UnityEngine;

using Inspector;
using Events;

namespace Logic
{
    [AdvancedInspector]
    [Descriptor(Name = "Trigger Zone")]
    [AddComponentMenu("")]
    public class TriggerCondition : LogicCondition
    {
        [Inspect]
        public GameObjectReference target;
        [Inspect]
        public GameObjectReference trigger;

        private EventRouter sender;
        private bool collided;
        private bool started;

        public override void Init()
        {
            GameObject trig = trigger;
            // Without a router on the trigger, sender stays null and Play never returns true.
            if (trig != null)
                sender = trig.GetComponent<EventRouter>();

            if (sender != null)
                sender.TriggerStayed += TriggerStayed;
        }

        void FixedUpdate()
        {
            collided = false;
        }

        protected void TriggerStayed(object sender, Collider collider)
        {
            GameObject targ = target;
            // Only the collider's own GameObject is matched, not its parents.
            if ((targ != null) && (targ == collider.gameObject))
                collided = true;
        }

        public override void Enable()
        {
            started = true;
        }

        public override bool Play()
        {
            if (!started || sender == null)
                return false;

            return collided;
        }

        public override void Disable()
        {
            started = false;

            base.Disable();
        }
    }
}
