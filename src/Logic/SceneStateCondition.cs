/*
 * Condition that holds while the chosen Stage scene is in the chosen state, read afresh on every
 * Play; with no scene set it is false.
 */
using UnityEngine;
using Inspector;
using Stage;

namespace Logic
{
    [AdvancedInspector]
    [Descriptor(Name = "Scene State Condition")]
    [AddComponentMenu("")]
    public class SceneStateCondition : LogicCondition
    {
        [Inspect, SerializeField]
        private Stage.Stage scene;
        [Inspect, SerializeField]
        private Stage.SceneState state;

        public override bool Play()
        {
            if (scene == null)
                return false;

            return scene.State == state;
        }
    }
}
