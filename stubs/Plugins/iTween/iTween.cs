// Stand-in for the iTween tweening library: tweens named by a Hashtable of arguments, started on a GameObject.
using System;
using System.Collections;
using UnityEngine;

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
    public static void MoveTo(GameObject target, Hashtable args)
    {
        throw new NotImplementedException();
    }

    /// <summary>Tweens the object's rotation by "amount" degrees.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        throw new NotImplementedException();
    }

    /// <summary>Shakes the object's position by up to "amount", dying down over "time".</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        throw new NotImplementedException();
    }

    /// <summary>Tweens a value "from" to "to", sending each step to "onupdate" on "onupdatetarget".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        throw new NotImplementedException();
    }

    /// <summary>Stops every tween running on the object.</summary>
    public static void Stop(GameObject target)
    {
        throw new NotImplementedException();
    }
}
