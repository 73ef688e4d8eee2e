/*
 * Shakes position endlessly in ping-pong after a random start delay, and once StartRotating has
 * been called rotates by rotateAxes degrees per second.
 */
using UnityEngine;

public class SelfShake : MonoBehaviour
{
    Transform selfTransform;
    public Vector3 shakeAmount = Vector3.one;
    public float shakeDuration = 1f;
    public iTween.EaseType shakeEaseType = iTween.EaseType.easeInOutQuad;

    public Vector3 rotateAxes;

    public float minShakeStartRandomTime = 0.5f;
    public float maxShakeStartRandomTime = 2f;

    public float minRotateStartRandomTime = 0.5f;
    public float maxRotateStartRandomTime = 2f;

    bool startRotating;

    void Start()
    {
        selfTransform = transform;

        iTween.ShakePosition(gameObject, iTween.Hash("amount", shakeAmount, "time", shakeDuration, "delay", Random.Range(minShakeStartRandomTime, maxShakeStartRandomTime),
            "easeType", shakeEaseType, "loopType", iTween.LoopType.pingPong));
    }

    void Update()
    {
        if (startRotating)
        {
            // Scaling by frame time makes the turn rate per second, e.g. (0,0,90) gives a quarter
            // turn each second.
            selfTransform.Rotate(rotateAxes * Time.deltaTime);
        }
    }

    void StartRotating()
    {
        startRotating = true;
    }
}
