// Stand-in for Unity's runtime services: Time, Input (fed by the host), Application, PlayerPrefs
// (kept in a file under persistentDataPath), Resources (host-registered prefabs, blank sprites),
// Debug, Random, Camera, 2D colliders and hit-testing, sprites, audio sources (silent) and the
// Android classes (compile only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
        /// <summary>
        /// Gives the host-set Time.time; in Unity it is real time since startup, independent of
        /// time scale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Screen
    {
        public static int width = 640;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static bool down, held, up, nextDown, nextUp;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static GameObject mouseTarget;
        internal static bool OverUI;

        internal static GameObject PressTarget;

        /// <summary>Host: presses the mouse at a point; overUI marks a press on a UI element, and
        /// target is the object the player touches, on top of any other there.</summary>
        public static void Press(Vector3 position, bool overUI = false, GameObject target = null)
        {
            mousePosition = position; nextDown = true; OverUI = overUI; PressTarget = target;
        }
        public static void Move(Vector3 position) { mousePosition = position; }
        public static void Release() { nextUp = true; }
        public static void SetKey(KeyCode key, bool pressed) { if (!pressed) keys.Remove(key); else if (keys.Add(key)) keysDown.Add(key); }

        internal static void BeginFrame()
        {
            down = nextDown; up = nextUp; nextDown = nextUp = false;
            if (down) held = true;
            if (up) held = false;
        }
        internal static void EndFrame() { if (up) OverUI = false; down = up = false; keysDown.Clear(); }

        internal static void DispatchMouse()
        {
            if (down)
            {
                var c = Physics2D.OverlapPoint(mousePosition);
                mouseTarget = c == null ? null : c.gameObject;
                if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown");
            }
            else if (held && mouseTarget != null) mouseTarget.SendMessage("OnMouseDrag");
            if (up && mouseTarget != null) { mouseTarget.SendMessage("OnMouseUp"); mouseTarget = null; }
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = ".", streamingAssetsPath = ".";
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Regex.Unescape(line.Substring(0, tab))] = Regex.Unescape(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var s) && int.TryParse(s, out var v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var s) ? s : defaultValue;
        }
        /// <summary>
        /// Nothing else writes the file in this stub; Unity also saves preferences when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Regex.Escape(p.Key) + "\t" + Regex.Escape(p.Value)));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>(StringComparer.OrdinalIgnoreCase);
        static readonly Regex heroSheet = new Regex(@"^sprite/hero/(\d+)$", RegexOptions.IgnoreCase);

        public static Object Load(string path)
        {
            return Engine.Prefabs.TryGetValue(path, out var prefab) ? prefab : null;
        }

        /// <summary>Prefabs come from the host; the art is missing, so a sprite is a blank
        /// placeholder (the hero sheets exist for heroes 1 to 63 only).</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any path gives a new clip, never null, unlike Unity, which returns null for a
            // missing asset.
            if (typeof(T) == typeof(AudioClip))
                return (T)(Object)new AudioClip { name = path };
            if (typeof(T) != typeof(Sprite)) return Load(path) as T;
            var m = heroSheet.Match(path);
            if (m.Success && !HeroExists(m.Groups[1].Value)) return null;
            // Apart from out-of-range hero sheets, any path gives a blank sprite, cached per path
            // ignoring case, where Unity returns null for a missing asset.
            if (!sprites.TryGetValue(path, out var s)) sprites[path] = s = new Sprite { name = path };
            return s as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var m = heroSheet.Match(path);
            if (typeof(T) != typeof(Sprite) || !m.Success || !HeroExists(m.Groups[1].Value)) return new T[0];
            return Enumerable.Range(0, 48).Select(i => Load<Sprite>(path + "_" + i) as T).ToArray();
        }

        static bool HeroExists(string n) { int i = int.Parse(n); return i >= 1 && i <= 63; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("log: " + message); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
        static readonly HashSet<string> shown = new HashSet<string>();

        /// <summary>Each distinct exception once, as a collapsed console shows it.</summary>
        public static void LogException(Exception e)
        {
            if (shown.Add(e.ToString())) Engine.Log("exception: " + e);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : min + rng.Next(max - min); }
        /// <summary>
        /// The result is always below max here, since NextDouble is below 1; Unity's float Range
        /// can return max itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Looks up an object named Main Camera, then any Camera; Unity's main is the first
                // enabled camera tagged MainCamera.
                var go = GameObject.Find("Main Camera");
                return go != null ? go.GetComponent<Camera>() : (Camera)Object.FindObjectOfType(typeof(Camera));
            }
        }
        /// <summary>Screen and world points are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                // An axis-aligned box of size times lossyScale, centred on the transform; unlike
                // Unity, rotation and offset play no part.
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        /// <summary>The colliders under a point, the newest object first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            // Unlike Unity, which sorts by increasing z, this puts the host's press target first,
            // then the newest objects.
            return Engine.Objects.AsEnumerable().Reverse()
                .OrderBy(o => o == Input.PressTarget ? 0 : 1)
                .Where(o => !o.IsDestroyed && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider2D>())
                .Where(c => c.enabled && c.bounds.Contains(point)).ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1)); } }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Bounds bounds
        {
            get
            {
                var s = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y)));
            }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioClip : Object { }

    /// <summary>Silent: keeps what would play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop even for a clip that does not loop; in Unity it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Only compiles: title's unused Android version lookup.</summary>
    public class AndroidJavaObject
    {
        public T Get<T>(string field) { throw new NotSupportedException(); }
        public T GetStatic<T>(string field) { throw new NotSupportedException(); }
        public T Call<T>(string method, params object[] args) { throw new NotSupportedException(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string name) { }
    }
}
