// Stand-in for Unity's engine (UnityEngine.dll): Object, the base of engine objects, and Instantiate's copy of serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Host;

namespace UnityEngine
{
    public class Object
    {
        static int s_lastId;
        internal readonly int m_id = ++s_lastId;
        internal bool m_destroyed, m_dying, m_queued;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public int GetInstanceID() { return m_id; }

        // A destroyed object compares equal to null, as in Unity.
        internal static bool Alive(Object o) { return (object)o != null && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !Alive(this); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).m_go : null);
            if (go != null && go.m_template && !allowDestroyingAssets) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            Engine.DestroyNow(obj);
        }

        // Keeps the object across Application.LoadLevel while it is a root (a child goes with its root).
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).m_go : null);
            if (Alive(go)) go.m_kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.s_objects)
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_comps)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    // Instantiate: new components (their constructors run), then the serialized fields copied as Unity
    // does; references into the copied tree point at the copies. Classes of this assembly copy every field
    // except those marked [NonSerialized] and the bookkeeping of Object/Component/MonoBehaviour.
    internal static class Cloner
    {
        internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_go : null);
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Engine.s_defer++;
            try
            {
                GameObject root = Tree(src, null, map);
                foreach (KeyValuePair<object, object> p in map)
                    if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, 0);
                root.name = src.name + "(Clone)";
                root.m_trs.m_lp = place ? pos : src.m_trs.position;
                root.m_trs.m_lr = place ? rot : src.m_trs.rotation;
                return original is Component ? (Object)map[original] : root;
            }
            finally { Engine.EndDefer(); }
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_active = src.m_active;
            go.layer = src.layer;
            go.tag = src.tag;
            Transform s = src.m_trs, t = go.m_trs;
            map[src] = go;
            map[s] = t;
            t.m_lp = s.m_lp;
            t.m_lr = s.m_lr;
            t.m_ls = s.m_ls;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (Component c in src.m_comps)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in s.m_children.ToArray()) Tree(child.m_go, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    object v;
                    if (Copy(f.GetValue(src), engine, map, depth, out v)) f.SetValue(dst, v);
                }
            }
        }

        // false: Unity would not serialize this value, so the copy keeps what its constructor set
        static bool Copy(object v, bool engine, Dictionary<object, object> map, int depth, out object r)
        {
            r = v;
            // A null field stays null in the copy, while Unity's serializer has no null for
            // serializable classes, arrays or Lists and gives its copy an empty instance there.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object)
            {
                object m;
                if (map.TryGetValue(v, out m)) r = m;
                return true;
            }
            Type vt = v.GetType();
            if (vt.IsArray && vt.GetArrayRank() == 1)
            {
                Array a = (Array)v, n = Array.CreateInstance(vt.GetElementType(), a.Length);
                // Each element goes through Copy again, so nested arrays and Lists are copied
                // here, and an element type Copy refuses is left null; Unity serializes no nested
                // containers and skips such a field, so its copy keeps the constructor's value.
                for (int i = 0; i < a.Length; i++) { object e; if (Copy(a.GetValue(i), engine, map, depth, out e)) n.SetValue(e, i); }
                r = n;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(vt);
                // An element Copy refuses is added as the same reference, while Unity does not
                // serialize a List of such a type at all.
                foreach (object e in (IList)v) { object c; n.Add(Copy(e, engine, map, depth, out c) ? c : e); }
                r = n;
                return true;
            }
            if (engine && v is IDictionary)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in (IDictionary)v) { object k, c; Copy(e.Key, true, map, depth, out k); Copy(e.Value, true, map, depth, out c); n[k] = c; }
                r = n;
                return true;
            }
            bool system = vt.Namespace != null && vt.Namespace.StartsWith("System");
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !system && depth < 10)
            {
                // The copy takes the value's runtime type, while Unity serializes by the field's
                // declared type, so a subclass instance there comes back as the declared class.
                r = Activator.CreateInstance(vt, true);
                CopyFields(v, r, map, depth + 1);
                return true;
            }
            return engine;
        }
    }
}
