// Stand-in for Unity's engine (UnityEngine.dll): GameObject, its components, activation and Find.
using System;
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_comps = new List<Component>();
        internal readonly Transform m_trs;
        internal bool m_active = true, m_template, m_pending, m_kept;
        /// <summary>
        /// Any int is stored here, while Unity's layer setter accepts only 0 to 31 and logs an
        /// error for anything else.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag not defined in the project is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_trs = (Transform)Attach(new Transform());
            Engine.Register(this);
        }

        internal Component Attach(Component c)
        {
            c.m_go = this;
            m_comps.Add(c);
            return c;
        }

        public Transform transform { get { return m_trs; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (m_trs.m_parent == null || m_trs.m_parent.m_go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_type) == null) AddComponent(r.m_type);
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Refresh(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_comps) if (c is T && !c.m_destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_comps) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        // Depth first from this object, active objects only, as Unity does.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform c in m_trs.m_children)
            {
                t = c.m_go.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_comps) if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            foreach (Transform c in m_trs.m_children) c.m_go.Collect(list, includeInactive);
        }

        // Every script on the object whose method has that name, with or without the argument.
        public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }

        internal void Send(string methodName, bool hasArg, object value, SendMessageOptions options)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (Component c in m_comps.ToArray())
                    if (!c.m_destroyed && Engine.Call(c, methodName, hasArg, value)) found = true;
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // By name, or by path ("a/b"; "/a/b" starts at a root), among active objects.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.m_trs.m_parent != null) continue;
                GameObject at = go;
                for (int i = 1; at != null && i < parts.Length; i++)
                {
                    GameObject next = null;
                    foreach (Transform c in at.m_trs.m_children)
                        if (c.m_go.name == parts[i] && c.m_go.m_active) { next = c.m_go; break; }
                    at = next;
                }
                if (at != null) return at;
            }
            return null;
        }
    }
}
