/*
 * Moves back and forth along axis: a half-duration move to one end, then an endless ping-pong
 * across twice that distance, so the motion is centered on the start.
 */
using UnityEngine;

public class SelfTranslate : MonoBehaviour
{
    public Vector2 axis;

    public bool local;

    public float time = 1f;
    public float delay = 0.1f;

    public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

    void Start()
    {
        // The first end is start plus (axis.x, -axis.y); axis (1,0) goes to +1 in x over time/2,
        // the same speed as the later full-time leg covering 2 units.
        iTween.MoveTo(gameObject, iTween.Hash("position", (local ? transform.localPosition : transform.position) - (Vector3.left * axis.x + Vector3.up * axis.y), "time", time / 2f,
                            "easeType", easeType, "loopType", iTween.LoopType.none, "delay", delay, "islocal", local, 
                                "oncompletetarget", gameObject, "oncomplete", "OnFirstMoveComplete"));
    }

    void OnFirstMoveComplete()
    {
        // Computed from the position just reached, so the far end is start minus (axis.x,
        // -axis.y), e.g. -1 in x.
        iTween.MoveTo(gameObject, iTween.Hash("position", (local ? transform.localPosition : transform.position) + (Vector3.left * axis.x + Vector3.up * axis.y) * 2f, "time", time,
                    "easeType", easeType, "loopType", iTween.LoopType.pingPong, "delay", 0.1f, "islocal", local));
    }
}
