// Stand-in for the Unity engine's player loop: the host's entry points (marked "Host") to build
// scenes and prefabs, run frames and feed input, and the engine's own work behind the stand-in
// types: Awake/Start/Update calls, messages, coroutines, destruction, scene loads, GUI recording.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Host: one GUI control drawn in the last frame.
    public class DrawnControl
    {
        public string Kind, Text, Style;
        public Rect? Rect;
        public float Rotation;
        public bool Selected;
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, int>> clicks = new List<KeyValuePair<string, int>>();
        static readonly Dictionary<string, int> drawnCount = new Dictionary<string, int>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        static int building;
        static bool buildingPrefab;
        static string pendingLevel;
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static Vector3 lastMousePosition;

        // Host: what the last frame drew, errors and exceptions logged since Start, and input.
        public static readonly List<DrawnControl> Drawn = new List<DrawnControl>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;
        public static bool MouseDown;
        public static bool Quitted { get; internal set; }
        static int FrameCount;
        public static string DrawnLevel { get; private set; }

        // Host: registers a scene's builder under its name; the index is the registration order.
        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // Host: objects made inside build are prefabs, out of the scene until instantiated.
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = false; }
        }

        // Host: begins afresh with every object gone and the time at zero, then loads the scene.
        public static void Start(string scene)
        {
            // The machine's language, as a device gives it; the UI culture stays the machine's.
            Application.systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja"
                ? SystemLanguage.Japanese : SystemLanguage.English;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear(); asyncLoads.Clear(); clicks.Clear(); Drawn.Clear(); Errors.Clear(); Touches.Clear();
            Physics.Reset();
            pendingLevel = null;
            Quitted = false;
            FrameCount = 0;
            Time.time = 0; Time.timeSinceLevelLoad = 0;
            MousePosition = lastMousePosition = Vector3.zero; MouseDown = false;
            Application.loadedLevelName = null;
            if (SceneIndex(scene) < 0) throw new ArgumentException("no scene named " + scene);
            LoadNow(scene, false);
        }

        // Host: queues a click on the n-th button or grid cell named so, for the next frame.
        public static void Click(string name, int n)
        {
            clicks.Add(new KeyValuePair<string, int>(name, n));
        }

        // Host: runs one frame of 0.02 s.
        public static void Frame()
        {
            FrameCount++;
            Time.deltaTime = FrameTime;
            // Each frame advances the clock by exactly 0.02 s, whereas Unity advances it by the
            // real time that passed.
            Time.time += FrameTime;
            Time.timeSinceLevelLoad += FrameTime;
            Input.mouseDelta = (MousePosition - lastMousePosition) * 0.1f;
            foreach (AsyncOperation op in asyncLoads) op.progress = 0.9f;
            lastMousePosition = MousePosition;

            bool any;
            do
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours().Where(b => b.enabled && !b.started))
                {
                    if (mb.destroyed || !mb.enabled) continue;
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            } while (any);
            // Here FixedUpdate runs once per frame; Unity runs it as many times as its fixed step
            // fits into the elapsed time, which can be zero.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            RunCoroutines();
            Each("LateUpdate");

            Drawn.Clear();
            drawnCount.Clear();
            DrawnLevel = Application.loadedLevelName;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!Runs(mb)) continue;
                GUI.BeginCall();
                Call(mb, "OnGUI");
            }
            clicks.Clear();

            foreach (GameObject go in objects.Where(o => o.destroyed).ToList())
                if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent = null;
            objects.RemoveAll(o => o.destroyed);

            // An async load finishes at the end of the frame after the one that asked for it, with
            // progress held at 0.9 in between, whatever the scene. In Unity the time taken depends
            // on the load itself.
            foreach (AsyncOperation op in asyncLoads.Where(op => op.frame < FrameCount).ToList())
            {
                asyncLoads.Remove(op);
                LoadNow(op.level, true);
                op.progress = 1f;
                op.isDone = true;
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level, true);
            }
        }

        internal static void LoadLevel(string name)
        {
            if (SceneIndex(name) < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            pendingLevel = name;
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { level = name, frame = FrameCount };
            if (SceneIndex(name) < 0) { LoadLevel(name); op.isDone = true; return op; }
            asyncLoads.Add(op);
            return op;
        }

        static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        static void LoadNow(string name, bool notify)
        {
            foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.keep)) MarkDestroyed(go);
            objects.RemoveAll(o => o.destroyed);
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            building++;
            try { scenes[SceneIndex(name)].Value(); }
            finally { building--; }
            List<Component> awake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Component c in awake) Awake(c);
            if (!notify) return;
            foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnLevelWasLoaded", SceneIndex(name), true);
        }

        internal static void Register(GameObject go)
        {
            go.prefab = buildingPrefab;
            if (!buildingPrefab) objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.started && !mb.destroyed && !mb.gameObject.destroyed; }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (Runs(mb)) Call(mb, method);
        }

        internal static void Awake(Component c)
        {
            if (c.gameObject.prefab) return;
            if (building > 0) { pendingAwake.Add(c); return; }
            if (!c.destroyed && !c.gameObject.destroyed) Call(c, "Awake");
        }

        static void Call(Component c, string method) { Invoke(c, method, null, false); }

        static MethodInfo[] Methods(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(d => d.GetBaseDefinition() == m.GetBaseDefinition())));
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        // Calls the named method on one component; an exception is logged and the loop goes on.
        static bool Invoke(Component c, string method, object value, bool hasValue)
        {
            MethodInfo[] found = Methods(c.GetType(), method);
            if (found.Length == 0) return false;
            MethodInfo m = found[0];
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasValue ? Convert(value, ps[0].ParameterType) : null };
            try
            {
                object result = m.Invoke(c, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        internal static void LogException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(text);
            Console.WriteLine("log: " + text);
        }

        // SendMessage: every method of that name on the object's behaviours, enabled or not.
        internal static void Send(GameObject go, string method, object value, bool hasValue, bool requireReceiver)
        {
            if (go.destroyed) return;
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) received |= Invoke(mb, method, value, hasValue);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(co => co.owner == owner); }

        static void Step(Coroutine co)
        {
            co.frame = FrameCount;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.stack.Clear(); break; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                WaitForSeconds wait = y as WaitForSeconds;
                // Any yield other than a nested routine or a WaitForSeconds waits one frame here.
                // So WaitForEndOfFrame resumes in the next frame, not at the end of the current
                // one as in Unity.
                co.waiting = wait != null ? (object)(Time.time + wait.seconds) : y;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(object waiting)
        {
            if (waiting is float) return Time.time >= (float)waiting - 1e-4f;
            if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
            if (waiting is Coroutine) return ((Coroutine)waiting).done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
                if (co.frame < FrameCount && Ready(co.waiting)) Step(co);
            }
        }

        internal static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // The object is marked destroyed at once, so later calls in this same frame already
            // skip it. A destroyed component also leaves its object's list at once. Unity instead
            // destroys objects only after the current Update loop.
            if (go != null) { MarkDestroyed(go); return; }
            Component c = obj as Component;
            if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform t in go.transform.Hierarchy())
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
        }

        // Instantiate: copies the hierarchy, its components and their serialized fields, points
        // links inside the hierarchy at the copies, then wakes the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            Component asComponent = original as Component;
            GameObject source = original as GameObject ?? asComponent?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyObject(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
                MonoBehaviour mb = pair.Value as MonoBehaviour;
                if (mb != null) mb.started = false;
            }
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in pairs) Awake(pair.Value);
            return asComponent != null ? map[asComponent] : root;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) dst.transform.parent = parent;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children.ToList())
                CopyObject(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity's Instantiate copies only serialized fields. Here every field declared
                    // in this program's assembly is copied, private ones too, and reference values
                    // are shared rather than copied, except arrays of Objects, which are cloned.
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Engine).Assembly)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object copy;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out copy)) return copy;
            Array array = value as Array;
            if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
            Array result = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
            return result;
        }

        // GUI: records a control; true when a click queued for this frame names it.
        internal static bool Control(string kind, string text, GUIStyle style, Rect? rect, bool selected = false)
        {
            Drawn.Add(new DrawnControl { Kind = kind, Text = text, Style = style?.name, Rect = rect, Rotation = GUI.rotation, Selected = selected });
            if (kind != "Button" && kind != "Cell") return false;
            string key = string.IsNullOrEmpty(text) ? style?.name : text;
            if (key == null) return false;
            int n;
            drawnCount.TryGetValue(key, out n);
            drawnCount[key] = ++n;
            int hit = clicks.FindIndex(c => c.Key == key && c.Value == n);
            if (hit < 0) return false;
            clicks.RemoveAt(hit);
            return true;
        }
    }
}
