// Stand-in for the Unity engine (no engine on this machine): Application, Debug, PlayerPrefs, Input,
// Screen and RectTransformUtility. Device stand-ins: OpenURL only logs (no browser), PlayerPrefs
// live in a file under persistentDataPath, the pointer is set by EngineLoop.SetPointer, and screen
// space equals world space (no camera).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Unity gives a platform-specific per-user folder here, but this stub uses a
        /// PersistentData folder beside the running program, so saved data sits with the build.
        /// </summary>
        public static string persistentDataPath => AppContext.BaseDirectory.TrimEnd('/', '\\') + "/PersistentData";
        public static string streamingAssetsPath => AppContext.BaseDirectory.TrimEnd('/', '\\') + "/StreamingAssets";

        /// No browser here: logs "OpenURL: <url>" and keeps it in EngineLoop.LastOpenedURL.
        public static void OpenURL(string url)
        {
            EngineLoop.LastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string s = message == null ? "Null" : message.ToString();
            EngineLoop.Log.Add(s);
            if (EngineLoop.EchoLog)
                Console.WriteLine(type == LogType.Log ? s : "[" + type + "] " + s);
            Application.Raise(s, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }

    /// Kept in persistentDataPath/PlayerPrefs.txt ("key<TAB>type<TAB>value" lines, escaped), written on
    /// every change, read lazily (EngineLoop.Reset drops the cache, as a game restart would).
    public static class PlayerPrefs
    {
        internal static Dictionary<string, (char type, string value)> s_cache;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (char type, string value)> Prefs
        {
            get
            {
                if (s_cache != null) return s_cache;
                s_cache = new Dictionary<string, (char type, string value)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) s_cache[Unescape(p[0])] = (p[1][0], Unescape(p[2]));
                    }
                return s_cache;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        static void Set(string key, char type, string value) { Prefs[key] = (type, value); Save(); }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (!Prefs.TryGetValue(key, out var e) || e.type != type) return false;
            value = e.value;
            return true;
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => TryGet(key, 'i', out var v) ? int.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => TryGet(key, 's', out var v) ? v : defaultValue;
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var sb = new StringBuilder();
            foreach (var kv in Prefs) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Item1).Append('\t').Append(Escape(kv.Value.Item2)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public static class Input
    {
        internal static Vector3 s_mousePosition;
        /// Set by EngineLoop.SetPointer (stand-in: no device).
        public static Vector3 mousePosition => s_mousePosition;
    }

    /// A fixed 720x1280 portrait screen (the game's UI reference size).
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class RectTransformUtility
    {
        /// Screen space equals world space here: local = screen - the rect's world position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Only the rect's world position is subtracted, so its rotation, its scale and the
            // camera are ignored. Unity converts through the camera and the rect's full transform,
            // and returns false when the point misses the rect's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // The camera is ignored and the result is always true. Unity casts a ray from the
            // camera onto the rect's plane and returns false if the ray misses it.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
