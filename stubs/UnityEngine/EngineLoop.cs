// The engine's frame loop (the one part beyond Unity's API): Unity's message order by reflection, coroutines, Invoke, Animators,
// the Destroy queue, the scene's object registry, serialized-reference filling, and Reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly List<Tuple<Object, float>> destroyQueue = new List<Tuple<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool quitRequested;
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        internal static MethodInfo Method(Type t, string name, int argc)
        {
            var key = Tuple.Create(t, name, argc);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argc);
            return methods[key] = m;
        }

        // Calls a message on a script if it has one; an exception is logged as Unity does.
        internal static void Message(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed) return;
            var m = Method(c.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // including Update and LateUpdate, which Unity refuses to run as coroutines and
                // reports as a script error.
                if (m.Invoke(c, args) is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static void Refresh(GameObject g, bool tree = true)
        {
            foreach (var x in tree ? g.Tree(true).ToList() : new List<GameObject> { g })
                foreach (var c in x.comps.ToList()) Activate(c);
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object's active state.
        internal static void Activate(Component c)
        {
            if (c.destroyed || !(c is MonoBehaviour mb)) return;
            if (c.go.activeInHierarchy && !c.awoken) { c.awoken = true; Message(c, "Awake"); }
            if (c.destroyed) return;
            bool want = c.go.activeInHierarchy && mb.enabled_ && c.awoken;
            if (want && !c.onEnabled) { c.onEnabled = true; Message(c, "OnEnable"); }
            else if (!want && c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
            if (!c.go.activeInHierarchy) StopCoroutines(k => k.owner == mb);
        }

        internal static void StopCoroutines(Predicate<Coroutine> p)
        {
            foreach (var k in coroutines.Where(k => p(k)).ToList()) k.Stop();
            coroutines.RemoveAll(k => k.done);
        }

        internal static void DoDestroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                var tree = g.Tree(true).ToList();
                foreach (var c in tree.SelectMany(x => x.comps).ToList())
                    if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
                foreach (var c in tree.SelectMany(x => x.comps).ToList()) Kill(c);
                foreach (var x in tree) { x.destroyed = true; objects.Remove(x); }
                g.transform.SetParentSilently(null);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
                Kill(c);
                c.go.comps.Remove(c);
            }
            else { o.destroyed = true; assets.Remove(o); }
        }
        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb) { StopCoroutines(k => k.owner == mb); invokes.RemoveAll(i => i.owner == mb); }
            if (c.awoken) Message(c, "OnDestroy");
            c.destroyed = true;
        }

        // Serialized fields of the game's scripts, as a scene would have them: Unity objects wired to new children or
        // blank placeholder assets, lists/arrays/strings/serializable classes never null.
        static readonly HashSet<Type> bases = new HashSet<Type> { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Object), typeof(ScriptableObject) };
        /// <summary>
        /// Unity leaves an unassigned object reference null. Here only fields typed as the game's
        /// own scripts or assets, abstract engine types and the base classes listed in bases stay
        /// null.
        /// </summary>
        internal static void Fill(Component c)
        {
            foreach (var f in Cloner.Fields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || !Cloner.Serialized(f) || f.GetValue(c) != null) continue;
                var t = f.FieldType;
                object v = null;
                if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && IsStub(t))) v = Resources.Child(c, f.Name, t);
                else if (typeof(Object).IsAssignableFrom(t)) { if (IsStub(t) && !typeof(Component).IsAssignableFrom(t)) v = Placeholder(t, f.Name); }
                else v = Blank(t, 0);
                if (v != null) f.SetValue(c, v);
            }
        }
        static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly && !t.IsAbstract && !bases.Contains(t) && t != typeof(GameObject); }
        internal static Object Placeholder(Type t, string name)
        {
            var o = (Object)Resources.New(t);
            o.name = name;
            assets.Add(o);
            return o;
        }
        internal static object Blank(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            // Nested serializable classes are built only down to depth 6, so seven levels in all,
            // and deeper fields stay null. Unity's serializer goes down to ten levels.
            if (depth > 6 || !t.IsClass || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)
                || !(t.IsSerializable || t.Namespace == "UnityEngine.Events")) return null;
            var o = Resources.New(t);
            if (t.Assembly != typeof(Object).Assembly)
                foreach (var f in Cloner.Fields(t))
                    if (Cloner.Serialized(f) && f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, Blank(f.FieldType, depth + 1));
            return o;
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
        }

        // A template object outside the scene (like a prefab asset): its scripts get their fields but don't run;
        // Instantiate gives active copies.
        public static GameObject Prefab(string name, params Type[] components)
        {
            var g = new GameObject(name) { asset = true };
            foreach (var t in components) g.AddComponent(t);
            assets.Add(g);
            return g;
        }

        public static void Frame(float dt)
        {
            Time.frameCount++;
            // Unlike Unity, deltaTime is not capped at a maximum delta time, so a large dt passes
            // whole into Time.time, WaitForSeconds and Invoke timing.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            foreach (var m in Scripts())
                if (!m.started && m.awoken && m.isActiveAndEnabled && !m.destroyed) { m.started = true; Message(m, "Start"); }
            foreach (var m in Scripts())
                if (m.started && m.isActiveAndEnabled && !m.destroyed) Message(m, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Message(i.owner, i.method);
            }
            StepCoroutines();
            foreach (var a in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Animator>().ToList())
                if (a.isActiveAndEnabled && !a.destroyed) a.Step(Time.deltaTime);
            foreach (var m in Scripts())
                if (m.started && m.isActiveAndEnabled && !m.destroyed) Message(m, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.Item2 <= Time.time).ToList()) { destroyQueue.Remove(d); DoDestroy(d.Item1); }
            Input.ClearFrame();
            if (quitRequested && !Application.isQuitting) { Application.isQuitting = true; foreach (var m in Scripts()) Message(m, "OnApplicationQuit"); }
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.Stop();
                else if (c.stepped < Time.frameCount && c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4)); i < n; i++) Frame(dt);
        }

        public static void Pause(bool paused) { foreach (var m in Scripts()) Message(m, "OnApplicationPause", paused); }

        // Destroys every object and clears the stand-in's state so that a test can start again in this process.
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DoDestroy(g);
            objects.Clear(); assets.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            quitRequested = false; Application.isQuitting = false;
            Time.Reset(); PlayerPrefs.ClearCache(); Resources.ClearCache(); Debug.TakeLog(); SendBird.SendBirdServer.Reset();
        }

        // Everything alive: scene objects and their components (inactive too) and loaded/created assets.
        internal static IEnumerable<Object> All()
        {
            return objects.ToList().SelectMany(g => new Object[] { g }.Concat(g.comps)).Concat(assets.ToList()).Where(o => o);
        }
    }
}
