// Stand-in for Unity's engine, not Unity's code: the frame loop, messages, copies and destroys, and the
// host calls that the example and the tests use to load a scene, step game time and read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances game time by exactly 0.02 s, and FixedUpdate runs once per frame,
        /// just before the physics step. In Unity the frame time varies, and FixedUpdate runs zero
        /// or more times a frame on its own fixed clock.
        /// </summary>
        public const float DeltaTime = 0.02f;
        public static double time;
        public static long frame;
        internal static bool inFrame;
        internal static int building;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static List<Component> components = new List<Component>();
        static List<Coroutine> routines = new List<Coroutine>();
        static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Unloads the scene, builds the next one with every field set, then wakes it.</summary>
        public static void Load(Action build)
        {
            foreach (GameObject o in objects) MarkDestroyed(o);
            objects.Clear();
            components = new List<Component>();
            routines = new List<Coroutine>();
            destroys = new List<(Object, double)>();
            Physics2D.Clear();
            building++;
            try { build(); }
            finally { building--; }
            foreach (Component c in components.ToList()) WakeOne(c);
        }

        /// <summary>Keeps a built object and its children out of the scene: a prefab never runs.</summary>
        public static GameObject Prefab(GameObject o)
        {
            o.prefab = true;
            return o;
        }

        /// <summary>Runs whole frames of game time.</summary>
        public static void Run(double seconds)
        {
            long frames = (long)Math.Round(seconds / DeltaTime);
            for (long i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            time += DeltaTime;
            inFrame = true;
            Input.BeginFrame();
            foreach (Component c in components.ToList())
                if (!c.started && Runs(c)) { c.started = true; Send(c, "Start"); }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (Coroutine r in routines.ToList())
                if (r.done || !Alive(r.owner)) r.done = true;
                else if (r.wakeFrame <= frame && r.wakeAt <= time + 1e-6) Step(r);
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                MarkDestroyed(d.obj);
            }
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(o => o.destroyed);
            Input.EndFrame();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        static void Each(string message)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour && c.started && Runs(c)) Send(c, message);
        }

        static bool Alive(Component c) => c != null && c.gameObject.activeInHierarchy;

        internal static bool Runs(Component c) =>
            !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && !c.gameObject.IsPrefab && (!(c is Behaviour b) || b.enabled);

        internal static IEnumerable<Component> Live<T>() =>
            components.Where(c => c is T && !c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.IsPrefab);

        internal static void Attach(GameObject o, Component c)
        {
            c.gameObject = o;
            o.components.Add(c);
            components.Add(c);
        }

        /// <summary>Wakes the components of an active object and its children, unless a scene is being built.</summary>
        internal static void Wake(GameObject o)
        {
            if (building > 0 || !o.activeInHierarchy || o.IsPrefab) return;
            foreach (Component c in o.components.ToList()) WakeOne(c);
            foreach (Transform t in o.transform.children.ToList()) Wake(t.gameObject);
        }

        static void WakeOne(Component c)
        {
            if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy || c.gameObject.IsPrefab) return;
            c.awoken = true;
            Send(c, "Awake");
        }

        /// <summary>Finds a message by name on the script's type and its bases, the most derived first.</summary>
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        /// <summary>Sends a message to every script on an object, as SendMessage does.</summary>
        internal static void SendAll(GameObject o, string name, object arg = null)
        {
            foreach (Component c in o.components.ToList()) Send(c, name, arg);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(routine);
            Step(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine r in routines.Where(r => r.owner == owner)) r.done = true;
        }

        static void Step(Coroutine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine(e); r.done = true; return; }
                if (!more) { r.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wakeFrame = frame + 1;
                r.wakeAt = current is WaitForSeconds w ? time + w.seconds : 0;
                return;
            }
            r.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            // A zero-delay Destroy called outside a frame (during a scene build or between host
            // calls) takes effect at once. Unity always waits for the end of the current frame,
            // and only DestroyImmediate skips that wait.
            if (t <= 0 && !inFrame) MarkDestroyed(obj);
            else destroys.Add((obj, time + t));
        }

        static void MarkDestroyed(Object obj)
        {
            if (obj is GameObject o)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
                foreach (Transform t in o.transform.children.ToList()) MarkDestroyed(t.gameObject);
                o.transform.parentTransform?.children.Remove(o.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>
        /// Copies an object and its children: each component is a new instance of its type with its public
        /// and [SerializeField] fields copied (the engine's own components whole), lists and arrays as new
        /// ones, references into the copied tree pointing into the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component from, Component to)>();
            building++;
            try
            {
                GameObject root = CopyTree(original, null, map, pairs);
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
                return root;
            }
            finally { building--; }
        }

        static GameObject CopyTree(GameObject o, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(o.name) { tag = o.tag, active = o.active };
            map[o] = copy;
            map[o.transform] = copy.transform;
            pairs.Add((o.transform, copy.transform));
            foreach (Component c in o.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
                pairs.Add((c, cc));
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Transform t in o.transform.children.ToList()) CopyTree(t.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Name.Contains("k__BackingField") && !engine) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.FieldType == typeof(Transform) && f.Name == "parentTransform") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            // Dictionaries are copied into the clone here. Unity does not serialize dictionary
            // fields, so its Instantiate leaves them as the new script's field initializer made
            // them.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) copy[e.Key] = Remap(e.Value, map);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is shared
            // with the original. Unity's Instantiate gives the clone its own copy of serializable
            // class fields.
            return value;
        }

        /// <summary>The screen: ambient light, then a line for each active object that shows something (the main camera: the view).</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("ambient " + RenderSettings.ambientLight);
            foreach (GameObject o in objects.Where(o => !o.destroyed && !o.IsPrefab && o.activeInHierarchy))
            {
                var parts = new List<string>();
                foreach (Component c in o.components)
                {
                    string shown = c is Behaviour b && !b.enabled ? null : Shown(c);
                    if (shown != null) parts.Add(shown);
                }
                if (o.name == "Main Camera") parts.Add("view");
                if (parts.Count == 0) continue;
                Vector3 p = o.transform.position;
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2}) rot {3:F1} | {4}",
                    o.name, p.x, p.y, o.transform.rotation.eulerAngles.z, string.Join(" | ", parts)));
            }
            return sb.ToString();
        }

        static string Shown(Component c)
        {
            switch (c)
            {
                case SpriteRenderer s: return $"sprite {s.sprite?.name} layer {s.sortingLayerName}";
                case UI.Text t: return $"text \"{t.text}\" {t.color}";
                case UI.Image i: return $"image {i.sprite?.name}";
                case UI.Slider s: return string.Format(CultureInfo.InvariantCulture, "slider {0:F1}/{1:F1}", s.value, s.maxValue);
                case ParticleSystem p: return p.isPlaying ? $"particles playing rate {p.rate}" : null;
                case Animator a: return a.Describe();
                case AudioSource a: return a.lastClip == null ? null : $"sound {a.lastClip.name} x{a.Played(a.lastClip)}";
                default: return null;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>The name of the scene loaded last.</summary>
        public static string loaded { get; private set; }

        /// <summary>Host call: registers a scene's builder under its name.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>Loads a registered scene, at the end of the frame when called inside one.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' is not registered: nothing was loaded.");
                return;
            }
            pending = name;
            if (!Host.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            loaded = name;
            Host.Load(scenes[name]);
        }
    }
}
