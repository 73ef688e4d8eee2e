/*
 * Contracts for attributes that name a method and a template type and hold a settable delegate
 * list; the generic form also returns a T by index.
 */
using System;
using System.Collections.Generic;

namespace Inspector
{
    public interface IRuntimeAttribute
    {
        string MethodName { get; }
        Type Template { get; }

        List<Delegate> Delegates { get; set; }
    }

    public interface IRuntimeAttribute<T> : IRuntimeAttribute
    {
        T Invoke(int index);
    }
}
