/*
 * Marks a module's entry or exit: the direction it faces, whether it is an entry, and a name list
 * whose Inspect attribute names outDirection, the inverse of inDirection.
 */
using System.Collections.Generic;
using Inspector;
using UnityEngine;

public class TransitionPoint : MonoBehaviour
{
    // Gets
    private bool outDirection { get { return !inDirection; } }
    public ModuleData transitionModuleData { get; set; }

    public enum Direction
    {
        UP, CENTER, DOWN, LEFT, RIGHT
    }

    public Direction direction;
    public bool inDirection;
    [Inspect("outDirection")]
    public List<string> cantSpawnModules = new List<string>();
}
