/*
 * Starts an endless ping-pong rotation by rotateAmount over rotateDuration, after a random delay
 * between minStartDelay and maxStartDelay, so copies start out of step.
 */
using UnityEngine;

public class SelfRotateTween : MonoBehaviour
{
    public Vector3 rotateAmount;
    public float rotateDuration;
    public float minStartDelay;
    public float maxStartDelay;

    public bool isLocal;

    public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

    void Start()
    {
        iTween.RotateAdd(gameObject, iTween.Hash("amount", rotateAmount, "time", rotateDuration, "delay", Random.Range(minStartDelay, maxStartDelay),
                            "easeType", easeType, "loopType", iTween.LoopType.pingPong, "islocal", isLocal));
    }
}
