// Stand-in for Unity's engine (UnityEngine.dll): Transform, local and world placement kept consistent through the hierarchy.
using UnityEngine.Host;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_lp;
        internal Quaternion m_lr = Quaternion.identity;
        internal Vector3 m_ls = Vector3.one;
        internal Transform m_parent;
        internal readonly System.Collections.Generic.List<Transform> m_children = new System.Collections.Generic.List<Transform>();

        public Vector3 localPosition { get { return m_lp; } set { m_lp = value; } }
        public Quaternion localRotation { get { return m_lr; } set { m_lr = value; } }
        public Vector3 localScale { get { return m_ls; } set { m_ls = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_lp : m_parent.TransformPoint(m_lp); }
            set { m_lp = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_lr : m_parent.rotation * m_lr; }
            set { m_lr = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        internal Vector3 LossyScale { get { return m_parent == null ? m_ls : Vector3.Scale(m_parent.LossyScale, m_ls); } }

        // Setting the parent keeps the world placement, as in Unity.
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            Vector3 wp = position, ws = LossyScale;
            Quaternion wr = rotation;
            bool wasActive = m_go.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                m_ls = p == null ? ws : Div(ws, p.LossyScale);
            }
            if (wasActive != m_go.activeInHierarchy) Engine.RefreshTree(m_go);
        }

        public void Rotate(Vector3 axis, float angle) { m_lr = m_lr * Quaternion.AngleAxis(angle, axis); }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l = m_lp + m_lr * Vector3.Scale(m_ls, p);
            return m_parent == null ? l : m_parent.TransformPoint(l);
        }

        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 l = m_parent == null ? w : m_parent.InverseTransformPoint(w);
            return Div(Quaternion.Inverse(m_lr) * (l - m_lp), m_ls);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
