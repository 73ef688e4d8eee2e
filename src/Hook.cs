/*
 * Handles aiming and firing a grappling hook at another island. Until a pick is made, each frame
 * keeps the range circle on the character and, on left-button release, raycasts from the mouse
 * into the "HookCollider" layer to find an island. A pick is accepted only if it is not the
 * current island, its respawn point lies within the scaled range radius, and a 2D ray toward it
 * meets nothing on the "Collectable" layer. Accepting raises OnTargetSelected, subscribes to the
 * character's landing and starts a coroutine that moves the character onto the island after a
 * freeze delay. Landing, death or level end lead to Destroy, which unhooks, resets the zoom and
 * removes the object, and jump input stays blocked for every frame the component runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Audio;
#pragma warning disable 0649

public class Hook : MonoBehaviour
{
    /// <summary>
    /// Seconds between an accepted pick and the teleport, passed to TeleportToIslandIn.
    /// </summary>
    [SerializeField]
    private float FreezeFrameTime = 0.1f;

    /// <summary>
    /// Zoom-out amount applied in Start while aiming.
    /// </summary>
    [SerializeField]
    private float zoomOutOnUse = 5;
    public float hookVelocity = 4f;

    LineRenderer lineRenderer;
    public Transform hand;
    public CircleCollider2D rangeCollider;

    /// <summary>
    /// Null hides the hand and line each frame, and a set value shows them aimed at its landing
    /// point.
    /// </summary>
    Island target;
    /// <summary>
    /// Once true, mouse input is ignored and Destroy must remove the OnLand subscription made at
    /// the pick.
    /// </summary>
    bool jumped;

    public GenericEventHandler OnTargetSelected;

    List<GameObject> availableIslands;

    /// <summary>
    /// Spawned as a child of the chosen island with its local position, rotation and scale reset.
    /// </summary>
    public GameObject hookAdPrefab;
    void Start()
    {
        // Zooms out while aiming. Selecting a target, or the hook going away, sets the zoom back to
        // zero.
        CameraManager.Instance.SetZoomOut(zoomOutOnUse);
        lineRenderer = GetComponent<LineRenderer>();
    }

    void Update()
    {
        if (MainCharacter.Instance.Dead || MainCharacter.Instance.EndingLevel())
            Destroy();

        // Re-blocked every frame, so jumping stays off for as long as this component is enabled;
        // Destroy disables it before removal.
        CharacterInput.Instance.BlockJumpInput(true);

        if (!jumped)
        {
            // The range circle follows the character only until a pick is accepted.
            rangeCollider.transform.position = MainCharacter.Instance.transform.position;

            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit hit;
                Ray ray = CameraManager.Instance.mainCamera.ScreenPointToRay(Input.mousePosition);

                // This is a 3D physics ray with a 50 unit limit, and the island is read from the
                // hit object's parent, so each hook collider must sit directly under its Island.
                if (Physics.Raycast(ray, out hit, 50f, 1 << LayerMask.NameToLayer("HookCollider")))
                {
                    Island tgt = hit.transform.parent.GetComponent<Island>();

                    if (tgt != MainCharacter.Instance.CurrentIsland)
                    {
                        Vector3 distance = (tgt.respawnPoint.position - MainCharacter.Instance.transform.position);

                        // The reach is the collider radius times its x scale: a radius of 2 at
                        // scale 3 accepts islands whose respawn point is up to 6 units away.
                        if (distance.magnitude <= (rangeCollider.radius * rangeCollider.transform.localScale.x))
                        {
                            // A 2D ray from the character along the same vector, and any
                            // "Collectable" collider on the way rejects the pick.
                            RaycastHit2D visibilityHit = Physics2D.Raycast(MainCharacter.Instance.transform.position, distance.normalized, distance.magnitude, 1 << LayerMask.NameToLayer("Collectable"));

                            if (visibilityHit.transform == null)
                            {
                                CameraManager.Instance.SetZoomOut(0f);
                                target = tgt;
                                jumped = true;

                                if (OnTargetSelected != null)
                                {
                                    OnTargetSelected();
                                }

                                // The range circle is hidden and the landing handler attached
                                // before the teleport coroutine starts, so a landing raised after
                                // this point reaches OnLand.
                                rangeCollider.gameObject.SetActive(false);
                                MainCharacter.Instance.OnLanding += OnLand;
                                StartCoroutine(TeleportToIslandIn(FreezeFrameTime));
                                AudioManager.Play(AudioTag.SFX_GummyHand);
                                GameObject hookAd = Instantiate(hookAdPrefab, tgt.transform);
                                hookAd.transform.ResetLocalPosition();
                                hookAd.transform.ResetLocalRotation();
                                hookAd.transform.ResetLocalScale();
                            }
                            else
                            {
                                // A blocked line of sight clears the target, which hides the hand
                                // and line below.
                                target = null;
                            }
                        }
                        else
                        {
                            // An island that is out of range clears the target in the same way.
                            target = null;
                        }
                    }
                }
                else
                {
                    // A release that hits no hook collider also clears any earlier target.
                    target = null;
                }
            }
        }

        if (target == null)
        {
            lineRenderer.enabled = false;
            hand.gameObject.SetActive(false);
        }
        else
        {
            lineRenderer.enabled = true;
            hand.gameObject.SetActive(true);

            Vector3 handPos = target.landing.position;
            // The hand is kept at the character's depth, so the hand and both line ends lie in one
            // z plane.
            handPos.z = MainCharacter.Instance.transform.position.z;
            hand.position = handPos;
            // The hand's up axis points from the character toward the target.
            hand.up = (handPos - MainCharacter.Instance.transform.position);

            lineRenderer.SetPosition(0, handPos);
            lineRenderer.SetPosition(1, MainCharacter.Instance.transform.position);
        }
    }

    /// <summary>
    /// Leaves the current island and stops walking at once, then after the delay unparents the
    /// character, resets its scale, lands it on the target and puts it at the respawn point.
    /// </summary>
    IEnumerator TeleportToIslandIn(float seconds)
    {
        if (MainCharacter.Instance != null)
        {
            if (MainCharacter.Instance.CurrentIsland != null)
            {
                MainCharacter.Instance.CurrentIsland.SetOnThisIsland(false, false);
            }

            MainCharacter.Instance.AbortWalkCoroutine();

            yield return new WaitForSeconds(seconds);

            // Unparenting first makes the scale reset and the position below act in world space.
            MainCharacter.Instance.transform.parent = null;
            MainCharacter.Instance.transform.localScale = Vector3.one;

            MainCharacter.Instance.LandOnIsland(target);
            // The position is set after LandOnIsland, so the character ends exactly on the respawn
            // point.
            MainCharacter.Instance.transform.position = target.respawnPoint.position;
        }
    }

    /// <summary>
    /// Gathers islands that overlap a circle around the character, leaving out the current island
    /// and mapping each collider to an Island on itself, a parent or a child.
    /// </summary>
    private List<GameObject> GetAvailableHookIslands()
    {
        List<GameObject> potentialList = new List<GameObject>();
        List<GameObject> trueList = new List<GameObject>();

        // This radius is the collider's unscaled radius, unlike the scaled reach used in Update.
        Collider2D[] islandInRange = Physics2D.OverlapCircleAll(MainCharacter.Instance.transform.position, this.rangeCollider.radius);
        foreach (Collider2D io in islandInRange)
        {
            if (io.gameObject != MainCharacter.Instance.CurrentIsland.gameObject)
            {

                if (io.gameObject.GetComponent<Island>() != null)
                {
                    potentialList.Add(io.gameObject);
                }
                else if (io.gameObject.GetComponentInParent<Island>() != null)
                {
                    potentialList.Add(io.gameObject.GetComponentInParent<Island>().gameObject);
                }
                else if (io.gameObject.GetComponentInChildren<Island>() != null)
                {
                    potentialList.Add(io.gameObject.GetComponentInChildren<Island>().gameObject);
                }
            }
        }
        foreach (GameObject pl in potentialList)
        {
            Vector2 direction = (pl.transform.position - MainCharacter.Instance.transform.position);
            RaycastHit2D[] rcHitList = Physics2D.RaycastAll(MainCharacter.Instance.transform.position, direction);

            foreach (RaycastHit2D rcHit in rcHitList)
            {
                if ((this.HasLineOfSight<Island>(rcHit, pl)) && (this.HasLineOfSight<Obstacle>(rcHit, pl)) && (!this.HasLineOfSight<MainCharacter>(rcHit, pl)))
                {
                    trueList.Add(pl);
                }
            }
        }

        return potentialList;
    }

    /// <summary>
    /// Returns false when the hit collider, or any parent or child of it, has a T that is not named
    /// "Character" and is not the given island, and returns true otherwise.
    /// </summary>
    private bool HasLineOfSight<T>(RaycastHit2D hit, GameObject island) where T : MonoBehaviour
    {
        if (((hit.collider.name != "Character") && (hit.collider.gameObject.GetComponent<T>() != null)) && (hit.collider.gameObject != island))
            return false;

        T[] componentsInParent = hit.collider.gameObject.GetComponentsInParent<T>();
        for (int i = 0; i < componentsInParent.Length; i++)
        {
            if ((componentsInParent[i].name != "Character") && (componentsInParent[i].gameObject != island))
                return false;
        }
        componentsInParent = hit.collider.gameObject.GetComponentsInChildren<T>();
        for (int i = 0; i < componentsInParent.Length; i++)
        {
            if ((componentsInParent[i].name != "Character") && (componentsInParent[i].gameObject != island))
                return false;
        }
        return true;
    }
    /// <summary>
    /// Any landing reported after the pick ends the hook.
    /// </summary>
    private void OnLand(object sender)
    {
        Destroy();
    }

    /// <summary>
    /// Hides Object.Destroy. The base call with gameObject removes the whole hook; disabling it
    /// first keeps its Update from blocking the jump again later in this frame.
    /// </summary>
    public void Destroy()
    {
        // The landing handler exists only after an accepted pick, so it is removed only then.
        if (jumped)
        {
            MainCharacter.Instance.OnLanding -= OnLand;
        }

        // The zoom is reset whether or not a target was ever chosen.
        CameraManager.Instance.SetZoomOut(0f);
        enabled = false;
        Destroy(gameObject);
    }
}
