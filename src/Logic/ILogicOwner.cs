/*
 * Contract for objects that expose a current LogicActor and an array of available actors.
 */
using UnityEngine;
using Logic;

namespace Logic
{
    public interface ILogicOwner
    {
        LogicActor Actor { get; }
        LogicActor[] AvailableActors { get; }
    }
}
