// Stand-in for the Unity engine: a plain replacement written from the calls the game's scripts make,
// not Unity's code. Time, input, screen, logging, assets and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float timeScale { get; set; } = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        internal Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    // Only the left button (0) and one finger exist; EngineHost sets the state at the start of each frame.
    public static class Input
    {
        internal static bool down, held, up;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes are fixed at 1920 by 1080, whereas Unity reports the actual size of the game
        /// window or display.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // The message goes to standard error and is dropped when EngineHost.Quiet is set,
            // whereas Unity sends it to its own console and log.
            if (!EngineHost.Quiet) Console.Error.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            if (!EngineHost.Quiet) Console.Error.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message) =>
            Error("Error: " + Text(message) + Environment.NewLine + new System.Diagnostics.StackTrace(1, true));

        public static void LogException(Exception exception) => Error("Exception: " + exception);

        private static string Text(object message) => message == null ? "Null" : message.ToString();

        private static void Error(string text)
        {
            EngineHost.Errors.Add(text);
            Console.Error.WriteLine(text);
        }
    }

    // Assets come from the folder Resources beside the build: .txt files are TextAssets and .png files Sprites.
    // Paths are matched without regard to case, as the engine does.
    public static class Resources
    {
        private static List<string> files;
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Drop()
        {
            files = null;
            cache.Clear();
        }

        private static List<string> Files()
        {
            if (files != null) return files;
            files = new List<string>();
            if (Directory.Exists(Root))
                foreach (var f in Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories))
                {
                    var ext = Path.GetExtension(f).ToLowerInvariant();
                    if (ext == ".txt" || ext == ".png") files.Add(Path.GetRelativePath(Root, f).Replace('\\', '/'));
                }
            files.Sort((a, b) =>
            {
                int c = string.CompareOrdinal(NoExt(a), NoExt(b));
                return c != 0 ? c : string.CompareOrdinal(a, b);
            });
            return files;
        }

        private static string NoExt(string rel) => rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);

        private static string Key(string path) => (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();

        private static Object Asset(string rel)
        {
            if (cache.TryGetValue(rel, out var asset)) return asset;
            var full = Path.Combine(Root, rel);
            var name = Path.GetFileNameWithoutExtension(rel);
            if (Path.GetExtension(rel).ToLowerInvariant() == ".txt")
                asset = new TextAsset(File.ReadAllText(full)) { name = name };
            else
            {
                var head = new byte[24];
                int n;
                using (var s = File.OpenRead(full)) n = s.Read(head, 0, 24);
                // Width and height are read as big-endian integers from the PNG header at bytes 16
                // and 20, and the file signature is not checked. A file shorter than 24 bytes
                // gives a 0 by 0 sprite instead of failing to import as it would in Unity.
                asset = n < 24 ? new Sprite(name, 0, 0) : new Sprite(name, BigEndian(head, 16), BigEndian(head, 20));
            }
            cache[rel] = asset;
            return asset;
        }

        private static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = Key(path);
            foreach (var rel in Files())
                if (NoExt(rel).ToLowerInvariant() == key)
                {
                    var asset = Asset(rel);
                    if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                }
            return null;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        // A folder gives every asset of the type anywhere under it; a file path gives that one asset.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var key = Key(path);
            var under = Files().Where(f => key == "" || f.ToLowerInvariant().StartsWith(key + "/")).ToList();
            if (under.Count == 0) under = Files().Where(f => NoExt(f).ToLowerInvariant() == key).ToList();
            return under.Select(Asset).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }

        /// <summary>
        /// This does nothing, so the cache keeps every asset it has loaded. Unity's call frees
        /// assets that are no longer referenced and returns an AsyncOperation rather than void.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Kept in the file named by GAME_PREFS (default "game.prefs"), one "i|s <tab> key <tab> value" line each,
    // with backslash, tab and line breaks escaped; rewritten on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;
        private static string file;

        internal static void Drop() => data = null;

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                var env = Environment.GetEnvironmentVariable("GAME_PREFS");
                file = string.IsNullOrEmpty(env) ? "game.prefs" : env;
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        var value = Unescape(parts[2]);
                        if (parts[0] == "i" && int.TryParse(value, out int i)) data[Unescape(parts[1])] = i;
                        else if (parts[0] == "s") data[Unescape(parts[1])] = value;
                    }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data)
                sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t')
                  .Append(Escape(kv.Value.ToString())).Append('\n');
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This ignores cam and the rect's rotation and always returns true. Unity projects the
            // point through the camera onto the rect's plane and returns false when the point
            // misses that plane.
            localPoint = Vector3.Divide(screenPoint - (Vector2)rect.position, rect.lossyScale);
            return true;
        }
    }
}
