using System;
using System.Collections.Generic;
using UnityEngine;
using Inspector;

namespace Cameraman
{
    /// <summary>
    /// Settings of a camera transition, applied to a CameraBehaviour.
    /// It holds the rig the camera takes on (target, look-at target, positioners, shakers, field of
    /// view) and how long the camera takes to move from where it is to where that rig places it.
    /// </summary>
    [Serializable]
    [AdvancedInspector]
    public class CameraTransitionContext
    {
        [Inspect]
        [CreateDerived]
        [SerializeField]
        private CameraTarget target;

        [Inspect]
        [CreateDerived]
        [SerializeField]
        private CameraTarget lookAt;

        [Inspect]
        [CreateDerived]
        [SerializeField]
        private List<CameraPositioner> positioners = new List<CameraPositioner>();

        [Inspect]
        [CreateDerived]
        [SerializeField]
        private List<CameraShaker> shakers = new List<CameraShaker>();

        [Inspect]
        [SerializeField]
        private float fieldOfView = 60f;

        /// <summary>
        /// Seconds the move takes; 0 cuts at once.
        /// </summary>
        [Inspect]
        [SerializeField]
        private float time = 1f;

        /// <summary>
        /// The camera shares this context's rig components; they are not copied.
        /// </summary>
        public void Transition(CameraBehaviour behaviour)
        {
            behaviour.Transition(target, lookAt, new List<CameraPositioner>(positioners), new List<CameraShaker>(shakers), fieldOfView, time);
        }

        /// <summary>
        /// Duplicates the context's own data after its owner has been copied.
        /// Each rig component is swapped for its own copy, so the copied action never drives the
        /// original's components.
        /// </summary>
        public void Copy()
        {
            target = Duplicate(target);
            lookAt = Duplicate(lookAt);
            for (int i = 0; i < positioners.Count; i++)
                positioners[i] = Duplicate(positioners[i]);
            for (int i = 0; i < shakers.Count; i++)
                shakers[i] = Duplicate(shakers[i]);
        }

        private static T Duplicate<T>(T component) where T : ComponentMonoBehaviour
        {
            return component == null ? null : (T)component.Instantiate();
        }
    }
}
