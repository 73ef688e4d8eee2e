// Engine stand-in: the device's hardware (SystemInfo) and the project's quality levels (QualitySettings), as settings the host gives.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// What the host says the device is. Without a word from the host it is this machine, as far as
    /// .NET can read it: its cores and the memory the runtime may use; the clock has no portable
    /// reading, so it is 0 unless set. The quality levels are the project's.
    /// </summary>
    public static class DeviceSettings
    {
        /// <summary>The project's quality levels, in order (the names of QualityManager.Category).</summary>
        static readonly string[] projectQualityLevels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

        public static int ProcessorCount { get; set; }

        /// <summary>In MHz.</summary>
        public static int ProcessorFrequency { get; set; }

        /// <summary>In megabytes.</summary>
        public static int SystemMemorySize { get; set; }

        public static string[] QualityNames { get; set; }

        static DeviceSettings() { Reset(); }

        /// <summary>This machine and the project's quality levels, the first level in use.</summary>
        public static void Reset()
        {
            ProcessorCount = Environment.ProcessorCount;
            ProcessorFrequency = 0;
            SystemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            QualityNames = (string[])projectQualityLevels.Clone();
            QualitySettings.level = 0;
        }

        /// <summary>
        /// Reads a settings file such as
        /// { "processorCount": 4, "processorFrequency": 1900, "systemMemorySize": 2000, "qualityNames": ["Low", "High"] };
        /// a key left out keeps its value.
        /// </summary>
        public static void Load(string path)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement root = doc.RootElement;
                JsonElement value;
                if (root.TryGetProperty("processorCount", out value)) ProcessorCount = value.GetInt32();
                if (root.TryGetProperty("processorFrequency", out value)) ProcessorFrequency = value.GetInt32();
                if (root.TryGetProperty("systemMemorySize", out value)) SystemMemorySize = value.GetInt32();
                if (root.TryGetProperty("qualityNames", out value))
                {
                    string[] names = new string[value.GetArrayLength()];
                    for (int i = 0; i < names.Length; i++) names[i] = value[i].GetString();
                    QualityNames = names;
                }
            }
        }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return DeviceSettings.ProcessorCount; } }

        /// <summary>In MHz.</summary>
        public static int processorFrequency { get { return DeviceSettings.ProcessorFrequency; } }

        /// <summary>In megabytes.</summary>
        public static int systemMemorySize { get { return DeviceSettings.SystemMemorySize; } }
    }

    public static class QualitySettings
    {
        internal static int level;

        public static string[] names { get { return (string[])DeviceSettings.QualityNames.Clone(); } }

        public static int GetQualityLevel() { return level; }

        /// <summary>An index past either end gives the nearest level.</summary>
        public static void SetQualityLevel(int index)
        {
            level = Math.Max(0, Math.Min(index, DeviceSettings.QualityNames.Length - 1));
        }
    }
}
