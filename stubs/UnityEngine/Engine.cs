// Stand-in for the Unity engine's player loop (UnityEngine): time, screen, input, preferences, level
// loading, messages, Instantiate and Destroy, and the frame driver that the start calls. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        /// <summary>
        /// The fullscreen argument is ignored, and the size changes within the call; in Unity a
        /// resolution change takes effect only after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, and Reset clears them;
        /// Unity keeps PlayerPrefs on disk between runs.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
    }

    // The host's side of the stand-in: scenes, frames, mouse, touches and the renderer's lines.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static Action OnFrame;
        public static int frameCount;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static string pendingLevel;
        internal static bool building;
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static GUITexture pressed, hovered;
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // Back to an empty world, as at the start of the program.
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); doomed.Clear(); overlaps.Clear(); Input.touches.Clear(); PlayerPrefs.ints.Clear();
            pendingLevel = null; pressed = hovered = null; OnFrame = null;
            Time.time = 0; Time.timeScale = 1; frameCount = 0;
        }

        // Makes an object that lives outside the scene and serves only as an original for Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        internal static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).ToList();

        public static void Frame(Action input = null)
        {
            frameCount++;
            // Every frame counts a fixed sixtieth of a second scaled by timeScale, unlike Unity,
            // where deltaTime is the measured length of the last frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = Live<MonoBehaviour>().ToList();
            foreach (MonoBehaviour m in scripts)
                if (m.enabled && !m.started && m.gameObject.Live) { m.started = true; Call(m, "Start", null); }
            input?.Invoke();
            foreach (MonoBehaviour m in scripts)
                if (m.enabled && m.gameObject.Live) Call(m, "Update", null);
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                foreach (Coroutine c in m.routines.ToList()) Guard(c.Advance);
            foreach (Component c in Live<Component>()) c.Step();
            Triggers();
            OnFrame?.Invoke();
            EndFrame();
            if (pendingLevel != null) { Load(pendingLevel); EndFrame(); }
            // A finger that did not end this frame stays down, stationary, as on a device.
            Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
        }

        // The one finger of the start's input, in that phase for a frame.
        public static void Touch(TouchPhase phase, Vector2 position, Vector2 delta) =>
            Frame(() => Input.touches = new List<Touch> { new Touch { phase = phase, position = position, deltaPosition = delta } });

        public static void Press(float x, float y) => Frame(() =>
        {
            Point(x, y);
            pressed = hovered;
            if (pressed != null) Send(pressed.gameObject, "OnMouseDown", null);
        });

        public static void Release() => Frame(() =>
        {
            if (pressed != null && pressed == hovered) Send(pressed.gameObject, "OnMouseUpAsButton", null);
            pressed = null;
        });

        // The topmost enabled GUITexture of an active object under the pointer; the one it leaves gets OnMouseExit.
        static void Point(float x, float y)
        {
            GUITexture top = Live<GUITexture>().Where(t => t.enabled && t.HitTest(new Vector3(x, y, 0))).OrderByDescending(t => t.transform.position.z).FirstOrDefault();
            if (hovered != null && hovered != top) Send(hovered.gameObject, "OnMouseExit", null);
            hovered = top;
        }

        // The renderer stand-in: a line for each GUITexture, GUIText and Renderer that would be drawn.
        public static IEnumerable<string> ScreenLines()
        {
            foreach (GameObject g in objects.Where(o => o.Live).ToList())
                foreach (Component c in g.components)
                {
                    if (c is GUITexture t && t.enabled) yield return $"texture {g.name} {t.texture?.name} {t.ScreenRect()}";
                    if (c is GUIText s && s.enabled) yield return $"text {g.name} \"{s.text}\"";
                    if (c is Renderer r && r.enabled) yield return $"object {g.name} {g.transform.position}";
                }
        }

        /// <summary>
        /// Sends only OnTriggerEnter, once for each new bounds overlap in which at least one
        /// collider is a trigger, and needs no Rigidbody. Unity also sends OnTriggerStay and
        /// OnTriggerExit, and raises trigger events only when one of the pair has a Rigidbody.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders.Where(c => c.isTrigger))
                foreach (Collider b in colliders)
                    if (a != b && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds) && !now.Contains((b, a)))
                        now.Add((a, b));
            foreach ((Collider a, Collider b) in now)
                if (!overlaps.Contains((a, b)) && a != null && b != null)
                {
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            overlaps = now;
        }

        static void EndFrame()
        {
            foreach (var d in doomed.ToList())
                if (Time.time >= d.at - 1e-4f) { doomed.Remove(d); Kill(d.obj); }
        }

        static void Kill(Object obj)
        {
            if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            GameObject g = (GameObject)obj;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            g.destroyed = true;
            foreach (Component k in g.components) k.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void Load(string name)
        {
            pendingLevel = null;
            foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) Kill(g);
            Application.loadedLevelName = name;
            if (!Scenes.TryGetValue(name, out Action build)) { Console.WriteLine($"error: no scene {name}"); return; }
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Wake(g);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, Time.time + t));
        }

        // Awake for each component not yet awake, on an active object in the scene, children too.
        internal static void Wake(GameObject g)
        {
            if (building || !g.Live) return;
            foreach (Component c in g.components.ToList()) if (!c.awoken) Awake(c);
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            c.awoken = true;
            if (c is MonoBehaviour m) Call(m, "Awake", null);
        }

        // Copies the object with its children and components; references inside the copy point at the copy.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component k = c.Copy();
                k.owner = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform.Attach(null);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    else if (v is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) if (array[i] is not null && map.TryGetValue(array[i], out Object e)) copy.SetValue(e, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        // SendMessage: the method of that name on each script of the object, whatever its access.
        internal static void Send(GameObject g, string method, object value)
        {
            if (g == null) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Call(m, method, value);
        }

        static void Call(MonoBehaviour m, string method, object value)
        {
            var key = (m.GetType(), method, value == null);
            if (!methods.TryGetValue(key, out MethodInfo info))
                for (Type t = m.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    methods[key] = info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
            if (info == null || m.destroyed) return;
            Guard(() =>
            {
                object result = info.Invoke(m, info.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) m.StartCoroutine(routine);
            });
        }

        // A script's exception is printed, as the engine's console does, and the frame goes on.
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine($"exception: {(e as TargetInvocationException)?.InnerException ?? e}"); }
        }
    }
}
