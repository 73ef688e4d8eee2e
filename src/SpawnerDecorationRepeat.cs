/*
 * Spawns a random decoration prefab again and again, at intervals drawn between the minimum and
 * maximum seconds, starting when the object wakes in play mode. Each spawned object gets a
 * DestroyAfterSeconds component, given the minimum interval, the front-junk flag and a random
 * direction; that component handles the object from then on. Unlike SpawnerDecoration, each pick
 * is uniform over the array and is not remembered in module data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class SpawnerDecorationRepeat : MonoBehaviour
{
    [System.Serializable]
    public class Decoration
    {
        public GameObject prefab;
        public int weight = 1;
        public int maxWeight { get; set; }
    }

    [SerializeField]
    [FormerlySerializedAs("moveBackAndForth")]
    private bool isFrontJunk = false;

    [SerializeField]
    private float minSecondsToSpawn;
    [SerializeField]
    private float maxSecondsToSpawn;

    public Decoration[] decorations;

    void Awake()
    {
        if (Application.isPlaying)
        {
            // Disable unnecessary SpriteRenderer component to gain some perf
            SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                DestroyImmediate(spriteRenderer);
            }

            StartCoroutine(this.SpawnJunkEach(this.minSecondsToSpawn, this.maxSecondsToSpawn));
        }
    }

    /// <summary>
    /// Each round waits a random time, spawns once and then yields to a fresh copy of itself, so
    /// spawning continues while the object stays active. Float Range can return either bound.
    /// </summary>
    private IEnumerator SpawnJunkEach(float minSeconds, float maxSeconds)
    {
        float seconds = UnityEngine.Random.Range(minSeconds, maxSeconds);
        yield return new WaitForSeconds(seconds);
        this.SpawnJunk();
        yield return SpawnJunkEach(minSeconds, maxSeconds);
    }

    private Vector3 GetRandomDirection()
    {
        Vector3 direction;

        do
        {
            // Each axis is -1, 0 or 1, redrawn until the two axes are not both zero.
            direction = new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), 0);
        }
        while (direction.x == 0 && direction.y == 0);

        return direction;
    }


    private void SpawnJunk()
    {
        if (Application.isPlaying)
        {
            // Integer Range excludes its upper bound, so the index runs from 0 to Length - 1.
            int index = UnityEngine.Random.Range(0, this.decorations.Length);

            if (this.decorations[index].prefab != null)
            {
                GameObject instance = Instantiate(this.decorations[index].prefab);
                // Front junk goes to this spawner's world position with z set to 0, at half size.
                // Other junk has no parent, so its local position of zero is the world origin.
                if (this.isFrontJunk)
                {
	                Vector3 objectPos = transform.position;
	                objectPos.z = 0;
					instance.transform.position = objectPos;
					instance.transform.localScale = Vector3.one * 0.5f;
                }
                else
                {
					instance.transform.localPosition = Vector3.zero;					
					instance.transform.localScale = Vector3.one;	                
				}
                instance.transform.localRotation = Quaternion.identity;
                DestroyAfterSeconds destroyComponent = instance.AddComponent<DestroyAfterSeconds>();
                destroyComponent.DestroyAfter(this.minSecondsToSpawn, this.isFrontJunk, this.GetRandomDirection());
            }
        }
    }



    void Update()
    {
    }

    private Module FindModule()
    {
        Module result = null;
        Transform parent = this.transform.parent;

        while (parent != null)
        {
            result = parent.GetComponent<Module>();
            if (result == null)
            {
                parent = parent.parent;
            }
            else
            {
                break;
            }
        }

        return result;
    }
}
