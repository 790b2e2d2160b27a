// Stand-in for the engine: PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals, WriteIndented = true
        };
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath(string dir) { return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "PlayerPrefs.json"); }

        static Dictionary<string, object> Values
        {
            get
            {
                string dir = Application.persistentDataPath;
                // The store is reloaded whenever persistentDataPath differs from the folder last
                // read, discarding the values held for the previous folder; Unity keeps one store
                // per application.
                if (dir == loadedFrom) return values;
                loadedFrom = dir;
                values = new Dictionary<string, object>();
                string file = FilePath(dir);
                if (file == null || !File.Exists(file)) return values;
                try
                {
                    var s = JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options);
                    foreach (var kv in s.ints) values[kv.Key] = kv.Value;
                    foreach (var kv in s.floats) values[kv.Key] = kv.Value;
                    foreach (var kv in s.strings) values[kv.Key] = kv.Value;
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }
        /// <summary>
        /// Every set is written to the file at once, whereas Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var all = Values;
            string file = FilePath(loadedFrom);
            if (file == null) return;
            var s = new Store();
            foreach (var kv in all)
            {
                if (kv.Value is int i) s.ints[kv.Key] = i;
                else if (kv.Value is float f) s.floats[kv.Key] = f;
                else s.strings[kv.Key] = (string)kv.Value;
            }
            Directory.CreateDirectory(loadedFrom);
            File.WriteAllText(file, JsonSerializer.Serialize(s, options));
        }
    }
}
