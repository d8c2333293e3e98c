// Stand-in for the Unity engine's services: Time, Application, Input, JsonUtility and
// PlayerPrefs (kept in a JSON file under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// In Unity, deltaTime and unscaledDeltaTime are read-only values the engine sets each frame;
    /// here they are plain fields that PlayerLoop.Step writes.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string lastOpenedURL;

        public static string persistentDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "CNB"); }
        }

        /// <summary>
        /// Unity hands the URL to the system to open, but this stub only records it in
        /// lastOpenedURL and prints it.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            // Serializes with LitJson rather than Unity's own serializer, so the text follows
            // LitJson's rules.
            LitJson.JsonWriter writer = new LitJson.JsonWriter { PrettyPrint = prettyPrint };
            LitJson.JsonMapper.ToJson(obj, writer);
            return writer.ToString();
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        private static Store store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
        }

        private static Store Prefs
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
                }
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Prefs.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs.strings.Remove(key);
            Prefs.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Prefs.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs.ints.Remove(key);
            Prefs.strings[key] = value;
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs, options));
        }
    }
}
