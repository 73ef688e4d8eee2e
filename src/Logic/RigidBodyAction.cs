/*
 * Sets isKinematic and useGravity on the Rigidbody of each referenced object and resolves in the
 * same call.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [Descriptor(Name = "Set RigidBody"), AddComponentMenu(""), AdvancedInspector]
    public class RigidBodyAction : LogicAction
    {
        [SerializeField, Inspect]
        private LogicReference[] rigidBodies;
        [Inspect, SerializeField]
        private bool useGravity;
        [SerializeField, Inspect]
        private bool isKinematic;

        public override bool Play()
        { 
            for (int i = 0, imax = rigidBodies.Length; i < imax; i++)
            {
                // Each reference is resolved separately; missing objects and objects without a
                // Rigidbody are skipped without stopping the loop.
                GameObject o = rigidBodies[i];
                if (o)
                {
                    Rigidbody rigid = o.GetComponent<Rigidbody>();
                    if (rigid)
                    {
                        // Both flags are always written, so an unticked box turns that setting
                        // off.
                        rigid.isKinematic = this.isKinematic;
                        rigid.useGravity = this.useGravity;
                    }
                }
            }
            return true;
        }
    }
}
