// Stand-in for UnityEngine.Object: name, destroyed-aware ==/bool, Instantiate (hierarchy clone with re-pointed
// references), Destroy/DestroyImmediate, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        static int nextId;
        readonly int id = ++nextId;

        public virtual string name { get { return _name; } set { _name = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
        public override int GetHashCode() { return id; }

        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, Tuple.Create(position, rotation)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.destroyQueue.Add(Tuple.Create(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DoDestroy(obj); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.comps.Where(type.IsInstanceOfType).Cast<Object>()).ToArray();
        }
    }

    // Copies a GameObject hierarchy (or a ScriptableObject) the way Unity's serializer does: serialized fields of the
    // game's classes, all state of the engine stand-ins, references into the copied hierarchy re-pointed to the copy.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Tuple<Vector3, Quaternion> pose)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var o = (Object)Activator.CreateInstance(original.GetType(), true);
                // CopyInto copies every instance field below Object, including private, readonly
                // and non-serialized ones. Unity copies only serialized fields. So a
                // ScriptableObject made by Instantiate here, and any nested serializable object in
                // a clone, also carries the original's non-serialized state.
                CopyInto(original, o, new Dictionary<object, object> { [original] = o });
                o.name = original.name + "(Clone)";
                EngineLoop.assets.Add(o);
                return o;
            }
            var srcGo = original is Component c0 ? c0.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            var root = MakeGo(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map.ToList())
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
            if (pose != null) { root.transform.position = pose.Item1; root.transform.rotation = pose.Item2; }
            if (parent != null) root.transform.SetParent(parent, false);
            EngineLoop.Refresh(root);
            return (Object)map[original];
        }

        static GameObject MakeGo(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.activeSelf_ = s.activeSelf;
            map[s] = g; map[s.transform] = g.transform;
            g.transform.CopyLocal(s.transform);
            foreach (var c in s.comps)
                if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); map[c] = n; }
            foreach (var ch in s.transform.children) MakeGo(ch.gameObject, map).transform.SetParentSilently(g.transform);
            return g;
        }

        static bool StubDeclared(FieldInfo f) { return f.DeclaringType.Assembly == typeof(Object).Assembly; }
        static readonly Type[] own = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            foreach (var f in Fields(s.GetType()))
            {
                if (own.Contains(f.DeclaringType) && f.Name != "enabled_") continue;
                if (!StubDeclared(f) && !Serialized(f)) continue;
                if (f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                var v = f.GetValue(s);
                if (Copyable(f.FieldType, v)) f.SetValue(d, Copy(v, map, f.FieldType));
                else if (f.GetValue(d) == null) f.SetValue(d, EngineLoop.Blank(f.FieldType, 0));
            }
        }

        static bool Copyable(Type t, object v)
        {
            if (v == null || t.IsValueType || v is string || v is Object) return true;
            if (v is Array || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return true;
            return v.GetType().IsSerializable && !(v is Delegate) && !(v is IDictionary);
        }

        static object Copy(object v, Dictionary<object, object> map, Type t)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, null), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Copy(e, map, null));
                return nl;
            }
            var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
            map[v] = n;
            CopyInto(v, n, map);
            return n;
        }

        static void CopyInto(object v, object n, Dictionary<object, object> map)
        {
            foreach (var f in Fields(v.GetType()))
            {
                if (f.IsStatic || f.DeclaringType == typeof(Object)) continue;
                var fv = f.GetValue(v);
                f.SetValue(n, !Copyable(f.FieldType, fv) ? fv : Copy(fv, map, f.FieldType));
            }
        }
    }
}
