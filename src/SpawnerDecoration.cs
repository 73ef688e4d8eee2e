/*
 * Picks one prefab from a weighted list of decorations for this spot and stores the chosen index
 * in the owning module's data, under the GUID passed to StartWithGUID. It then instantiates that
 * prefab, so the same decoration appears on every load. Front junk is shown at half size, offset
 * five units against a random direction, and the spawner then drifts along that direction every
 * frame.
 */
using UnityEngine;
using UnityEngine.Serialization;


[ExecuteInEditMode]
public class SpawnerDecoration : MonoBehaviour
{
    private const int TIME_SPENT_FIRST_TIME = 10;
    private const int TIME_SPENT_NORMAL = 25;

    [System.Serializable]
    public class Decoration
    {
        public GameObject prefab;
        public int weight = 1;
        /// <summary>
        /// Running total of the weights up to and including this entry, filled in by StartWithGUID.
        /// </summary>
        public int maxWeight { get; set; }
    }

    public Decoration[] decorations;

    [SerializeField]
    [FormerlySerializedAs("moveBackAndForth")]
    private bool isFrontJunk = false;

    private Vector3 direction = Vector3.zero;
    private float timeSpent = 0.0f;

    private bool isGoingForth = true;
    /// <summary>
    /// Starts at 10 s and becomes 25 s after the first lapse. Update only uses it to reset
    /// timeSpent; the drift direction never changes.
    /// </summary>
    private int timeToMove = TIME_SPENT_FIRST_TIME;

    private GameObject instance;

    void Awake()
    {
        if (Application.isPlaying)
        {
            this.direction = this.GetRandomDirection();
            // Disable unnecessary SpriteRenderer component to gain some perf
            SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                DestroyImmediate(spriteRenderer);
            }
        }
    }

    private Vector3 GetRandomDirection()
    {
        Vector3 direction;

        do
        {
            // Each axis is -1, 0 or 1, because integer Range excludes its upper bound. The draw
            // repeats until the two axes are not both zero, giving one of eight directions.
            direction = new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), 0);
        }
        while (direction.x == 0 && direction.y == 0);

        return direction;
    }

    public SpriteRenderer GetDecoration()
    {
        if(this.instance == null)
        {
            return null;
        }
        return this.instance.GetComponent<SpriteRenderer>();
    }

    public void StartWithGUID(string guid)
    {
        if (Application.isPlaying)
        {
            Module module = this.FindModule();

            if (!module.moduleData.ContainsRandomSpawnerChoice(guid))
            {
                // For example, weights 1, 3 and 1 give maxWeight 1, 4 and 5. A roll of 0 picks
                // index 0, rolls 1 to 3 pick index 1, and a roll of 4 picks index 2. If every
                // weight is zero, Range(0, 0) returns 0, no entry matches and index 0 is kept.
                int totalWeight = 0;
                for (int i = 0; i < this.decorations.Length; i++)
                {
                    totalWeight += this.decorations[i].weight;
                    this.decorations[i].maxWeight = totalWeight;
                }
                
                int randomedInt = UnityEngine.Random.Range(0, totalWeight);
                int chosenIndex = 0;

                for (int i = 0; i < this.decorations.Length; i++)
                {
                    if (randomedInt < this.decorations[i].maxWeight)
                    {
                        chosenIndex = i;
                        break;
                    }
                }

                module.moduleData.AddRandomSpawnerChoice(guid, chosenIndex);
            }

            // Read back through RandomSpawnerChoice, so a choice stored on an earlier load wins
            // over a new roll.
            int index = module.moduleData.RandomSpawnerChoice(guid);

            // A null prefab in the chosen slot leaves this spot empty.
            if (this.decorations[index].prefab != null)
            {
                this.instance = Instantiate(this.decorations[index].prefab);
                this.instance.transform.parent = this.transform;
                if (this.isFrontJunk)
                {
                    // For example, direction (1, -1, 0) places the instance at (-5, 5, 0), so the
                    // drift carries it back across the spot.
                    this.instance.transform.localPosition = new Vector3(-this.direction.x * 5.0f, -this.direction.y * 5.0f, 0);
                    this.instance.transform.localScale = Vector3.one * 0.5f;
                }
                else
                {
                    this.instance.transform.localPosition = Vector3.zero;
                    this.instance.transform.localScale = Vector3.one;
                }
                this.instance.transform.localRotation = Quaternion.identity;
            }
        }
    }



    void Update()
    {
        if (this.isFrontJunk)
        {
            this.timeSpent += Time.deltaTime;
            if (this.timeSpent > this.timeToMove)
            {
                this.timeToMove = TIME_SPENT_NORMAL;
                this.timeSpent = 0;
            }
            
            // Moves this spawner, and its child instance with it, by 0.25 units per second on each
            // nonzero axis. In edit mode direction stays zero, so nothing moves.
            this.transform.Translate(this.direction * Time.deltaTime * 0.25f);
        }
    }

    /// <summary>
    /// Uses the same upward search as Spawner and returns null if no ancestor holds a Module.
    /// </summary>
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
