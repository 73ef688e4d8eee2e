/*
 * Moves back and forth on x or y by a random offset, duration and start delay chosen once per
 * instance: a half-duration move to one side, then an endless ping-pong across twice the offset,
 * centered on the start.
 */
using UnityEngine;

public class SelfTranslateRandom : MonoBehaviour
{
    float time;
    float offset;
    float delay;
    public bool local;

    public float minDuration = 1f;
    public float maxduration = 2f;
    public float minOffset = 1f;
    public float maxOffset = 3f;
    public float minStartDelay = .1f;
    public float maxStartDelay = 1f;

    public bool xAxis = true;

    public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;


    void Start()
    {
        // Random.Range picks each value once, between the matching min and max fields.
        time = Random.Range(minDuration, maxduration);
        offset = Random.Range(minOffset, maxOffset);
        delay = Random.Range(minStartDelay, maxStartDelay);

        // On x the first move is +offset; on y it is -offset. Example: offset 2 on x goes to +2
        // over time/2.
        iTween.MoveTo(gameObject, iTween.Hash("position", (local ? transform.localPosition : transform.position) - (xAxis ? Vector3.left : Vector3.up) * offset, "time", time / 2f,
                            "easeType", easeType, "loopType", iTween.LoopType.none, "delay", delay, "islocal", local,
                                "oncompletetarget", gameObject, "oncomplete", "OnFirstMoveComplete"));
    }

    void OnFirstMoveComplete()
    {
        // From the reached end, twice the offset the other way gives the far end, e.g. -2, and the
        // ping-pong runs between +2 and -2.
        iTween.MoveTo(gameObject, iTween.Hash("position", (local ? transform.localPosition : transform.position) + (xAxis ? Vector3.left : Vector3.up) * offset * 2f, "time", time,
                    "easeType", easeType, "loopType", iTween.LoopType.pingPong, "delay", 0.1f, "islocal", local));
    }
}
