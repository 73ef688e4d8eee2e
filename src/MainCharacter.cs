using System;
using System.Collections;
using System.Collections.Generic;
using Audio;
using UI;
using UnityEngine;

/// <summary>
/// The player's character: jumps from island to island, lands, dies, rewinds and respawns, and
/// uses the powers. Its events tell the powers, tutorials and zones what happens to it.
/// </summary>
public class MainCharacter : MonoBehaviour
{
    /// <summary>
    /// The live character; null until one is alive.
    /// </summary>
    public static MainCharacter Instance { get; private set; }

    public event SenderEventHandler OnLanding;
    public event GenericEventHandler OnLandingDone;
    public event GenericEventHandler OnJumping;
    public event GenericEventHandler OnDeathStateChanged;
    public event GenericEventHandler OnRewind;
    public event GenericEventHandler OnRewindCompleted;
    public event GenericEventHandler OnRespawn;
    public event GenericEventHandler OnSpawned;

    public float maxVelocity;
    /// <summary>
    /// Launch speed per unit of jump strength, capped by maxVelocity.
    /// </summary>
    public float jumpForce = 4f;
    /// <summary>
    /// Speed of the walk from where the character touches an island to its landing point.
    /// </summary>
    public float walkSpeed = 2f;
    public float rewindRatio;
    public GameObject SprayFXPrefab;

    /// <summary>
    /// The rewind sound while it plays.
    /// </summary>
    [NonSerialized]
    public AudioObject rewindAudio;

    private Rigidbody2D body;
    private SpriteSheetAnimator spriteAnimator;
    private Coroutine walkCoroutine;
    private Vector2 velocityBeforeStep;
    private float jumpVelocity;
    private bool respawnPending;
    // At take-off the character still touches the island it leaves: that touch is no landing.
    private const float TAKE_OFF_TIME = 0.1f;
    private float takeOffTime;
    // The way flown since the last jump, and the island it started from, for a rewind.
    private readonly List<Vector3> path = new List<Vector3>();
    private Island islandLeft;

    /// <summary>
    /// The island the character stands on; null while in the air.
    /// </summary>
    public Island CurrentIsland { get; private set; }

    public bool Dead { get; private set; }

    public bool CompletelyDead { get; private set; }

    public bool Jumping { get; private set; }

    public bool Bouncing { get; private set; }

    public bool IsRewinding { get; private set; }

    public bool InJanice { get; private set; }

    /// <summary>
    /// True from a first spawn until the character lands on an island.
    /// </summary>
    public bool IsFirstTimeOnSpawnIsland { get; private set; } = true;

    /// <summary>
    /// Kept in the profile: the tutorial level is played until the first win.
    /// </summary>
    public bool IsTutorialComplete
    {
        get { return Preference.ActiveProfile.GetValue<bool>(HUD.SAVED_TUTORIAL_KEY); }
        set { Preference.ActiveProfile.SetValue(HUD.SAVED_TUTORIAL_KEY, value); }
    }
    public bool RewindOnLanding { get; set; }
    public bool Charging { get; set; }
    public bool NewModuleFlag { get; set; }
    public bool UsingJetPack { get; set; }
    public bool HasJetPacked { get; set; }
    public bool UsingMagnet { get; set; }
    public bool UsingWatch { get; set; }

    void Awake()
    {
        Instance = this;
        body = GetComponent<Rigidbody2D>();
        spriteAnimator = GetComponent<SpriteSheetAnimator>();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Runs before the physics step, so a hit knows the velocity the contact stopped.
    /// </summary>
    void FixedUpdate()
    {
        velocityBeforeStep = body.velocity;
        if ((Jumping || Bouncing) && !Dead)
        {
            path.Add(transform.position);
        }
    }

    /// <summary>
    /// Reaching a citizen collects it; reaching Janice ends the level.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        SpawnerCitizen citizen = other.GetComponentInParent<SpawnerCitizen>();
        if (citizen != null && citizen.instance != null)
        {
            citizen.DisableFromModule();
            Destroy(citizen.instance);
        }

        if (other.GetComponentInParent<Janice>() != null && !InJanice && !Dead)
        {
            InJanice = true;
            body.velocity = Vector2.zero;
            body.isKinematic = true;
            UIManager.ShowView<ResultPromptWin>(ViewLayers.Prompt);
        }
    }

    /// <summary>
    /// The level ends once Janice is reached.
    /// </summary>
    public bool EndingLevel()
    {
        return InJanice;
    }

    /// <summary>
    /// Launch speed of the last jump.
    /// </summary>
    public float GetVelocity()
    {
        return jumpVelocity;
    }

    /// <summary>
    /// Places the character at the spawn point, standing on its island.
    /// </summary>
    public void Spawn(Transform spawnPoint, bool firstSpawn)
    {
        AbortWalkCoroutine();
        if (firstSpawn)
        {
            IsFirstTimeOnSpawnIsland = true;
        }
        StandOn(spawnPoint.GetComponentInParent<Island>());
        transform.position = spawnPoint.position;
        CameraManager.Instance.ForceSetOnTarget();
        CharacterInput.Instance.BlockJumpInput(false);
        ChangeAnimationTexture("Idle");

        if (OnSpawned != null)
        {
            OnSpawned();
        }
    }

    /// <summary>
    /// A slingshot: the character leaves against the drag direction, at strength times jumpForce,
    /// capped by maxVelocity.
    /// </summary>
    public void Jump(Vector3 direction, float strength)
    {
        AbortWalkCoroutine();
        if (CurrentIsland != null)
        {
            islandLeft = CurrentIsland;
            path.Clear();
            CurrentIsland.SetOnThisIsland(false);
            CurrentIsland = null;
        }
        path.Add(transform.position);
        takeOffTime = Time.time;
        transform.parent = null;

        jumpVelocity = Mathf.Min(strength * jumpForce, maxVelocity);
        body.isKinematic = false;
        body.velocity = -(Vector2)direction.normalized * jumpVelocity;
        Bouncing = false;

        // Raised before Jumping is set, so a handler tells a take-off from a jump in the air.
        if (OnJumping != null)
        {
            OnJumping();
        }
        Jumping = true;
    }

    /// <summary>
    /// Stops on the island, tells it, then walks to its landing point; OnLanding is raised at the
    /// touch, before the island learns whether the landing rewinds, and OnLandingDone once the
    /// walk ends.
    /// </summary>
    public void LandOnIsland(Island island)
    {
        // A rewind passes islands without landing on them.
        if (IsRewinding || (island == islandLeft && Time.time < takeOffTime + TAKE_OFF_TIME))
        {
            return;
        }
        StandOn(island);
        IsFirstTimeOnSpawnIsland = false;
        if (OnLanding != null)
        {
            OnLanding(island);
        }
        island.SetOnThisIsland(true, RewindOnLanding);

        // Entering a new module moved the camera's next target; the landing hands over to it.
        if (NewModuleFlag)
        {
            NewModuleFlag = false;
            CameraManager.Instance.TransitionToNextTarget();
            CameraZoom.Instance.ZoomOutToNextFov();
        }

        CharacterInput.Instance.BlockJumpInput(false);
        walkCoroutine = StartCoroutine(WalkTo(island.landing != null ? island.landing : island.transform));
    }

    /// <summary>
    /// Bounces off the obstacle: the velocity it had before the contact, mirrored on the normal.
    /// </summary>
    public void HitObstacle(Transform obstacle, Vector2 point, Vector2 normal)
    {
        Bouncing = true;
        body.velocity = Vector2.Reflect(velocityBeforeStep, normal.normalized);
    }

    private void StandOn(Island island)
    {
        CurrentIsland = island;
        Jumping = false;
        Bouncing = false;
        UsingJetPack = false;
        HasJetPacked = false;
        body.velocity = Vector2.zero;
        body.isKinematic = true;
        transform.parent = island.transform;
    }

    private IEnumerator WalkTo(Transform landingPoint)
    {
        while (Vector3.Distance(transform.position, landingPoint.position) > 0.01f)
        {
            transform.position = Vector3.MoveTowards(transform.position, landingPoint.position, walkSpeed * Time.deltaTime);
            yield return null;
        }
        StopWalkAction();
    }

    /// <summary>
    /// Leaving the screen kills, or rewinds when a rewind is pending.
    /// </summary>
    public void OutOfScreenHit()
    {
        Die(true);
    }

    /// <summary>
    /// With rewind, and the remote (UsingWatch) or a wrong landing (RewindOnLanding) pending, the
    /// character flies back along its path; otherwise it dies and CheckpointPrompt shows.
    /// </summary>
    public void Die(bool rewind)
    {
        if (Dead)
        {
            return;
        }
        AbortWalkCoroutine();
        Dead = true;
        // A death leaves the island, as a jump does, so the rewind or the respawn that follows is off it.
        if (CurrentIsland != null)
        {
            CurrentIsland.SetOnThisIsland(false);
        }
        body.velocity = Vector2.zero;
        body.isKinematic = true;

        if (rewind && (UsingWatch || RewindOnLanding))
        {
            StartCoroutine(Rewind());
        }
        else
        {
            CompletelyDead = true;
            UIManager.ShowView<CheckpointPrompt>(ViewLayers.Prompt);
        }

        if (OnDeathStateChanged != null)
        {
            OnDeathStateChanged();
        }
    }

    public void Electrocute()
    {
        Die(true);
    }

    /// <summary>
    /// Back on screen after a hit that did not kill for good.
    /// </summary>
    public void Revive()
    {
        if (Dead && !CompletelyDead && !IsRewinding)
        {
            Dead = false;
            if (OnDeathStateChanged != null)
            {
                OnDeathStateChanged();
            }
        }
    }

    /// <summary>
    /// Respawns on the respawn island or on the watch island, as LevelGenerator.Respawn does.
    /// </summary>
    public void Respawn(bool useRespawn, bool useWatch)
    {
        respawnPending = true;
        if (OnRespawn != null)
        {
            OnRespawn();
        }
        LevelGenerator.Instance.Respawn(useRespawn, useWatch);

        // A module that was loaded already spawns nothing, so nothing finished the respawn.
        if (respawnPending)
        {
            FinishRespawn(useWatch);
        }
    }

    /// <summary>
    /// Ends a respawn once the module of its island has loaded; useWatch tells a watch island from
    /// a respawn island.
    /// </summary>
    public void FinishRespawn(bool useWatch)
    {
        respawnPending = false;
        StartCoroutine(SpawnOnIsland(useWatch));
    }

    /// <summary>
    /// Waits a frame, as the module's spawner asks before it spawns the island.
    /// </summary>
    private IEnumerator SpawnOnIsland(bool useWatch)
    {
        yield return null;
        Island island = useWatch ? RespawnManager.Instance.CurrentWatchModule().GetWatchIsland() : RespawnManager.Instance.CurrentRespawnModule().GetRespawnIsland();
        Dead = false;
        CompletelyDead = false;
        Spawn(island.respawnPoint, false);
        if (OnDeathStateChanged != null)
        {
            OnDeathStateChanged();
        }
    }

    /// <summary>
    /// Plays the path back to the island the character jumped from, rewindRatio points a frame.
    /// </summary>
    private IEnumerator Rewind()
    {
        IsRewinding = true;
        transform.parent = null;
        rewindAudio = AudioManager.Play(AudioTag.SFX_RemoteRewind);
        if (OnRewind != null)
        {
            OnRewind();
        }

        for (float i = path.Count - 1; i >= 0; i -= Mathf.Max(rewindRatio, 1f))
        {
            transform.position = path[(int)i];
            yield return null;
        }

        rewindAudio.Stop();
        rewindAudio = null;
        AudioManager.Play(AudioTag.SFX_RemoteRewindFinished);
        Island island = islandLeft != null ? islandLeft : CurrentIsland;
        StandOn(island);
        if (path.Count > 0)
        {
            transform.position = path[0];
        }
        path.Clear();

        // The remote is spent; the tutorial sets a wrong landing's rewind again where it needs one.
        UsingWatch = false;
        RewindOnLanding = false;
        IsRewinding = false;
        Dead = false;
        CharacterInput.Instance.BlockJumpInput(false);
        if (OnDeathStateChanged != null)
        {
            OnDeathStateChanged();
        }
        if (OnRewindCompleted != null)
        {
            OnRewindCompleted();
        }
        // Back on the island, as after a respawn.
        if (OnSpawned != null)
        {
            OnSpawned();
        }
    }

    /// <summary>
    /// Ends the walk where the character stands; the landing is done.
    /// </summary>
    public void StopWalkAction()
    {
        if (walkCoroutine == null)
        {
            return;
        }
        AbortWalkCoroutine();

        if (OnLandingDone != null)
        {
            OnLandingDone();
        }

        // A wrong landing flies back once the landing is done.
        if (RewindOnLanding)
        {
            Die(true);
        }
    }

    /// <summary>
    /// Stops the walk without finishing the landing.
    /// </summary>
    public void AbortWalkCoroutine()
    {
        if (walkCoroutine != null)
        {
            StopCoroutine(walkCoroutine);
            walkCoroutine = null;
        }
    }

    /// <summary>
    /// Plays the named sprite-sheet animation; onCompleted, when given, gets its name once it ends.
    /// </summary>
    public void ChangeAnimationTexture(string animationName, Action<string> onCompleted = null)
    {
        spriteAnimator.ChangeTexture(animationName, onCompleted);
    }
}
