/*
 * Rotates this object each physics step by the set Euler amounts scaled by the game time scale,
 * and backward by the rewind ratio while the character rewinds. Normal rotation waits until the
 * Spawner on this object has an instance with an Island; while the character stands on that island
 * its local rotation is zeroed each step.
 */
using UnityEngine;

public class SelfRotateContinuous : MonoBehaviour
{
    Spawner spawner;

    Island island;

    Transform selfTransform;
    public float rotateX;
    public float rotateY;
    public float rotateZ;

    void Awake()
    {
        spawner = GetComponent<Spawner>();
        selfTransform = transform;
    }

    void FixedUpdate()
    {
        Vector3 rotation = new Vector3(rotateX, rotateY, rotateZ);

        if (MainCharacter.Instance.IsRewinding)
        {
            // Negating the ratio runs the rotation backward, e.g. rotateZ 2 with ratio 3 turns -6
            // degrees per step.
            rotation *= -MainCharacter.Instance.rewindRatio;
            selfTransform.Rotate(rotation);
        }
        else
        {
            rotation *= Manager<GameManager>.Instance.GameTimeScale;
            // The step that finds the island does not rotate, so normal rotation starts the step
            // after.
            if (island == null)
            {
                if (spawner.instance != null)
                {
                    island = spawner.instance.GetComponent<Island>();
                }
            }
            else
            {
                selfTransform.Rotate(rotation);

                if (island.IsOnThisIsland())
                {
                    // The character's local rotation is zeroed each step while on the island.
                    MainCharacter.Instance.transform.localEulerAngles = Vector3.zero;
                }
            }
        }
    }
}
