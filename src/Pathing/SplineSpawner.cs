/*
 * Creates copies of a template along a spline, either a fixed number spread evenly over it or one
 * every set distance along its length. Awake sizes the instance array and starts a coroutine. The
 * coroutine waits one frame, then creates one instance per frame. OnDestroy destroys all the
 * instances created so far.
 */
using UnityEngine;
using System.Collections;

namespace Pathing {
    public class SplineSpawner : MonoBehaviour {
        [SerializeField]
        private GameObject template;

        [SerializeField]
        private Spline spline;

        [SerializeField]
        private SpawnType type;

        [SerializeField]
        private bool isActive = true;

        [Inspector.Inspect ("IsSpawnCount")]
        [SerializeField]
        private int count = 5;

        [Inspector.Inspect ("IsSpawnCount", false)]
        [SerializeField]
        private float distance = 5f;

        private GameObject[] instances;

        public bool IsSpawnCount () {
            return type == SpawnType.Count;
        }

        void Awake () {
            // With a missing template or spline, or when inactive, nothing is allocated, and
            // OnDestroy then returns early.
            if (template == null || spline == null || !isActive) {
                return;
            }

            if (type == SpawnType.Count) {
                instances = new GameObject[ count ];
            } else {
                // The length is cut to a whole number. A 23-unit spline with distance 5 gives 4
                // slots.
                instances = new GameObject[ (int) (spline.TotalLength / distance) ];
            }

            StartCoroutine( Spawn() );
        }

        IEnumerator Spawn () {
            // Waits one frame before the first spawn, after Awake.
            yield return null;

            if (type == SpawnType.Count) {
                for (int i = 0; i < count; i++) {
                    // Positions run from t = 0 to t = 1, e.g. a count of 5 gives 0, 0.25, 0.5,
                    // 0.75 and 1, so both ends get an instance. A count of 1 puts it at t = 0.
                    Vector3 position = spline.Evaluate (count > 1 ? (float) i / (float) (count - 1) : 0f);
                    instances[i] = Instantiate (template, position, Quaternion.identity);
                    yield return null;
                }
            } else {
                float total = spline.TotalLength;
                for (int i = 0; i < (int) (total / distance); i++) {
                    // Places instances at 0, distance, 2 × distance and so on. The last whole step
                    // is not extended to the spline's end, so 23 units at distance 5 gives 0, 5,
                    // 10 and 15.
                    Vector3 position = spline.GetPosition (i * distance);
                    instances[i] = Instantiate (template, position, Quaternion.identity);
                    yield return null;
                }
            }
        }

        void OnDestroy () {
            if (instances == null) {
                return;
            }
            for (int i = 0; i < instances.Length; i++) {
                // Slots can still be empty if the object is destroyed before the coroutine has
                // filled them.
                if (instances[i] == null) {
                    continue;
                }
                Destroy (instances[i]);
                instances[i] = null;
            }
        }

        public enum SpawnType {
            Count,
            Distance
        }
    }
}
