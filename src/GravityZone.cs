/*
 * Pulls the player character toward this object's position while the character is inside its
 * trigger, either by easing the character's position onto the center or by pointing global 2D
 * gravity at the center and adding a force. Start waits one frame, then subscribes to the
 * character's respawn, rewind-completed and landing events, each of which switches the zone off
 * through Activate, and decides whether the zone acts at all. Trigger enter and exit flip
 * activation, and Update applies the pull only while activated. Physics2D.gravity is scene-wide
 * state that this class overwrites while pulling and resets to zero on deactivation.
 */
using UnityEngine;
using System.Collections;

public class GravityZone : MonoBehaviour
{

    private const float MIN_GRAVITY_HUD_SCALE = 0.1f;
    private const float MAX_GRAVITY_HUD_SCALE = 1.5f;
    private const float GRAVITY_HUD_SPEED = 0.05f;

    GameObject gravityHud;

    public float attractionForce = 1f;

    public bool fullyAttractPlayer;
    bool hasGravity = true;
    bool activated;
    Rigidbody2D playerRigid2D;

    float moveTime;
    Vector3 posIn;

    public bool isBlackHole;

	public float animationSpeedDivider = 4f;

    IEnumerator Start()
    {
        // The one-frame wait defers the singleton lookups and event subscriptions until after the
        // first frame.
        yield return null;

        playerRigid2D = MainCharacter.Instance.GetComponent<Rigidbody2D>();
        MainCharacter.Instance.OnRespawn += DisableOnRewind;
        MainCharacter.Instance.OnRewindCompleted += DisableOnRewind;
        MainCharacter.Instance.OnLanding += DisableOnLanding;

        var spawnerIsland = GetComponentInParent<SpawnerIsland>();
        // A black hole always has gravity; any other zone needs a parent SpawnerIsland with
        // hasGravityZone set. With no spawner and isBlackHole false, hasGravity is false and
        // Update returns early.
        hasGravity = (spawnerIsland != null && spawnerIsland.hasGravityZone) || isBlackHole;
        // The HUD and the spawner's force are only used when a spawner exists, so a black hole
        // without one pulls with its own attractionForce and shows no HUD.
        if (spawnerIsland != null && hasGravity)
        {
            attractionForce = GetComponentInParent<SpawnerIsland>().attractionForce;
            gravityHud = Instantiate(Manager<GameManager>.Instance.GravityHudPrefab, transform);
            gravityHud.transform.ResetLocalPosition();
            gravityHud.transform.ResetLocalRotation();
            gravityHud.transform.ResetLocalScale();
            gravityHud.transform.localScale = new Vector3(MAX_GRAVITY_HUD_SCALE, MAX_GRAVITY_HUD_SCALE, MAX_GRAVITY_HUD_SCALE);

            // The HUD animation speed scales with the pull, e.g. attractionForce 2 with divider 4
            // gives speed 0.5.
            gravityHud.GetComponent<Animator>().speed = attractionForce / animationSpeedDivider;

            // The HUD matches the current activation, which stays false unless a trigger enter has
            // already fired.
            gravityHud.SetActive(activated);
        }
    }

    void OnDestroy()
    {
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnLanding -= DisableOnLanding;
            MainCharacter.Instance.OnRespawn -= DisableOnRewind;
            MainCharacter.Instance.OnRewindCompleted -= DisableOnRewind;
        }
    }

    void Update()
    {
        if (!activated || MainCharacter.Instance.EndingLevel() || !hasGravity)
        {
            return;
        }

        if (fullyAttractPlayer)
        {
            // Eases each axis from the entry position posIn toward the center with moveTime as
            // progress; moveTime is reset on trigger enter and grows by frame time up to 1, so the
            // pull completes after about one second.
            Vector3 newPosition = new Vector3(TweenFunctions.easeInOutQuad(posIn.x, transform.position.x, moveTime),
                TweenFunctions.easeInOutQuad(posIn.y, transform.position.y, moveTime),
                TweenFunctions.easeInOutQuad(posIn.z, transform.position.z, moveTime));

            MainCharacter.Instance.transform.position = newPosition;

            moveTime = Mathf.Clamp(moveTime + Time.deltaTime, 0, 1);
        }
        else
        {
            // Global gravity is set to the vector from character to center, so its size equals the
            // distance. Example: center (0,5), character (0,2) gives gravity (0,3), and the added
            // force is that vector times attractionForce, growing with distance.
            Physics2D.gravity = transform.position - MainCharacter.Instance.transform.position;

            if (playerRigid2D != null)
            {
                playerRigid2D.AddForce(Physics2D.gravity * attractionForce, ForceMode2D.Force);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (MainCharacter.Instance.EndingLevel())
        {
            return;
        }

        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            // The entry position and reset progress define the start of the eased pull in Update.
            posIn = MainCharacter.Instance.transform.position;
            moveTime = 0f;
            Activate(true);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (MainCharacter.Instance.EndingLevel())
        {
            return;
        }

        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            Activate(false);
        }
    }

    void DisableOnLanding(object sender)
    {
        Activate(false);
    }

    void DisableOnRewind()
    {
        Activate(false);
    }

    public void Activate(bool state)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so event
        // callbacks arriving after destruction stop here.
        if (this == null) return;

        // While a MainCharacter is anywhere under this object's grandparent, any request is forced
        // to off.
        if (transform.parent.parent.GetComponentInChildren<MainCharacter>() != null)
        {
            state = false;
        }

        activated = state;

        if (gravityHud != null)
        {
            gravityHud.SetActive(activated);
        }

        // Deactivation resets the shared global gravity to zero, undoing the vector Update set;
        // activation leaves gravity for Update to set.
        if (!state)
        {
            Physics2D.gravity = Vector3.zero;
        }
    }
}
