using System;

/// <summary>
/// Event held as a serializable object, so it can be a field that is created with its owner.
/// Handlers are added and removed with += and -=.
/// </summary>
[Serializable]
public class UEventHandler<T>
{
    [NonSerialized]
    private Action<T> handlers;

    public static UEventHandler<T> operator +(UEventHandler<T> handler, Action<T> action)
    {
        handler.handlers += action;
        return handler;
    }

    public static UEventHandler<T> operator -(UEventHandler<T> handler, Action<T> action)
    {
        handler.handlers -= action;
        return handler;
    }

    /// <summary>
    /// Calls every handler added so far with the value.
    /// </summary>
    public void Invoke(T value)
    {
        if (handlers != null)
            handlers(value);
    }
}
