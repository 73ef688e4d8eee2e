// Stand-in for the iTween tweening library: tweens named by a Hashtable of arguments, started on a GameObject.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component added to its object. From its first frame it waits "delay"
/// seconds, then takes its start from the object and runs for "time" seconds of game time
/// (Time.deltaTime), shaped by "easetype". With "looptype" none it ends on its goal, sends
/// "oncomplete" to "oncompletetarget" (or its own object) and removes itself; with pingPong it runs
/// to its goal and back, forever. Keys are read without regard to case, as the callers write both
/// "easeType" and "easetype".
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>The library's easing curves; the numbers are the library's, as serialized fields store them.</summary>
    public enum EaseType
    {
        easeInOutQuad = 2,
    }

    /// <summary>The library's loop modes, with its numbers.</summary>
    public enum LoopType
    {
        none = 0,
        pingPong = 2,
    }

    enum Kind { Move, RotateAdd, ShakePosition, Value }

    Kind kind;
    Hashtable args;
    float duration, delay, clock;
    EaseType ease;
    LoopType loop;
    bool isLocal, begun, stopped;
    // Move: from and to; RotateAdd and ShakePosition: the amount and the shaken object's rest position.
    Vector3 from, to, amount;
    // RotateAdd: the eased progress already turned.
    float turned;

    /// <summary>Builds the argument table of a tween from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs an even number of arguments: key, value, key, value...");
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) table.Add(args[i], args[i + 1]);
        return table;
    }

    /// <summary>Moves current toward target by speed times the frame's time, to be called once a frame.</summary>
    public static Vector3 Vector3Update(Vector3 currentValue, Vector3 targetValue, float speed)
    {
        return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
    }

    /// <summary>Tweens the object's position (or localPosition when "islocal") to "position".</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    /// <summary>Turns the object about its own axes by "amount" degrees (Euler angles) over the tween.</summary>
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }

    /// <summary>Shakes the object's position by up to "amount" on each axis, dying down over "time" back to where it was.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }

    /// <summary>Tweens a value (float, Vector2, Vector3 or Color) "from" to "to", sending each step to "onupdate" on "onupdatetarget".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    /// <summary>Stops every tween running on the object where it is.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args) table[entry.Key] = entry.Value;

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = table;
        tween.duration = table.Contains("time") ? Convert.ToSingle(table["time"]) : 1f;
        tween.delay = table.Contains("delay") ? Convert.ToSingle(table["delay"]) : 0f;
        tween.ease = table.Contains("easetype") ? (EaseType)table["easetype"] : EaseType.easeInOutQuad;
        tween.loop = table.Contains("looptype") ? (LoopType)table["looptype"] : LoopType.none;
        tween.isLocal = table.Contains("islocal") && (bool)table["islocal"];
    }

    void Update()
    {
        if (stopped || args == null) return;
        clock += Time.deltaTime;
        if (clock < delay) return;
        if (!begun) Begin();

        float elapsed = clock - delay;
        float progress;
        bool done = false;
        if (duration <= 0f)
        {
            progress = 1f;
            done = loop == LoopType.none;
        }
        else if (loop == LoopType.pingPong)
        {
            progress = Mathf.PingPong(elapsed / duration, 1f);
        }
        else
        {
            progress = Mathf.Clamp01(elapsed / duration);
            done = progress >= 1f;
        }

        Apply(Ease(progress), progress);

        if (done)
        {
            stopped = true;
            Destroy(this);
            if (args.Contains("oncomplete"))
                Target("oncompletetarget").SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The tween takes its start from the object when its delay is over.</summary>
    void Begin()
    {
        begun = true;
        switch (kind)
        {
            case Kind.Move:
                from = isLocal ? transform.localPosition : transform.position;
                to = (Vector3)args["position"];
                break;
            case Kind.RotateAdd:
                amount = (Vector3)args["amount"];
                break;
            case Kind.ShakePosition:
                from = isLocal ? transform.localPosition : transform.position;
                amount = (Vector3)args["amount"];
                break;
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            default:
                return TweenFunctions.easeInOutQuad(0f, 1f, t);
        }
    }

    void Apply(float eased, float progress)
    {
        switch (kind)
        {
            case Kind.Move:
                SetPosition(Vector3.LerpUnclamped(from, to, eased));
                break;
            case Kind.RotateAdd:
                transform.Rotate(amount * (eased - turned), Space.Self);
                turned = eased;
                break;
            case Kind.ShakePosition:
                if (progress >= 1f)
                {
                    SetPosition(from);
                    break;
                }
                float strength = 1f - eased;
                SetPosition(from + new Vector3(
                    amount.x * UnityEngine.Random.Range(-1f, 1f),
                    amount.y * UnityEngine.Random.Range(-1f, 1f),
                    amount.z * UnityEngine.Random.Range(-1f, 1f)) * strength);
                break;
            case Kind.Value:
                if (args.Contains("onupdate"))
                    Target("onupdatetarget").SendMessage((string)args["onupdate"], Value(args["from"], args["to"], eased), SendMessageOptions.DontRequireReceiver);
                break;
        }
    }

    void SetPosition(Vector3 position)
    {
        if (isLocal) transform.localPosition = position;
        else transform.position = position;
    }

    GameObject Target(string key)
    {
        GameObject target = args[key] as GameObject;
        return target != null ? target : gameObject;
    }

    static object Value(object from, object to, float t)
    {
        if (from is Color) return Color.Lerp((Color)from, (Color)to, t);
        if (from is Vector3) return Vector3.LerpUnclamped((Vector3)from, (Vector3)to, t);
        if (from is Vector2) return Vector2.Lerp((Vector2)from, (Vector2)to, t);
        float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
        return a + (b - a) * t;
    }
}
