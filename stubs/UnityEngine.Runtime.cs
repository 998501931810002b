// Stand-in for the Unity engine (UnityEngine): Debug, Time, Input, Screen, Application, PlayerPrefs and Resources, all fed by the host driver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.AddLog(message?.ToString() ?? "Null");
        /// <summary>
        /// Errors go to the same host log as Log, with no severity mark, whereas Unity records them
        /// as error entries.
        /// </summary>
        public static void LogError(object message) => Host.AddLog(message?.ToString() ?? "Null");
    }

    /// <summary>Simulated time: the host advances it frame by frame.</summary>
    public static class Time
    {
        public static float deltaTime => Engine.dt;
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseUp;
        internal static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only the primary button is simulated, so any other index gives false, while Unity
        /// reports the real button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        internal static void EndFrame()
        {
            down.Clear(); mouseUp = false;
            for (int i = 0; i < touches.Length; i++) touches[i].deltaPosition = Vector2.zero;
        }
        internal static void Clear() { held.Clear(); down.Clear(); mouseHeld = mouseUp = false; mousePosition = Vector3.zero; touches = new Touch[0]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, whereas Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        internal static string folder = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string dataPath => folder + "/Game_Data";
        public static string persistentDataPath => folder + "/persistent";
        /// <summary>
        /// The platform is always LinuxPlayer, while Unity returns the platform the game actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    /// <summary>Kept in memory and written to persistentDataPath/PlayerPrefs.txt on every set (one "key TAB type TAB value" line each).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> data = new Dictionary<string, string>();
        static string FilePath => Application.persistentDataPath + "/PlayerPrefs.txt";

        public static int GetInt(string key) => data.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : 0;
        public static string GetString(string key) => data.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : "";
        public static void SetInt(string key, int value) { data[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); Save(); }
        public static void SetString(string key, string value) { data[key] = "s:" + value; Save(); }

        internal static void Clear() => data.Clear();

        internal static void Load()
        {
            data.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length == 3) data[Uri.UnescapeDataString(p[0])] = p[1] + ":" + Uri.UnescapeDataString(p[2]);
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, data.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + kv.Value.Substring(0, 1) + "\t" + Uri.EscapeDataString(kv.Value.Substring(2))));
        }
    }

    /// <summary>No art or data files exist here: a sprite load gives a blank placeholder named after the path; anything else is null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object
        {
            if (path == null || !typeof(T).IsAssignableFrom(typeof(Sprite))) return null;
            if (!sprites.TryGetValue(path, out var s)) sprites[path] = s = new Sprite { name = path };
            return (T)(Object)s;
        }

        /// <summary>
        /// The non-generic overload always gives null, while Unity loads the asset found at the
        /// path.
        /// </summary>
        public static Object Load(string path) => null;

        internal static void Clear() => sprites.Clear();
    }
}
