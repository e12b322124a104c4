// Stand-in for UnityEngine.Resources: reads src/Resources/<path> from the build output. A ScriptableObject is a JSON
// file of its serialized fields (optional "$type": class name when it differs from the asked type); a prefab is
// {"components": ["type", ...]} with optional per-script field values and "children" (see Prefab); a Sprite/Material/AudioClip/Texture/Font/Mesh with no file is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        internal static void ClearCache() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (cache.TryGetValue(path, out var o) && Fit(o, type) is Object f) return f;
            if (cache.TryGetValue(path + "|" + type.Name, out o)) return o;
            o = Create(path, type);
            if (o is null) return null;
            if (!cache.ContainsKey(path)) cache[path] = o; else if (cache[path] != o) cache[path + "|" + type.Name] = o;
            return Fit(o, type);
        }

        static Object Fit(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return null;
        }

        static Object Create(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1), dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").Where(x => !x.EndsWith(".meta")).OrderBy(x => x.EndsWith(".json") ? 0 : 1).FirstOrDefault() : null;
            bool isAsset = type.Assembly == typeof(Object).Assembly && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)
                && type != typeof(Object) && type != typeof(ScriptableObject) && !type.IsAbstract;
            if (file == null)
            {
                // Unity's Resources.Load gives null when there is no asset at the path. Here a
                // missing GameObject path is handed to EngineLoop.Prefab instead. Any missing
                // engine asset type other than TextAsset is handed to EngineLoop.Placeholder.
                if (type == typeof(GameObject)) return EngineLoop.Prefab(name);
                return isAsset && type != typeof(TextAsset) ? EngineLoop.Placeholder(type, name) : null;
            }
            var text = File.ReadAllText(file);
            if (typeof(TextAsset).IsAssignableFrom(type) || !file.EndsWith(".json")) return Asset(new TextAsset { text = text }, name);
            using var doc = JsonDocument.Parse(text);
            var root = doc.RootElement;
            if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("components", out var comps))
                return Prefab(EngineLoop.Prefab(name, comps.EnumerateArray().Select(c => FindType(c.GetString())).Where(t => t != null).ToArray()), root);
            var t = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out var tn) ? FindType(tn.GetString()) : type;
            if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract) return isAsset ? Asset(new TextAsset { text = text }, name) : null;
            var so = (Object)Activator.CreateInstance(t, true);
            so.name = name;
            if (!cache.ContainsKey(path)) cache[path] = so;
            Populate(so, root);
            EngineLoop.assets.Add(so);
            return so;
        }
        // A prefab's root scripts as the prefab would have them wired: values from "<TypeName>": {field: value} (a number
        // for an array of objects = that many children; "." this object, "/" the prefab's top), null fields
        // of the game's script types = a child carrying one.
        static GameObject Prefab(GameObject g, JsonElement root, GameObject top = null)
        {
            top = top ?? g;
            if (root.TryGetProperty("tag", out var tag)) g.tag = tag.GetString();
            if (root.TryGetProperty("position", out var pos)) g.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3));
            foreach (var c in g.comps.ToList())
            {
                var has = root.TryGetProperty(c.GetType().Name, out var cfg) && cfg.ValueKind == JsonValueKind.Object;
                foreach (var f in Cloner.Fields(c.GetType()).Where(f => Cloner.Serialized(f) && (f.DeclaringType.Assembly != typeof(Object).Assembly || has && cfg.TryGetProperty(f.Name, out _))))
                {
                    var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                    if (has && cfg.TryGetProperty(f.Name, out var v))
                    {
                        if (v.ValueKind == JsonValueKind.Number && et != f.FieldType && (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)))
                        {
                            var a = Array.CreateInstance(et, v.GetInt32());
                            for (int i = 0; i < a.Length; i++) a.SetValue(Child(c, f.Name + "_" + i, et), i);
                            f.SetValue(c, f.FieldType.IsArray ? a : Activator.CreateInstance(f.FieldType, a));
                        }
                        else if (v.ValueKind == JsonValueKind.String && (v.GetString() == "." || v.GetString() == "/"))
                        {
                            if (f.GetValue(c) is Object made && made) Object.DestroyImmediate(made is Component mc ? mc.gameObject : made); // the child made for it
                            var o = v.GetString() == "." ? g : top;
                            f.SetValue(c, et == typeof(GameObject) ? o : (object)o.GetComponent(et));
                        }
                        else f.SetValue(c, Convert(v, f.FieldType));
                    }
                    else if (f.GetValue(c) == null && typeof(MonoBehaviour).IsAssignableFrom(et) && et == f.FieldType && !et.IsAbstract && et.Assembly != typeof(Object).Assembly)
                        f.SetValue(c, Child(c, f.Name, et));
                }
            }
            // "children": [names] = plain child objects (e.g. the pages of a tutorial prefab), or objects in this prefab form
            // {"name", "components", "<TypeName>", "children", "tag", "position", "active"}, built alike; one named as a child made
            // for a field fills it.
            if (root.TryGetProperty("children", out var kids))
                foreach (var k in kids.EnumerateArray())
                {
                    var n = k.ValueKind == JsonValueKind.String ? k.GetString() : k.GetProperty("name").GetString();
                    var kid = k.ValueKind == JsonValueKind.Object ? g.transform.Find(n)?.gameObject : null;
                    if (kid == null) { kid = new GameObject(n) { asset = true }; kid.transform.SetParent(g.transform, false); }
                    if (k.ValueKind != JsonValueKind.Object) continue;
                    if (k.TryGetProperty("components", out var kc))
                        foreach (var t in kc.EnumerateArray().Select(c => FindType(c.GetString())).Where(t => t != null)) kid.AddComponent(t);
                    Prefab(kid, k, top);
                    if (k.TryGetProperty("active", out var on)) kid.activeSelf_ = on.GetBoolean();
                }
            return g;
        }
        internal static object Child(Component c, string name, Type t)
        {
            var g = new GameObject(name);
            g.transform.SetParent(c.transform, false);
            return t == typeof(GameObject) ? g : typeof(Transform).IsAssignableFrom(t) ? g.transform : (object)g.AddComponent(t);
        }

        static Object Asset(Object o, string name) { o.name = name; EngineLoop.assets.Add(o); return o; }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string n)
        {
            if (types.TryGetValue(n, out var t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try { t = a.GetTypes().FirstOrDefault(x => x.FullName == n || x.Name == n); } catch (ReflectionTypeLoadException) { }
                if (t != null) break;
            }
            if (t == null) Debug.LogError("Resources: no type " + n);
            return types[n] = t;
        }

        static void Populate(object target, JsonElement e)
        {
            foreach (var f in Cloner.Fields(target.GetType()))
                if (Cloner.Serialized(f) && e.TryGetProperty(f.Name, out var v)) f.SetValue(target, Convert(v, f.FieldType));
        }

        static readonly Type[] numeric = { typeof(double), typeof(float), typeof(long), typeof(int), typeof(short), typeof(byte), typeof(decimal) };
        static object Convert(JsonElement e, Type t)
        {
            var inv = CultureInfo.InvariantCulture;
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), inv) : e.GetDouble(), t, inv);
            if (typeof(Object).IsAssignableFrom(t) && e.ValueKind == JsonValueKind.Object) // an asset kept inside this one (a controller, its behaviours)
            {
                var so = (Object)New(e.TryGetProperty("$type", out var tn) ? FindType(tn.GetString()) : t);
                Populate(so, e);
                return so;
            }
            if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String && e.GetString() != "" ? Load(e.GetString(), t) : null;
            if (t.IsArray)
            {
                var l = e.EnumerateArray().Select(x => Convert(x, t.GetElementType())).ToList();
                var a = Array.CreateInstance(t.GetElementType(), l.Count);
                for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) l.Add(Convert(x, t.GetGenericArguments()[0]));
                return l;
            }
            if (e.ValueKind == JsonValueKind.Object && Cloner.Fields(t).Any(f => Cloner.Serialized(f) && e.TryGetProperty(f.Name, out _)))
            {
                var s = New(t); Populate(s, e); return s;
            }
            var ops = t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name == "op_Implicit" && m.ReturnType == t).Select(m => m.GetParameters()[0].ParameterType).ToList();
            var p = e.ValueKind == JsonValueKind.String ? ops.FirstOrDefault(x => x == typeof(string))
                : e.ValueKind == JsonValueKind.Number ? numeric.FirstOrDefault(ops.Contains)
                : e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False ? ops.FirstOrDefault(x => x == typeof(bool))
                : ops.FirstOrDefault(x => x.IsValueType && !x.IsPrimitive);
            if (p != null) return t.GetMethod("op_Implicit", new[] { p }).Invoke(null, new[] { Convert(e, p) });
            var o = New(t);
            if (e.ValueKind == JsonValueKind.Object) Populate(o, e);
            else if (e.ValueKind == JsonValueKind.Array)
            {
                var fs = Cloner.Fields(t).Where(Cloner.Serialized).ToList();
                int i = 0;
                foreach (var x in e.EnumerateArray()) if (i < fs.Count) { fs[i].SetValue(o, Convert(x, fs[i].FieldType)); i++; }
            }
            return o;
        }

        // As Unity's serializer: the parameterless constructor if there is one, else a bare object.
        internal static object New(Type t)
        {
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) { var one = Load(path, type); return one ? new[] { one } : new Object[0]; }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(x => !x.EndsWith(".meta"))
                .Select(x => Path.GetRelativePath(Root, x).Replace('\\', '/')).Select(x => x.Substring(0, x.Length - Path.GetExtension(x).Length))
                .Distinct().OrderBy(x => x, StringComparer.Ordinal).Select(x => Load(x, type)).Where(o => o && type.IsInstanceOfType(o)).ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return EngineLoop.All().Where(type.IsInstanceOfType).Distinct().ToArray(); }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }
        /// <summary>
        /// Nothing is freed: the cache and EngineLoop.assets keep every loaded asset, and only a
        /// new AsyncOperation is returned. Unity unloads assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
