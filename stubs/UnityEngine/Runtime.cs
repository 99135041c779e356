// Stand-in for the engine's runtime services: Time, Input, Debug, Application, QualitySettings,
// Screen, PlayerPrefs (a JSON file), Resources (JSON assets beside the program) and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        internal static float fixedTime;
        internal static float frameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        internal static void Clear() { down.Clear(); axes.Clear(); }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { if (unityLogger.logEnabled) Host.LogError(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Both draw nothing here. Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always NotReachable in this stub, whatever the network. Unity reports the device's
        /// actual reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        /// <summary>
        /// Here it only logs and sets Host.QuitRequested, while Unity closes the running player.
        /// </summary>
        public static void Quit()
        {
            Host.Write("Application.Quit");
            Host.QuitRequested = true;
        }
        /// <summary>
        /// Nothing is opened here; the URL is only written to output. Unity opens it in the
        /// system's handler.
        /// </summary>
        public static void OpenURL(string url) { Host.Write("OpenURL " + url); }
    }

    public static class QualitySettings
    {
        internal static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public SortedDictionary<string, int> ints { get; set; } = new SortedDictionary<string, int>();
            public SortedDictionary<string, float> floats { get; set; } = new SortedDictionary<string, float>();
            public SortedDictionary<string, string> strings { get; set; } = new SortedDictionary<string, string>();
        }

        static Store store;
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
                }
                return store;
            }
        }

        static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteAll() { store = Data; store.ints.Clear(); store.floats.Clear(); store.strings.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, ToJson()); }
        internal static string ToJson() { return JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Reads Resources/PATH.json beside the program: "m_Script" names the type, the other
        /// keys fill its fields; a reference field names a registered prefab or a blank placeholder.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object found)) return found;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                string script = doc.RootElement.GetProperty("m_Script").GetString();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = path;
                Fill(asset, doc.RootElement);
                return loaded[path] = asset;
            }
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(target, Read(p.Value, f.FieldType));
            }
        }

        static object Read(JsonElement value, Type type)
        {
            if (type.IsArray)
            {
                object[] items = value.EnumerateArray().Select(v => Read(v, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type == typeof(GameObject)) return Host.Prefab(value.GetString());
            if (type == typeof(AudioClip)) return new AudioClip(value.GetString());
            if (type == typeof(Sprite)) return new Sprite(value.GetString());
            if (value.ValueKind != JsonValueKind.Object) return value.Deserialize(type);
            object item = Activator.CreateInstance(type, true);
            Fill(item, value);
            return item;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName, -1); }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(null, sceneBuildIndex); }
        public static Scene GetActiveScene() { return Host.ActiveScene; }
    }
}
