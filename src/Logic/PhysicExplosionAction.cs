/*
 * Pushes every Rigidbody near the origin outward with Unity's explosion force and resolves in the
 * same call.
 */
using UnityEngine;

using Inspector;

namespace Logic
{
    [Descriptor(Name = "Physic Explosion"), AdvancedInspector]
    [AddComponentMenu("")]
	public class PhysicExplosionAction : LogicAction
    {
        [Inspect, SerializeField]
        private LogicReference origin;
        [Inspect, SerializeField]
        private float force;
        [Inspect, SerializeField]
        private float range;

        public override bool Play()
        {
            GameObject o = origin;
            // A missing origin still reports the action as done.
            if (!o)
                return true;

            Vector3 position = o.transform.position;
            Collider[] hitColliders = Physics.OverlapSphere(position, range);
            for (int i = 0, imax = hitColliders.Length; i < imax; i++)
            {
                // Only bodies on each hit collider's own GameObject are pushed, once per collider,
                // so an object with two colliders in range gets the force twice.
                Rigidbody[] rigidBodies = hitColliders[i].GetComponents<Rigidbody>();
                for (int j = 0, jmax = rigidBodies.Length; j < jmax; j++)
                {
                    rigidBodies[j].AddExplosionForce(force, position, range);
                }
            }
            return true;
        }
    }
}
