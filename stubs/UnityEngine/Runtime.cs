// Stand-in for the Unity engine: Time, Input, Debug and the log, Application, PlayerPrefs, Physics queries,
// Gizmos, Handheld and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
    }

    public enum KeyCode { None = 0, Escape = 27, I = 105, U = 117 }

    public static class Input
    {
        internal class State<T>
        {
            public readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();
            public void Clear() { held.Clear(); down.Clear(); up.Clear(); }
        }
        internal static readonly State<KeyCode> keys = new State<KeyCode>();
        internal static readonly State<string> buttons = new State<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Set<T>(State<T> s, T key, bool down)
        {
            if (down && s.held.Add(key)) s.down.Add(key);
            if (!down && s.held.Remove(key)) s.up.Add(key);
        }
        internal static void EndFrame() { keys.down.Clear(); keys.up.Clear(); buttons.down.Clear(); buttons.up.Clear(); }
        internal static void Clear() { keys.Clear(); buttons.Clear(); axes.Clear(); }

        public static bool GetKey(KeyCode key) { return keys.held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keys.up.Contains(key); }
        public static bool GetButton(string name) { return buttons.held.Contains(name); }
        public static bool GetButtonDown(string name) { return buttons.down.Contains(name); }
        public static bool GetButtonUp(string name) { return buttons.up.Contains(name); }
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in the input manager.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        /// <summary>
        /// Gives only the sign of GetAxis in this stub, unlike Unity, where a joystick axis keeps
        /// its unsmoothed analog value.
        /// </summary>
        public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0 ? 1 : v < 0 ? -1 : 0; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        internal static void Write(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            Application.Received(message, stackTrace, type);
        }
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Write(Text(message), "", LogType.Log); }
        public static void LogError(object message) { Write(Text(message), "", LogType.Error); }
        /// <summary>
        /// The context is ignored in this stub; Unity uses it to highlight that object from the
        /// editor console.
        /// </summary>
        public static void LogError(object message, Object context) { LogError(message); }
        // Lines drawn for the scene view; nothing shows them here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Received(string m, string s, LogType t) { if (logMessageReceived != null) logMessageReceived(m, s, t); }
        internal static void ClearLog() { logMessageReceived = null; }

        /// <summary>
        /// Settable in this stub, unlike Unity, where it is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string identifier { get; set; } = "com.Company.ProductName";
        /// <summary>
        /// OpenURL and Quit only write to the log in this stub, unlike Unity, which opens the link
        /// or quits the player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the process in this stub, unlike Unity, which stores the values on
        /// the device between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<long> ignored = new HashSet<long>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            long key = Math.Min(layer1, layer2) * 32L + Math.Max(layer1, layer2);
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Math.Min(layer1, layer2) * 32L + Math.Max(layer1, layer2)); }

        /// <summary>
        /// Tests only collider positions in this stub, not shapes, unlike Unity: a collider whose
        /// bounds cross the ray but whose centre lies off it is missed.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
        }

        // Hits the nearest active collider on a layer in the mask whose position lies within the radius
        // of the cast segment.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider>()))
            {
                if (!c.enabled) continue;
                Vector3 p = c.transform.position;
                float along = Mathf.Clamp(Vector3.Dot(p - origin, dir), 0, maxDistance);
                if (Vector3.Distance(origin + dir * along, p) > radius + 1e-4f || along >= best) continue;
                best = along;
                hitInfo = new RaycastHit { collider = c, distance = along };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos.DrawLine " + from + " " + to); }
        public static void DrawCube(Vector3 center, Vector3 size) { Debug.Log("Gizmos.DrawCube " + center + " " + size); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
