// Stand-in for the Unity engine (not Unity itself): the frame loop, time, input, GUI, physics,
// levels and settings the game's scripts use, and Engine, the small class the host drives it by.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    /// <summary>For the host alone: the scenes in build order, the frame, the input, the log and the screen.</summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<string> log = new List<string>();
        public static TextWriter echo;
        public static List<(string what, Rect rect)> screen = new List<(string, Rect)>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static double now;
        internal static string pendingLevel;
        internal static Vector2? click;

        internal static void Log(string line)
        {
            log.Add(line);
            echo?.WriteLine(line);
        }
        public static List<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        public static void Load(string name)
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingLevel = null;
            Application.loadedLevelName = name;
            Log("load " + name);
            // An unknown name finds no scene and build is null, so Load throws after clearing the
            // objects. Unity logs an error instead.
            scenes.Find(scene => scene.name == name).build();
        }

        public static void Press(KeyCode key) => Input.pressed = key;
        public static void Mouse(float x, float y) => Event.current.mousePosition = new Vector2(x, y);
        public static void Click(float x, float y)
        {
            Mouse(x, y);
            click = Event.current.mousePosition;
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            // Awake waits for the next Frame here. Unity calls it as soon as a component is
            // created on an active object.
            Each(b => { if (!b.awoken) { b.awoken = true; b.Send("Awake"); } });
            Each(b => { if (b.enabled && !b.started) { b.started = true; b.Send("Start"); } });
            foreach (var call in invokes.Where(c => c.due <= now + 1e-9 && c.target.gameObject.activeInHierarchy).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                call.target.Send(call.method);
            }
            Send("Update");
            foreach (var agent in Active().SelectMany(o => o.components.OfType<NavMeshAgent>()).Where(a => a.enabled).ToList()) agent.Move();
            Send("LateUpdate");
            GUI.drawn = new List<(string, Rect)>();
            // OnGUI runs once per frame, and a click lives for that one call. Unity calls OnGUI
            // several times a frame, once per event.
            Send("OnGUI");
            screen = GUI.drawn;
            click = null;
            Input.pressed = null;
            foreach (var gone in destroys.Where(d => d.due <= now + 1e-9).ToList())
            {
                destroys.Remove(gone);
                gone.target.transform.parent = null;
                foreach (var o in gone.target.Tree().ToList())
                {
                    objects.Remove(o);
                    invokes.RemoveAll(c => c.target.gameObject == o);
                }
            }
            if (pendingLevel != null) Load(pendingLevel);
        }

        static void Send(string message) => Each(b => { if (b.enabled && b.started) b.Send(message); });
        static void Each(Action<MonoBehaviour> act)
        {
            foreach (var b in Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (b.gameObject.activeInHierarchy) act(b);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame is a fixed 1/60 s scaled by timeScale, whereas Unity measures the real time
        /// since the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Event
    {
        public Vector2 mousePosition;
        public static Event current = new Event();
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static List<(string, Rect)> drawn = new List<(string, Rect)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add(("texture " + image.name, position));
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("button " + style.name, position));
            if (Engine.click is Vector2 point && position.Contains(point))
            {
                Engine.click = null;
                return true;
            }
            return false;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider along the ray, skipping any whose box holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            float[] from = origin.axes, way = new Ray(origin, direction).direction.axes;
            foreach (var collider in Engine.Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 middle = collider.transform.position + collider.center;
                float[] low = (middle - collider.extents).axes, high = (middle + collider.extents).axes;
                if (Enumerable.Range(0, 3).All(i => from[i] >= low[i] && from[i] <= high[i])) continue;
                float near = 0, far = maxDistance;
                int face = -1;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (way[i] == 0)
                    {
                        if (from[i] < low[i] || from[i] > high[i]) far = -1;
                        continue;
                    }
                    float t1 = (low[i] - from[i]) / way[i], t2 = (high[i] - from[i]) / way[i];
                    if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); face = i; }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || face < 0) continue;
                var normal = new float[3];
                normal[face] = -Math.Sign(way[face]);
                hitInfo = new RaycastHit { point = origin + new Vector3(way[0], way[1], way[2]) * near, normal = new Vector3(normal[0], normal[1], normal[2]), collider = collider };
                maxDistance = near;
            }
            return hitInfo.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel => Engine.scenes.FindIndex(scene => scene.name == loadedLevelName);
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.scenes[index].name);
        /// <summary>
        /// Only logs the URL; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("open URL " + url);
        /// <summary>
        /// Unity also writes PlayerPrefs to disk on quitting; here only PlayerPrefs.Save writes the
        /// file.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("quit");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle { Large = 0 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Engine.Log("activity indicator style " + style);
        public static void StartActivityIndicator() => Engine.Log("activity indicator started");
    }

    /// <summary>Settings as key=value lines in a plain text file, playerprefs.txt in the working folder unless the host names another.</summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> prefs;

        public static void Use(string path)
        {
            file = path;
            prefs = null;
        }
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadLines(file).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Prefs.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
    }
}
