/*
 * Runtime side of a placed module. ModuleData.Load instantiates the prefab and calls Load, which
 * stores that data, starts the spawners registered so far and finds the BoxDelimiter collider;
 * Unload stops the same spawners. TransitionPoints reads the points under the Transitions child
 * and returns either the entries or the exits. ModuleDelimiter reads the focus fields when the
 * character enters the module.
 */
using System.Collections.Generic;
using UnityEngine;
using Inspector;

public class Module : MonoBehaviour
{
    [Inspect]
    public bool useFocusPoint;
    [Inspect("UseFocus")]
    public Transform focusPoint;
    [HideInInspector]
    public ModuleData moduleData;
    
    [Inspect("UseFocus")]
    public float focusFovChange = 7.0f;
    [Inspect("UseFocus")]
    public float transitionSpeed = 1f;

    private List<TransitionPoint> outTransitionPoints;
    private List<TransitionPoint> inTransitionPoints;
    private BoxCollider2D boxDelimiter;

    // Private members
    private List<Spawner> registeredSpawners = new List<Spawner>();

    /// <summary>
    /// Returns the flag; its name is the argument of the Inspect attributes on the focus fields.
    /// </summary>
    private bool UseFocus() { return useFocusPoint; }

    public void RegisterSpawner(Spawner spawner)
    {
        registeredSpawners.Add(spawner);
    }

    /// <summary>
    /// Spawners registered so far get Load once; the list is kept, so a later Unload reaches them.
    /// </summary>
    public void Load(ModuleData moduleDataInstance)
    {
        moduleData = moduleDataInstance;

        for (int i = 0; i < registeredSpawners.Count; i++)
        {
            registeredSpawners[i].Load();
        }
        boxDelimiter = transform.FindChild("BoxDelimiter").GetComponent<BoxCollider2D>();
    }

    public void Unload()
    {
        for (int i = 0; i < registeredSpawners.Count; i++)
        {
            registeredSpawners[i].Unload();
        }
    }

    public List<TransitionPoint> TransitionPoints(bool inDirection)
    {
        // Both lists are rebuilt on every call, so the result always reflects the current children
        // and is a new list each time.
        inTransitionPoints = new List<TransitionPoint>();
        outTransitionPoints = new List<TransitionPoint>();

        TransitionPoint[] tmpTransitions = transform.FindChild("Transitions").GetComponentsInChildren<TransitionPoint>();

        for (int i = 0; i < tmpTransitions.Length; i++)
        {
            if (tmpTransitions[i].inDirection)
            {
                inTransitionPoints.Add(tmpTransitions[i]);
            }
            else
            {
                outTransitionPoints.Add(tmpTransitions[i]);
            }
        }

        if (inDirection)
        {
            return inTransitionPoints;
        }
        else
        {
            return outTransitionPoints;
        }
    }
}
