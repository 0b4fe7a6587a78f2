// Stand-in for Unity's engine (UnityEngine.dll): Application (scene loads through the host's builders, Quit), AsyncOperation, PlayerPrefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Application
    {
        internal static int s_level = -1;
        internal static string s_levelName = "";
        internal static bool s_loading;

        public static string loadedLevelName { get { return s_levelName; } }
        public static int loadedLevel { get { return s_level; } }
        public static bool isLoadingLevel { get { return s_loading; } }
        public static string streamingAssetsPath { get { return Path.Combine(Settings.ProjectRoot, "Assets", "StreamingAssets"); } }
        public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data")).FullName; } }

        // Destroys what DontDestroyOnLoad does not keep, builds the scene, then OnLevelWasLoaded(index).
        public static void LoadLevel(string name)
        {
            if (Known(name)) Engine.RequestLoad(name);
        }

        // The same over the next frames; isLoadingLevel until it is done.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (!Known(name)) return op;
            Engine.s_async = op;
            Engine.s_asyncName = name;
            s_loading = true;
            return op;
        }

        static bool Known(string name)
        {
            if (Engine.LevelIndex(name) >= 0) return true;
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        public static void Quit()
        {
            Debug.Log("[app] Quit");
            Engine.QuitRequested = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    // Kept in the file Settings.PrefsPath, one "type key value" line each, written at every change.
    public static class PlayerPrefs
    {
        internal static string s_path;
        static Dictionary<string, object> s_values;

        static Dictionary<string, object> Values()
        {
            if (s_path == Settings.PrefsPath) return s_values;
            s_path = Settings.PrefsPath;
            s_values = new Dictionary<string, object>();
            if (!File.Exists(s_path)) return s_values;
            foreach (string line in File.ReadAllLines(s_path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") s_values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else s_values[key] = v;
            }
            return s_values;
        }

        static T Get<T>(string key, T def)
        {
            object v;
            return Values().TryGetValue(key, out v) && v is T ? (T)v : def;
        }

        static void Put(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, value); }
        public static void SetString(string key, string value) { Put(key, value); }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in Values())
                lines.Add((p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
                    + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_path));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(s_path, lines);
        }
    }
}
