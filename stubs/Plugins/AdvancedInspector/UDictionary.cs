// Stand-in for Advanced Inspector's UDictionary: a dictionary the engine can serialize and the inspector can edit.
using System;
using System.Collections.Generic;

namespace Inspector
{
    /// <summary>Callers index it, enumerate its pairs, read Count and TryGetValue: all from Dictionary.</summary>
    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}
