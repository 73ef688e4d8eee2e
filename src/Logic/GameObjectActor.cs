/*
 * Actor holding a GameObject set in the inspector or from code; Instance reads and writes the
 * public instance field.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AdvancedInspector]
    [AddComponentMenu("")]
    public class GameObjectActor : LogicActor
    {
        [SerializeField]
        public GameObject instance;

        [Inspect]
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
