/*
 * Actor storing a GameObjectReference; reading Instance looks the object up by GUID, and assigning
 * one records its ID, name and scene.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AdvancedInspector]
    [AddComponentMenu("")]
    public class GameObjectReferenceActor : LogicActor
    {
        [Inspect, SerializeField]
        private GameObjectReference instance;

        public override GameObject Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }
    }
}
