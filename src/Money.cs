using UnityEngine;

/// <summary>
/// A collectible coin in the level.
/// </summary>
public class Money : MonoBehaviour
{
    private SpawnerMoney spawner;
    private bool magnetized;

    /// <summary>
    /// The coin is parented to its spawner after it wakes.
    /// </summary>
    void Start()
    {
        spawner = GetComponentInParent<SpawnerMoney>();
    }

    void Update()
    {
        if (magnetized)
        {
            transform.position = Vector3.MoveTowards(transform.position, MainCharacter.Instance.transform.position, spawner.magnetSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// The character's touch adds the spawner's amount to the cash; the coin stays collected when
    /// its module loads again.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            ScoreManager.Cash += spawner.amount;
            ScoreManager.CurrentCash += spawner.amount;
            Manager<AchievementManager>.Instance.LogCashCollected(spawner.amount);
            spawner.DisableFromModule();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Makes the coin fly to the character, as the magnet power does.
    /// </summary>
    public void ActivateMagnet()
    {
        magnetized = true;
    }
}
