// Engine stand-in: Camera projects between world, viewport and screen for real; it draws nothing.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>
        /// The aspect is always the screen's width over height and is read-only here, unlike Unity,
        /// where aspect can be set to override it.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float TanHalfFov { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = v.z * TanHalfFov;
            return new Vector3(0.5f + 0.5f * v.x / (h * aspect), 0.5f + 0.5f * v.y / h, v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// <summary>The world point at the screen position, z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = position.z * TanHalfFov;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 onNearPlane = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(onNearPlane, onNearPlane - transform.position);
        }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's view (left, right, bottom, top, near, far), normals inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            float h = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * camera.aspect;
            Quaternion r = camera.transform.rotation;
            Vector3 p = camera.transform.position, forward = r * Vector3.forward;
            return new[]
            {
                new Plane(r * new Vector3(1f, 0f, w).normalized, p),
                new Plane(r * new Vector3(-1f, 0f, w).normalized, p),
                new Plane(r * new Vector3(0f, 1f, h).normalized, p),
                new Plane(r * new Vector3(0f, -1f, h).normalized, p),
                new Plane(forward, p + forward * camera.nearClipPlane),
                new Plane(-forward, p + forward * camera.farClipPlane),
            };
        }

        /// <summary>False when the box lies wholly behind one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal, e = bounds.extents;
                float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
                if (plane.GetDistanceToPoint(bounds.center) + reach < 0f) return false;
            }
            return true;
        }
    }
}
