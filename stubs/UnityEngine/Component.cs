// Stand-in for Unity's engine (UnityEngine.dll): Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Host;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;
        internal bool m_awake, m_on, m_started;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.m_trs; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public Camera camera { get { return m_go.GetComponent<Camera>(); } }
        public Collider collider { get { return m_go.GetComponent<Collider>(); } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }

        // enabled and active in the hierarchy
        internal virtual bool IsOn { get { return true; } }
        // hooks for the engine's own components, called where a script gets OnEnable / OnDisable
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal override bool IsOn { get { return m_enabled; } }

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

        Coroutine StartCoroutine(string methodName, object value, bool hasArg)
        {
            object[] args;
            MethodInfo m = Engine.Pick(GetType(), methodName, hasArg, value, out args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!m_go.activeInHierarchy) return Begin(null, methodName);
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, args); }
            catch (TargetInvocationException ex) { Engine.LogException(ex.InnerException); return null; }
            return Begin(e, methodName);
        }

        // Runs at once up to the first yield; coroutines stop when the object goes inactive.
        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!m_go.activeInHierarchy || m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = this;
            co.m_name = methodName;
            co.m_stack.Push(routine);
            Engine.s_routines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.s_routines)
                if (co.m_owner == (object)this && co.m_name == methodName) co.m_done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.s_routines)
                if (co.m_owner == (object)this) co.m_done = true;
        }

        // Calls the method after time seconds of game (scaled) time.
        public void Invoke(string methodName, float time)
        {
            Engine.s_invokes.Add(new Engine.Timer { m_owner = this, m_name = methodName, m_at = Time.s_time + time });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    // Resumes after LateUpdate of the frame, when the frame is drawn.
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal string m_name;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_frame;
        internal double m_until;
        internal bool m_done;

        // Moves the innermost routine on; a yielded IEnumerator runs nested at once.
        internal void Step()
        {
            while (!m_done && m_stack.Count > 0)
            {
                IEnumerator e = m_stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex); m_done = true; return; }
                if (!more) { m_stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { m_stack.Push((IEnumerator)y); continue; }
                m_wait = y;
                m_frame = Engine.FrameOfYield();
                if (y is WaitForSeconds) m_until = Time.s_time + ((WaitForSeconds)y).m_seconds;
                return;
            }
            m_done = true;
        }

        internal bool Ready()
        {
            if (Engine.s_frame <= m_frame || m_wait is WaitForEndOfFrame) return false;
            if (m_wait is WaitForSeconds) return Time.s_time >= m_until;
            if (m_wait is CustomYieldInstruction) return !((CustomYieldInstruction)m_wait).keepWaiting;
            if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
            if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
            return true;
        }
    }
}
