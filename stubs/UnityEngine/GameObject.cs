// Stand-in for UnityEngine.GameObject: active state, components, tag/layer, FindGameObjectWithTag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelf_ = true, asset;
        Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform unless
            // the object is UI, so GetComponent<RectTransform>() always finds one.
            tr = new RectTransform { go = this };
            comps.Add(tr);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf_ && !asset && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            EngineLoop.Fill(c);
            EngineLoop.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        // As Unity: the object itself is searched even when inactive; inactive children only if asked.
        internal IEnumerable<GameObject> Tree(bool includeInactive, bool self = true)
        {
            if (!self && !includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in tr.children.ToList())
                foreach (var g in ch.gameObject.Tree(includeInactive, false)) yield return g;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray(); }
        public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var t = tr; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents<T>());
            return l.ToArray();
        }

        public void SendMessage(string methodName) { foreach (var c in comps.ToList()) EngineLoop.Message(c, methodName); }
        public void BroadcastMessage(string methodName) { foreach (var g in Tree(false).ToList()) g.SendMessage(methodName); }

        static IEnumerable<GameObject> Live { get { return EngineLoop.objects.Where(g => g.activeInHierarchy).ToList(); } }
        public static GameObject FindGameObjectWithTag(string tag) { return Live.FirstOrDefault(g => g.tag == tag); }
    }
}
