// Stand-in for UnityEngine.PlayerPrefs: a key/value store kept in PlayerPrefs.json under Application.persistentDataPath,
// written through on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> D
        {
            get
            {
                var f = FilePath;
                if (data == null || loadedFrom != f)
                {
                    loadedFrom = f;
                    data = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>();
                }
                return data;
            }
        }
        /// <summary>
        /// Every set rewrites the whole file at once. Unity keeps changes in memory and writes them
        /// only on Save or at quit.
        /// </summary>
        static void Set(string key, object v) { D[key] = JsonSerializer.SerializeToElement(v); Save(); }
        internal static void ClearCache() { data = null; loadedFrom = null; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
        public static bool HasKey(string key) { return D.ContainsKey(key); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(D)); }
    }
}
