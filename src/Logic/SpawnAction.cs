/*
 * Creates the owning SpawnActor's instance from its template when none exists, placed relative to
 * an optional target, and resolves once the actor has an instance.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AdvancedInspector]
    [Descriptor(Name = "Spawn Actor")]
	[AddComponentMenu("")]
    class SpawnAction : LogicAction
    {
        [Inspect, SerializeField]
        private LogicReference target;
        [Inspect, SerializeField]
        private Vector3 position;
        [Inspect, SerializeField]
        private Vector3 rotation;

        public override bool Play()
        {
            // Only a SpawnActor owner is handled; any other actor resolves at once.
            SpawnActor actor = Actor as SpawnActor;
            if (actor == null)
                return true;

            if (actor.Instance == null && actor.Template != null)
            {
                actor.Instance = Object.Instantiate(actor.Template);

                GameObject go = target;
                if (go != null)
                {
                    // Offsets are added per axis in world space: a target at (1,2,3) with position
                    // (0,1,0) gives (1,3,3), and the target's rotation does not turn the offset.
                    actor.Instance.transform.position = new Vector3(
                        go.transform.position.x + position.x,
                        go.transform.position.y + position.y,
                        go.transform.position.z + position.z);

                    actor.Instance.transform.eulerAngles = new Vector3(
                        go.transform.eulerAngles.x + rotation.x,
                        go.transform.eulerAngles.y + rotation.y,
                        go.transform.eulerAngles.z + rotation.z);
                }
                else
                {
                    // Without a target, position and rotation are taken as absolute values.
                    actor.Instance.transform.position = position;
                    actor.Instance.transform.eulerAngles = rotation;
                }
            }

            // With no template and no instance this stays false on every call.
            return actor.Instance != null;
        }
    }
}
