// Engine stand-in: the engine's serialization rules, and Instantiate as a deep copy that remaps references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedData
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        /// <summary>The fields the engine saves and copies: public or [SerializeField], not [NonSerialized],
        /// of a type it can serialize; for the engine's own classes, every field not marked [NonSerialized].</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var fields = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (t.Assembly == engineAssembly || (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType))
                            fields.Add(f);
                    }
                return fieldCache[type] = fields.ToArray();
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // A one-dimensional array or a List<T> passes whenever its element type does, so a
            // list of lists or an array of lists passes too, unlike Unity, whose serializer skips
            // nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericTypeDefinition) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>As the engine's serializer does, a serialized field of a [Serializable] class, a list or an
        /// array is never left empty: it gets a new instance (with depth, up to the engine's limit of 7).</summary>
        internal static void FillEmptyFields(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || f.DeclaringType.Assembly == engineAssembly || f.GetValue(target) != null)
                    continue;
                object value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : NewInstance(t);
                if (!(value is IEnumerable)) FillEmptyFields(value, depth + 1);
                f.SetValue(target, value);
            }
        }

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            if (source == null)
            {
                Object copy = (Object)SerializedData.NewInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) ScriptableObject.Wake(so);
                return copy;
            }
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                Vector3 p = clone.transform.position;
                Quaternion r = clone.transform.rotation;
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
                if (worldPositionStays) { clone.transform.position = p; clone.transform.rotation = r; }
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (parent == null || !parent.gameObject.isAsset) Engine.AddToScene(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfState = source.activeSelfState;
            map[source] = copy;
            if (source.transform is RectTransform) copy.ReplaceTransform(new RectTransform());
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
                if (!c.destroyed) map[c] = copy.AttachNew(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedData.Fields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (t.IsPrimitive || t.IsEnum || value is string || depth > 10) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            object result = SerializedData.NewInstance(t);
            if (value is IDictionary dict)
            {
                IDictionary target = (IDictionary)result;
                target.Clear();
                foreach (DictionaryEntry e in dict) target[e.Key] = CopyValue(e.Value, map, depth + 1);
            }
            else if (value is IList list && t.IsGenericType)
            {
                IList target = (IList)result;
                foreach (object item in list) target.Add(CopyValue(item, map, depth + 1));
            }
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
