using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the save profiles, one per player id, as files under Application.persistentDataPath.
/// Values are stored by key in the active profile.
/// </summary>
public static class Preference
{
    /// <summary>
    /// One save profile: values stored by key, each kept as JSON and written to the profile's file
    /// as soon as it is set.
    /// </summary>
    public class Profile
    {
        private readonly string file;
        private readonly Dictionary<string, string> values;

        public Profile(string file)
        {
            this.file = file;
            values = File.Exists(file) ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public T GetValue<T>(string key)
        {
            string json;
            return values.TryGetValue(key, out json) ? JsonMapper.ToObject<Entry<T>>(json).value : default(T);
        }

        public void SetValue<T>(string key, T value)
        {
            values[key] = JsonMapper.ToJson(new Entry<T> { value = value });
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonMapper.ToJson(values));
        }
    }

    /// <summary>
    /// A stored value, wrapped so that plain values are written as JSON objects too.
    /// </summary>
    private class Entry<T>
    {
        public T value;
    }

    /// <summary>
    /// Raised once a profile has been loaded and made active.
    /// </summary>
    public static event GenericEventHandler OnProfileLoaded;

    /// <summary>
    /// The loaded profile; null until a profile is loaded.
    /// </summary>
    public static Profile ActiveProfile { get; private set; }

    /// <summary>
    /// Loads the profile of the given id and makes it the active one.
    /// </summary>
    public static void Load(string profileId)
    {
        ActiveProfile = new Profile(Path.Combine(Application.persistentDataPath, "profile-" + profileId + ".json"));
        if (OnProfileLoaded != null)
            OnProfileLoaded();
    }
}
