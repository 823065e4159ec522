// Stand-in for the Unity engine: math types, time, input, settings, audio, animation, 2D physics,
// OnGUI buttons and the Social sign-in and leaderboard service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m < 1e-5f ? zero : this * (1 / m); } }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0, 1); return a + (b - a) * t; }
        public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public enum KeyCode { None, Escape, Space, Return }
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; internal set; }
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool mouse, mouseUp;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        /// <summary>
        /// Only the left button (0) is ever held here, and buttons 1 and 2 always read false. Unity
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        internal static void Clear() { mouse = mouseUp = false; keys.Clear(); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>From min to max - 1.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>In memory, and kept in a plain text file of KEY=VALUE lines when the host names one.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            // All prefs share one string store, so GetInt parses whatever SetString stored and
            // GetString returns an int's digits. Unity keeps each key's type and gives the default
            // on a mismatch.
            return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.ContainsKey(key) ? values[key] : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Every set rewrites the whole file at once when one is named. Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// This always reports a local network, so code for the offline case never runs here. Unity
        /// reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.WriteLine("[Application] open " + url); }
        /// <summary>Ends the host's run after OnApplicationQuit.</summary>
        public static void Quit() { Host.Quit(); }
    }

    /// <summary>Each key gives its default unless the host set it.</summary>
    public static class RemoteSettings
    {
        internal static Dictionary<string, string> values = new Dictionary<string, string>();
        public static void Set(string key, string value) { values[key] = value; }
        public static bool GetBool(string key, bool defaultValue) { return values.ContainsKey(key) ? values[key] != "false" && values[key] != "0" : defaultValue; }
        public static int GetInt(string key, int defaultValue) { int v; return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, spatialBlend;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is played, and isPlaying stays true until Stop, even for a clip that does not
        /// loop. In Unity it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Keeps its parameters and triggers; it plays no clip.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        /// <summary>
        /// This reports whether a trigger of that name is pending, not a bool parameter. Triggers
        /// stay set until ResetTrigger because no state machine consumes them, unlike Unity, where
        /// a transition resets them.
        /// </summary>
        public bool GetBool(string name) { return triggers.Contains(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.ContainsKey(name) ? floats[name] : 0; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public static class GUILayout
    {
        /// <summary>True in the frame that the host clicks this label.</summary>
        public static bool Button(string text)
        {
            if (text != Host.guiLabel) return false;
            Host.guiHit = true;
            return true;
        }
    }

    /// <summary>The sign-in and leaderboard service: sign-in succeeds; each board keeps a signed-in user's best score.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[Social] signed in");
                callback?.Invoke(true);
            }
        }

        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public static LocalUser localUser { get; private set; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok && (!boards.ContainsKey(board) || boards[board] < score)) boards[board] = score;
            Console.WriteLine("[Social] score " + score + " on " + board + (ok ? " reported" : " refused: not signed in"));
            callback?.Invoke(ok);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboards:" + (localUser.authenticated ? string.Concat(boards.Select(b => " " + b.Key + " " + b.Value)) : " not signed in"));
        }

        internal static void Reset()
        {
            boards.Clear();
            localUser = new LocalUser();
        }
    }
}
