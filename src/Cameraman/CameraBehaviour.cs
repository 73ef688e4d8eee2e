using System.Collections.Generic;
using UnityEngine;
using Inspector;

namespace Cameraman
{
    /// <summary>
    /// The component on a camera that places it from its targets and positioners.
    /// Each frame, once the scene has moved: the target gives the pose (without one, the camera's
    /// own pose is the start), the positioners change it in list order, the look-at target, if
    /// any, turns it towards itself (positioners place the camera but never aim it), then the
    /// shakers disturb the result. The pose goes to the transform and the camera's field of view.
    /// A transition blends from the pose the camera had when it began to the pose of the new rig.
    /// </summary>
    [AdvancedInspector]
    [RequireComponent(typeof(Camera))]
    public class CameraBehaviour : MonoBehaviour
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

        private Camera cameraComponent;

        private Camera CameraComponent
        {
            get
            {
                if (cameraComponent == null)
                    cameraComponent = GetComponent<Camera>();
                return cameraComponent;
            }
        }

        // The pose the running transition started from; null when none runs.
        private CameraTransform transitionStart;
        private float transitionDuration;
        private float transitionTime;

        void Start()
        {
            InitPositioners();
        }

        void LateUpdate()
        {
            CameraTransform pose = Evaluate();

            if (transitionStart != null)
            {
                transitionTime += Time.deltaTime;
                // Eased in and out; a transition of no duration is a cut.
                float progress = transitionDuration > 0f ? Mathf.SmoothStep(0f, 1f, transitionTime / transitionDuration) : 1f;
                if (progress >= 1f)
                    transitionStart = null;
                else
                    pose = Blend(transitionStart, pose, progress);
            }

            transform.position = pose.position;
            transform.rotation = pose.rotation;
            CameraComponent.fieldOfView = pose.fieldOfView;
        }

        /// <summary>
        /// Takes on a new rig. Over duration seconds the camera moves from where it is now to where
        /// the new rig places it, following the new rig as it moves; the old rig is dropped at once.
        /// </summary>
        public void Transition(CameraTarget target, CameraTarget lookAt, List<CameraPositioner> positioners, List<CameraShaker> shakers, float fieldOfView, float duration)
        {
            transitionStart = new CameraTransform
            {
                position = transform.position,
                rotation = transform.rotation,
                fieldOfView = CameraComponent.fieldOfView
            };
            transitionDuration = duration;
            transitionTime = 0f;

            this.target = target;
            this.lookAt = lookAt;
            this.positioners = positioners ?? new List<CameraPositioner>();
            this.shakers = shakers ?? new List<CameraShaker>();
            this.fieldOfView = fieldOfView;
            InitPositioners();
        }

        private void InitPositioners()
        {
            foreach (CameraPositioner positioner in positioners)
                if (positioner != null)
                    positioner.Init();
            foreach (CameraShaker shaker in shakers)
                if (shaker != null)
                    shaker.Init();
        }

        private CameraTransform Evaluate()
        {
            CameraTransform pose = new CameraTransform();
            if (target != null)
            {
                pose.position = target.GetPosition();
                pose.rotation = target.GetOrientation();
            }
            else
            {
                pose.position = transform.position;
                pose.rotation = transform.rotation;
            }
            pose.fieldOfView = fieldOfView;

            foreach (CameraPositioner positioner in positioners)
                if (positioner != null && positioner.enabled)
                    pose = positioner.Process(pose);

            if (lookAt != null)
            {
                Vector3 direction = lookAt.GetPosition() - pose.position;
                if (direction.sqrMagnitude > 0f)
                    pose.rotation = Quaternion.LookRotation(direction, Vector3.up);
            }

            foreach (CameraShaker shaker in shakers)
                if (shaker != null && shaker.enabled)
                    pose = shaker.Process(pose);

            return pose;
        }

        private static CameraTransform Blend(CameraTransform from, CameraTransform to, float progress)
        {
            return new CameraTransform
            {
                position = Vector3.Lerp(from.position, to.position, progress),
                rotation = Quaternion.Slerp(from.rotation, to.rotation, progress),
                fieldOfView = Mathf.Lerp(from.fieldOfView, to.fieldOfView, progress)
            };
        }
    }
}
