// Stand-in for Unity's platform services: PlayerPrefs (kept in a text file), Application, Debug,
// Screen, Input, Random, RemoteSettings, JsonUtility, Social (a local leaderboard) and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        // One key a line: type, key and value, tab-separated, with \, tab and newline escaped.
        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), value = Unescape(parts[2]);
                    values[key] = parts[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                        : parts[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object) value;
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
                Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        private static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string identifier => "com.example.battleroyale";
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            PlayerPrefs.Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float) random.NextDouble() * (max - min);
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        internal static void RaiseUpdated() { Updated?.Invoke(); }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        // Overwrites the public fields named in the JSON; nested objects are overwritten in place.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var document = JsonDocument.Parse(json)) Overwrite(document.RootElement, objectToOverwrite);
        }

        private static void Overwrite(JsonElement element, object target)
        {
            foreach (var property in element.EnumerateObject())
            {
                var field = target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (field == null) continue;
                var current = field.GetValue(target);
                if (property.Value.ValueKind == JsonValueKind.Object && current != null && !(current is string))
                    Overwrite(property.Value, current);
                else
                    field.SetValue(target, property.Value.Deserialize(field.FieldType, options));
            }
        }
    }

    public static class Social
    {
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:" + (scores.Count == 0 ? " no scores yet" : ""));
            foreach (var entry in scores) Console.WriteLine("  " + entry.Key + ": " + entry.Value);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
            bool found = File.Exists(url);
            texture = new Texture2D { name = Path.GetFileNameWithoutExtension(url) + (found ? "" : " (missing)") };
        }

        public bool isDone => true;
        public Texture2D texture { get; }
    }

    // What Unity's deserializer leaves in a fresh component: serialized strings, lists, arrays and
    // [Serializable] classes are never null.
    internal static class Serialization
    {
        internal static void Fill(object target, int depth)
        {
            if (depth > 7) return;
            for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                    var type = field.FieldType;
                    var value = field.GetValue(target);
                    if (value == null)
                    {
                        if (type == typeof(string)) value = "";
                        else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
                        else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)) value = Activator.CreateInstance(type);
                        else continue;
                        field.SetValue(target, value);
                    }
                    if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray && !type.IsGenericType)
                        Fill(value, depth + 1);
                }
        }
    }
}
