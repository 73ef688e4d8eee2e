using System;
using Audio;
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
    public float rewindRatio;
    public GameObject SprayFXPrefab;

    /// <summary>
    /// The rewind sound while it plays.
    /// </summary>
    [NonSerialized]
    public AudioObject rewindAudio;

    public Island CurrentIsland
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool Dead
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool CompletelyDead
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool Jumping
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool Bouncing
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool IsRewinding
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool InJanice
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool IsFirstTimeOnSpawnIsland
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool IsTutorialComplete { get; set; }
    public bool RewindOnLanding { get; set; }
    public bool Charging { get; set; }
    public bool NewModuleFlag { get; set; }
    public bool UsingJetPack { get; set; }
    public bool HasJetPacked { get; set; }
    public bool UsingMagnet { get; set; }
    public bool UsingWatch { get; set; }

    public bool EndingLevel()
    {
        throw new System.NotImplementedException();
    }

    public float GetVelocity()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Places the character at the spawn point.
    /// </summary>
    public void Spawn(Transform spawnPoint, bool firstSpawn)
    {
        throw new System.NotImplementedException();
    }

    public void Jump(Vector3 direction, float strength)
    {
        throw new System.NotImplementedException();
    }

    public void LandOnIsland(Island island)
    {
        throw new System.NotImplementedException();
    }

    public void HitObstacle(Transform obstacle, Vector2 point, Vector2 normal)
    {
        throw new System.NotImplementedException();
    }

    public void OutOfScreenHit()
    {
        throw new System.NotImplementedException();
    }

    public void Die(bool rewind)
    {
        throw new System.NotImplementedException();
    }

    public void Electrocute()
    {
        throw new System.NotImplementedException();
    }

    public void Revive()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Respawns on the respawn island or on the watch island, as LevelGenerator.Respawn does.
    /// </summary>
    public void Respawn(bool useRespawn, bool useWatch)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Ends a respawn once the module of its island has loaded; useWatch tells a watch island from
    /// a respawn island.
    /// </summary>
    public void FinishRespawn(bool useWatch)
    {
        throw new System.NotImplementedException();
    }

    public void StopWalkAction()
    {
        throw new System.NotImplementedException();
    }

    public void AbortWalkCoroutine()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Plays the named sprite-sheet animation; onCompleted, when given, gets its name once it ends.
    /// </summary>
    public void ChangeAnimationTexture(string animationName, Action<string> onCompleted = null)
    {
        throw new System.NotImplementedException();
    }
}
