// Stand-in for the Unity engine: the player loop the host drives (scenes, frames, messages,
// Invoke, coroutines, Destroy and Instantiate). Not part of Unity's API; the host calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Pending { public MonoBehaviour target; public string method; public double due; public float rate; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static List<Pending> invokes = new List<Pending>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        internal static bool building, prefabMode;

        public static string Scene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static Action<string> Output = Console.WriteLine;
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed && o.activeInHierarchy);

        /// <summary>Forgets every object, timer and setting, as a new start of the program.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            invokes = new List<Pending>();
            coroutines = new List<Coroutine>();
            destroys = new List<(Object, double)>();
            pendingScene = null;
            Scene = "";
            QuitRequested = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.Reload();
            PhysicsWorld.Reset();
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Objects made inside <paramref name="make"/> are prefabs: outside every scene.</summary>
        public static T Prefab<T>(Func<T> make)
        {
            prefabMode = true;
            try { return make(); } finally { prefabMode = false; }
        }

        internal static void Register(GameObject go)
        {
            if (prefabMode) go.isPrefab = true;
            else objects.Add(go);
        }

        static bool Known(string name)
        {
            if (!scenes.ContainsKey(name)) Output("Scene '" + name + "' couldn't be loaded: it is not registered.");
            return scenes.ContainsKey(name);
        }

        public static void LoadScene(string name)
        {
            if (!Known(name)) return;
            foreach (GameObject go in objects.ToList())
                if (!go.keep && go.transform.parent == null && !go.destroyed) DestroyNow(go);
            Scene = name;
            Output("[scene] " + name);
            building = true;
            int first = objects.Count;
            try { scenes[name](); } finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeInHierarchy) AwakeObject(go);
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (!Known(name)) return;
            pendingScene = name;
            pendingOperation = op;
        }

        /// <summary>Runs one frame of 0.02 s game time, in the engine's order.</summary>
        public static void Frame()
        {
            // Every frame is a fixed 0.02 s scaled by timeScale, and FixedUpdate runs exactly once
            // per frame, or not at all at timeScale 0. In Unity, deltaTime is the measured frame
            // time and FixedUpdate runs zero or more times per frame on its own step.
            Time.deltaTime = 0.02f * Time.timeScale;
            RunStarts();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                PhysicsWorld.Step(Time.deltaTime);
            }
            Input.SendPointerMessages();
            RunStarts();
            // Frame itself sends no LateUpdate, unlike Unity, which calls LateUpdate after every
            // Update.
            Broadcast("Update");
            Time.time += Time.deltaTime;
            RunInvokes();
            RunCoroutines();
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(name);
                if (op != null) op.isDone = true;
            }
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
                .Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy);

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Live().Where(m => m.awoken && !m.started).ToList())
            {
                mb.started = true;
                Call(mb, "Start");
            }
        }

        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started) Call(mb, message, args);
        }

        /// <summary>Sends a message to every live behaviour of one object, as the engine does.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.enabled && go.activeInHierarchy) Call(mb, message, args);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a method by name; an exception inside it is printed and the frame goes on.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            try { return m.Invoke(target, n == 0 ? null : args.Take(n).ToArray()); }
            catch (TargetInvocationException e) { Output("Exception: " + e.InnerException); }
            return null;
        }

        internal static void AwakeComponent(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (c is ParticleSystem ps) ps.Play();
        }

        static void AwakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (!c.destroyed && go.activeInHierarchy) AwakeComponent(c);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || go.isPrefab || go.destroyed || !go.activeInHierarchy) return;
            AwakeObject(go);
            foreach (Transform child in go.transform) AwakeTree(child.gameObject);
        }

        internal static GameObject Find(string name) =>
            objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
            invokes.Add(new Pending { target = mb, method = method, due = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(p => p.target == (object)mb && (method == null || p.method == method));

        static void RunInvokes()
        {
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
            {
                if (!invokes.Contains(p)) continue;
                if (p.target.destroyed) { invokes.Remove(p); continue; }
                if (p.rate > 0) p.due += p.rate;
                else invokes.Remove(p);
                Call(p.target, p.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string name, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb, name = name, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour mb, string name) =>
            coroutines.RemoveAll(c => c.owner == (object)mb && c.name == name);

        static void Step(Coroutine co)
        {
            try
            {
                // Only WaitForSeconds delays a coroutine here. Any other yielded value, including
                // a started Coroutine, resumes on the next frame, unlike Unity, which waits for a
                // yielded coroutine to finish.
                if (!co.routine.MoveNext()) coroutines.Remove(co);
                else if (co.routine.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
            }
            catch (Exception e)
            {
                Output("Exception: " + e);
                coroutines.Remove(co);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.waitUntil <= Time.time) Step(co);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            invokes.RemoveAll(p => p.target.destroyed);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform) Collect(child.gameObject, all);
        }

        /// <summary>Copies a GameObject (or a component's GameObject) with its children and components.</summary>
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            building = wasBuilding;
            if (position.HasValue) copy.transform.position = position.Value;
            if (!building) AwakeTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""), source.transform.GetType());
            copy.tag = source.tag;
            copy.activeField = source.activeField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly HashSet<string> engineFields = new HashSet<string> { "destroyed", "awoken", "started", "<gameObject>k__BackingField", "children", "parentField", "localPosition", "localRotation", "localScale" };

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform) return;
            // Every instance field, private and non-serialized ones included, is copied, unlike
            // Unity's Instantiate, which copies only serialized fields and leaves the rest at
            // their initial values.
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!engineFields.Contains(f.Name)) f.SetValue(to, CopyValue(f.GetValue(from), map));
            to.name = from.name;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (v is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in dict) nd[e.Key] = e.Value;
                return nd;
            }
            return v;
        }
    }
}
