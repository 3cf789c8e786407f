// Stand-in for the Unity 4 engine's camera, physics queries, input, time, screen, application and
// PlayerPrefs. Cameras are orthographic; a ray hits a collider whose bounds hold the ray's x, y. Input
// and time are fed by the host. PlayerPrefs are kept in the file that PLAYERPREFS_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The active camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        public static Camera mainCamera { get { return main; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            return new Vector3(((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) { return Hits(ray, -1).ToArray(); }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = Hits(ray, layerMask).FirstOrDefault();
            return hit.collider != null;
        }
        static IEnumerable<RaycastHit> Hits(Ray ray, int mask)
        {
            foreach (GameObject g in Engine.SceneObjects.ToArray())
            {
                Collider c = g.collider;
                if (c == null || !c.enabled || !g.activeInHierarchy || (mask & (1 << g.layer)) == 0) continue;
                if (c.bounds.Contains(ray.origin))
                    yield return new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, c.bounds.center.z) };
            }
        }
    }

    public enum KeyCode { Backspace, Escape, Home }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Keys and touches are set by the host for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Queue<Touch[]> frames = new Queue<Touch[]>();
        static Touch[] current = new Touch[0];

        public static void PressKey(KeyCode k) { down.Add(k); }
        public static void QueueTouches(params Touch[] touchesOfOneFrame) { frames.Enqueue(touchesOfOneFrame); current = frames.Peek(); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static Touch[] touches { get { return current; } }

        internal static void NextFrame()
        {
            down.Clear();
            if (frames.Count > 0) frames.Dequeue();
            current = frames.Count > 0 ? frames.Peek() : new Touch[0];
        }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 30f;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out("log: " + message); }
    }

    public enum SystemLanguage { English, Chinese, Japanese }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>The scene goes at the end of this frame; the host builds the named one.</summary>
        public static void LoadLevel(string name) { Engine.PendingLevel = name; }
        public static void OpenURL(string url) { Engine.Out("url opened: " + url); }
        public static void Quit() { Engine.Out("application quit"); Engine.QuitRequested = true; }
    }

    /// <summary>Saves outlive the program: every change is written to the file PLAYERPREFS_FILE names
    /// (playerprefs.json in the working folder when unset).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        /// <summary>Reads the file again at the next use (a new run of the program).</summary>
        public static void Reload() { values = null; }
        static void Set(string key, object v)
        {
            // A null key reaches the engine as an empty one (a save with no slot chosen: network play).
            Values[key ?? ""] = JsonSerializer.SerializeToElement(v);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key ?? ""); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key ?? "", out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, value); }
    }
}
