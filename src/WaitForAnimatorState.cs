/*
 * Keeps a coroutine waiting until the animator's given layer has left any transition and is
 * playing the named state.
 */
using System.Collections;
using UnityEngine;


public class WaitForAnimatorState : YieldInstruction, IEnumerator, IEnumerable{

    Animator animator;
    string name;
    int layer;
    public WaitForAnimatorState(Animator animator, string name, int layer=0)
    {
        this.animator = animator;
        this.name = name;
        this.layer = layer;
    }

    public object Current
    {
        get
        {
            return null;
        }
    }

    public bool MoveNext()
    {
        // True means keep waiting; a null or destroyed animator ends the wait at once.
        return animator != null && (animator.IsInTransition(layer) ||! animator.GetCurrentAnimatorStateInfo(layer).IsName(name));
    }

    public void Reset()
    {

    }

    public IEnumerator GetEnumerator()
    {
        return this;
    }
}
