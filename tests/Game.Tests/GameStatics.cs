using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Game.Tests
{
    /// <summary>
    /// The game keeps static state, which a new process starts fresh. Its values are taken before any
    /// test runs and put back before each boot, so every test boots the game as a new process would.
    /// </summary>
    static class GameStatics
    {
        /// <summary>
        /// Each entry keeps the field, the object it held at capture, and for a collection a
        /// snapshot of its contents, since restoring the reference alone would bring back whatever
        /// a test left inside.
        /// </summary>
        static readonly List<(FieldInfo field, object value, object[] items)> initial = new List<(FieldInfo, object, object[])>();

        [ModuleInitializer]
        internal static void Capture()
        {
            // Static fields of open generic types cannot be read without type arguments, so those
            // types are skipped.
            foreach (Type type in typeof(Universe).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Constants have no storage to reset.
                    if (field.IsLiteral) continue;
                    object value = field.GetValue(null);
                    // Dictionaries are kept as DictionaryEntry pairs so keys and values come back
                    // together; strings are enumerable but immutable, so they are kept by
                    // reference only.
                    object[] items = value is IDictionary d ? d.Cast<DictionaryEntry>().Cast<object>().ToArray()
                        : value is IEnumerable e && !(value is string) ? e.Cast<object>().ToArray() : null;
                    initial.Add((field, value, items));
                }
        }

        internal static void Restore()
        {
            foreach (var (field, value, items) in initial)
            {
                // A readonly field keeps its object, so only the contents below are put back.
                if (!field.IsInitOnly) field.SetValue(null, value);
                if (items == null) continue;
                if (value is Array array) Array.Copy(items, array, items.Length);
                else if (value is IDictionary dict) { dict.Clear(); foreach (DictionaryEntry entry in items) dict[entry.Key] = entry.Value; }
                else if (value is IList list) { list.Clear(); foreach (object item in items) list.Add(item); }
                else if (items.Length == 0) value.GetType().GetMethod("Clear").Invoke(value, null);
                else throw new NotSupportedException("Cannot restore " + field.DeclaringType + "." + field.Name);
            }
        }
    }
}
