// Engine stand-in: Resources reads the game's data from Resources/ in its JSON form (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The folder that holds the game's data; the host may point it elsewhere.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Pick(LoadAsset(path), systemTypeInstance);
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // This stub loads at once and returns a request that is already done with progress 1,
            // so the asset is there in the same frame, unlike Unity, where the request completes
            // on a later frame.
            return new ResourceRequest { asset = Load(path, type), isDone = true, progress = 1f };
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        /// <summary>Every asset of that type in the folder and its subfolders.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(root, path.Trim('/'));
            // A path that names a single asset file rather than a folder gives an empty array in
            // this stub, while Unity returns that one asset.
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".json") || f.EndsWith(".txt"))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/'))
                .Select(p => Pick(LoadAsset(p), systemTypeInstance))
                .Where(a => a != null).ToArray();
        }

        /// <summary>
        /// This stub unloads nothing and the cache keeps every asset it has loaded, unlike Unity,
        /// which frees assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        /// <summary>Every object of the type, in the scene or among the loaded assets, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var all = new List<Object>();
            IEnumerable<GameObject> trees = Engine.SceneObjects().Concat(cache.Values.OfType<GameObject>().SelectMany(Engine.Subtree));
            foreach (GameObject go in trees) { all.Add(go); all.AddRange(go.components.Where(c => !c.destroyed)); }
            all.AddRange(cache.Values.Where(a => !(a is GameObject)));
            all.AddRange(Engine.LiveScriptableObjects());
            return all.Where(o => o != null).Distinct().OfType<T>().ToArray();
        }

        internal static Object Pick(Object asset, Type type)
        {
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        internal static Object LoadAsset(string path)
        {
            path = path.Trim('/');
            if (cache.TryGetValue(path, out Object found)) return found;
            string file = Path.Combine(root, path);
            // A .json file is built here into a prefab or ScriptableObject from its content by
            // AssetReader, while Unity imports a .json file under Resources as a TextAsset holding
            // its text.
            if (File.Exists(file + ".json"))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json"), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                    return new AssetReader(path).Read(doc.RootElement.Clone());
            }
            if (File.Exists(file + ".txt"))
                return cache[path] = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            return null;
        }

        internal static void Cache(string path, Object asset) { cache[path] = asset; }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A type named in the data, by its name or full name, from the engine or the game.</summary>
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            for (int attempt = 0; attempt < 2 && found == null; attempt++)
            {
                if (attempt == 1) { try { Assembly.Load("Assembly-CSharp"); } catch (IOException) { } }
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => t.FullName == name || t.Name == name)
                    .OrderBy(t => typeof(Object).IsAssignableFrom(t) ? 0 : 1).FirstOrDefault();
            }
            if (found == null) throw new InvalidDataException("Resources: no type named " + name);
            return types[name] = found;
        }
    }

    /// <summary>Builds one asset from its JSON form: a prefab (a GameObject tree) or a ScriptableObject.</summary>
    internal class AssetReader
    {
        readonly string path;
        readonly bool cache;
        GameObject prefabRoot;
        readonly List<KeyValuePair<object, JsonElement>> pending = new List<KeyValuePair<object, JsonElement>>();

        /// <summary>Reads the asset at that path; an asset read with cache false (from a bundle) is not kept as a Resources asset.</summary>
        internal AssetReader(string path, bool cache = true) { this.path = path; this.cache = cache; }

        internal Object Read(JsonElement json)
        {
            string fileName = System.IO.Path.GetFileName(path);
            if (json.TryGetProperty("type", out JsonElement typeName) && !json.TryGetProperty("components", out _))
            {
                Type type = Resources.FindType(typeName.GetString());
                Object asset = (Object)SerializedData.NewInstance(type);
                SerializedData.FillEmptyFields(asset);
                asset.name = fileName;
                if (cache) Resources.Cache(path, asset);
                Populate(asset, json);
                if (asset is ScriptableObject so) ScriptableObject.Wake(so);
                return asset;
            }
            prefabRoot = Build(json, null, fileName);
            if (cache) Resources.Cache(path, prefabRoot);
            foreach (var p in pending) Populate(p.Key, p.Value);
            return prefabRoot;
        }

        GameObject Build(JsonElement json, Transform parent, string defaultName)
        {
            GameObject go = new GameObject(json.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName, true);
            if (json.TryGetProperty("active", out JsonElement active)) go.activeSelfState = active.GetBoolean();
            if (json.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("layer", out JsonElement layer))
                go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = Resources.FindType(c.GetProperty("type").GetString());
                    Component component;
                    if (type == typeof(Transform)) component = go.transform;
                    else if (type == typeof(RectTransform)) { if (!(go.transform is RectTransform)) go.ReplaceTransform(new RectTransform()); component = go.transform; }
                    else component = go.AttachNew(type);
                    pending.Add(new KeyValuePair<object, JsonElement>(component, c));
                }
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, "GameObject");
            return go;
        }

        void Populate(object target, JsonElement json)
        {
            foreach (JsonProperty p in json.EnumerateObject())
            {
                if (p.Name == "type" && target is Object) continue;
                MemberInfo member = FindMember(target.GetType(), p.Name);
                if (member is FieldInfo f) f.SetValue(target, Convert(p.Value, f.FieldType));
                else if (member is PropertyInfo prop) prop.SetValue(target, Convert(p.Value, prop.PropertyType));
                else throw new InvalidDataException("Resources/" + path + ": " + target.GetType().Name + " has no field or settable property " + p.Name);
            }
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        object Convert(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, v.GetString());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t);
            if (t.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], t.GetElementType()), i);
                return array;
            }
            object result = SerializedData.NewInstance(t);
            if (result is IDictionary dict)
            {
                Type[] kv = DictionaryTypes(t);
                foreach (JsonProperty p in v.EnumerateObject())
                    dict[kv[0].IsEnum ? Enum.Parse(kv[0], p.Name) : System.Convert.ChangeType(p.Name, kv[0], System.Globalization.CultureInfo.InvariantCulture)] = Convert(p.Value, kv[1]);
            }
            else if (result is IList list && t.IsGenericType)
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, t.GetGenericArguments()[0]));
            else Populate(result, v);
            return result;
        }

        static Type[] DictionaryTypes(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return t.GetGenericArguments();
            return new[] { typeof(string), typeof(object) };
        }

        /// <summary>"#A/B[:Type]" is an object of this prefab, "@path[:Type]" an asset; any other text names a blank placeholder asset.</summary>
        Object Reference(string text, Type type)
        {
            if (text.StartsWith("#") || text.StartsWith("@"))
            {
                string[] parts = text.Substring(1).Split(':');
                Object found;
                if (text[0] == '#')
                {
                    if (prefabRoot == null) throw new InvalidDataException("Resources/" + path + ": " + text + " needs a prefab");
                    found = parts[0].Length == 0 ? prefabRoot : prefabRoot.transform.Find(parts[0])?.gameObject;
                }
                else found = Resources.LoadAsset(parts[0]);
                if (found == null) throw new InvalidDataException("Resources/" + path + ": nothing at " + text);
                if (found is GameObject go && (parts.Length > 1 || typeof(Component).IsAssignableFrom(type)))
                    found = go.GetComponent(parts.Length > 1 ? Resources.FindType(parts[1]) : type);
                if (found == null || !type.IsInstanceOfType(found))
                    throw new InvalidDataException("Resources/" + path + ": " + text + " is not a " + type.Name);
                return found;
            }
            if (typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(GameObject) || type.IsAbstract)
                throw new InvalidDataException("Resources/" + path + ": " + text + " is not a reference");
            Object placeholder = (Object)SerializedData.NewInstance(type);
            placeholder.name = text;
            return placeholder;
        }
    }
}
