// Engine stand-in: PlayerPrefs, a small JSON file in Application.persistentDataPath, read on each use and written on each Set.
using System.IO;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static JsonObject Read()
        {
            return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject() : new JsonObject();
        }

        public static int GetInt(string key, int defaultValue)
        {
            JsonNode value = Read()[key];
            return value != null ? value.GetValue<int>() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            JsonObject prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // The file is written at once on every Set, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllText(FilePath, prefs.ToJsonString());
        }
    }
}
