// Stand-in for the Unity 4 engine's player loop: Awake, OnEnable, Start (an IEnumerator Start runs as a
// coroutine resumed at each frame's end), Update, LateUpdate, then the frame's Destroys and a pending
// Application.LoadLevel. The host program drives it; this is not the engine, only what the scripts need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static bool loading;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Builds the named scene (the host sets it); Application.LoadLevel calls it at the frame's end.</summary>
        public static Action<string> SceneBuilder;
        public static string PendingLevel;
        public static bool QuitRequested;
        public static System.Random Rng = new System.Random();
        /// <summary>Where the stand-ins print what they are asked.</summary>
        public static Action<string> Out = Console.WriteLine;

        public static IEnumerable<GameObject> SceneObjects { get { return all.Where(g => g.inScene && !g.destroyed); } }

        /// <summary>Builds objects the way a loaded scene holds them: no Awake until the build ends.</summary>
        public static void Load(Action build)
        {
            foreach (GameObject g in all.ToArray()) Kill(g);
            all.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject g in all.ToArray()) if (g.transform.parent == null) WakeTree(g);
        }

        /// <summary>Takes an object (and its children) out of the scene: a template held in fields.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.inScene = false;
            all.Remove(g);
            foreach (Transform c in g.transform.children) Prefab(c.gameObject);
            return g;
        }

        internal static void WakeTree(GameObject g)
        {
            if (loading || !g.inScene || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.isEnabled) Call(mb, "OnEnable");
                }
            }
            foreach (Transform t in g.transform.children.ToArray()) WakeTree(t.gameObject);
        }

        static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator co && Step(co)) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(mb, co));
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static bool Step(IEnumerator co) { return co.MoveNext(); }

        internal static MethodInfo FindMethod(Type t, string name, object value)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            }
            return null;
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Destroys asked between frames (by a host command, as at the end of the frame before) are done first.
            DoDestroys();
            foreach (GameObject g in all.ToArray()) if (g.transform.parent == null) WakeTree(g);
            List<MonoBehaviour> live = Live();
            StartPending(live);
            foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "LateUpdate");
            // Each coroutine is resumed once per frame, after LateUpdate, whatever it yielded. A
            // WaitForSeconds here waits one frame, unlike Unity, which waits the given time and
            // resumes a yield null before LateUpdate.
            foreach (var co in coroutines.ToArray())
            {
                if (co.Key.destroyed) { coroutines.Remove(co); continue; }
                if (!Runs(co.Key)) continue;
                if (!Step(co.Value)) coroutines.Remove(co);
            }
            EndOfFrame();
            Input.NextFrame();
        }

        /// <summary>Starts the live behaviours not yet started, as a frame does before its updates (and so
        /// before the input it hands on).</summary>
        public static bool StartPending(List<MonoBehaviour> live = null)
        {
            bool any = false;
            foreach (MonoBehaviour mb in live ?? Live())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = any = true;
                Call(mb, "Start");
            }
            return any;
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in all.ToArray())
                if (g.inScene && g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.isEnabled && mb.gameObject.activeInHierarchy; }

        static void EndOfFrame()
        {
            DoDestroys();
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                Out("scene loaded: " + level);
                Load(() => SceneBuilder(level));
            }
        }

        static void DoDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o is GameObject g) Kill(g);
                    else if (o is Component c && !(c is Transform)) { c.destroyed = true; c.owner.components.Remove(c); }
                    else o.destroyed = true;
                }
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
            g.destroyed = true;
            // Components are only marked destroyed here; no OnDisable or OnDestroy is called,
            // unlike Unity, which calls OnDestroy on behaviours of objects that were active.
            foreach (Component c in g.components) c.destroyed = true;
            if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
            all.Remove(g);
        }

        /// <summary>Object.Instantiate: clones the whole hierarchy with its components; references inside
        /// the original point into the copy. Arrays are copied, as Unity copies serialized fields.</summary>
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            copy.transform.localPosition = position ?? src.transform.position;
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) Remap((Component)pair.Key, c, map);
            WakeTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            g.transform.rotation = src.transform.rotation;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = g;
                nc.name = src.name;
                if (c is Behaviour b) ((Behaviour)nc).isEnabled = b.isEnabled;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        static void Remap(Component from, Component to, Dictionary<object, object> map)
        {
            Assembly engine = typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField));
#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity's serializer honours
                    if (!serialized || f.IsNotSerialized || f.IsInitOnly) continue;
#pragma warning restore SYSLIB0050
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(Copy(e, map));
                return nl;
            }
            return v;
        }
    }
}
