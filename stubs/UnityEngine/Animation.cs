// Stand-in for Unity's legacy animation (UnityEngine.dll): Animation, AnimationClip, AnimationEvent.
// Clips carry only a length and their events (no curves): playing a clip runs its time over frames
// (scaled Time.deltaTime) and sends each event to the object when the time reaches it.
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    /// <summary>
    /// This stub has only Default, Once and Loop, while Unity's WrapMode also has Clamp, PingPong
    /// and ClampForever; any mode but Loop ends the clip when it reaches its length.
    /// </summary>
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public int intParameter;
        public float floatParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal List<AnimationEvent> m_events = new List<AnimationEvent>();

        public AnimationEvent[] events { get { return m_events.ToArray(); } }

        // kept in time order (same times keep their order)
        public void AddEvent(AnimationEvent evt)
        {
            int i = m_events.Count;
            while (i > 0 && m_events[i - 1].time > evt.time) i--;
            m_events.Insert(i, evt);
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        List<string> m_names = new List<string>();
        List<AnimationClip> m_clips = new List<AnimationClip>();
        AnimationClip m_play;
        float m_time;
        int m_next, m_run;

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = m_names.IndexOf(newName);
            if (i >= 0) { m_names.RemoveAt(i); m_clips.RemoveAt(i); }
            m_names.Add(newName);
            m_clips.Add(clip);
        }

        AnimationClip Get(string name)
        {
            int i = m_names.IndexOf(name);
            if (i >= 0) return m_clips[i];
            return clip != null && clip.name == name ? clip : null;
        }

        public bool Play()
        {
            return clip != null && Run(clip);
        }

        public bool Play(string animation)
        {
            AnimationClip c = Get(animation);
            if (c == null)
            {
                // Unity reports this as a warning, while the stub logs it as a plain message.
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            return Run(c);
        }

        // as in Unity, playing the clip that is already running goes on; Stop first to rewind
        bool Run(AnimationClip c)
        {
            if (!gameObject.activeInHierarchy) return false;
            if (m_play != c)
            {
                m_play = c;
                m_time = 0f;
                m_next = 0;
                m_run++;
            }
            return true;
        }

        public void Stop()
        {
            m_play = null;
            m_time = 0f;
            m_next = 0;
            m_run++;
        }

        public bool isPlaying { get { return m_play != null; } }

        public bool IsPlaying(string name)
        {
            return m_play != null && Get(name) == m_play;
        }

        // playAutomatically plays the default clip when the object turns on; turning off stops it
        internal override void EngineEnable()
        {
            if (playAutomatically) Play();
        }

        internal override void EngineDisable()
        {
            Stop();
        }

        internal void Advance(float dt)
        {
            AnimationClip c = m_play;
            if (c == null) return;
            int run = m_run;
            m_time += dt;
            while (true)
            {
                bool end = m_time >= c.length;
                while (m_next < c.m_events.Count && (end || c.m_events[m_next].time < m_time))
                {
                    Fire(c.m_events[m_next++]);
                    if (run != m_run) return;   // the event played or stopped something
                }
                if (!end) return;
                if (c.wrapMode != WrapMode.Loop || c.length <= 0f)
                {
                    Stop();
                    return;
                }
                m_time -= c.length;
                m_next = 0;
            }
        }

        void Fire(AnimationEvent e)
        {
            object arg = null;
            // Unity passes the parameter whose type the receiving method takes, while this stub
            // sends the string if set, else a non-zero float, else a non-zero int, else nothing.
            if (!string.IsNullOrEmpty(e.stringParameter)) arg = e.stringParameter;
            else if (e.floatParameter != 0f) arg = e.floatParameter;
            else if (e.intParameter != 0) arg = e.intParameter;
            if (arg == null) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
            else gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal static class AnimationSystem
    {
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Animation a in Engine.Live<Animation>())
                if (a != null && a.enabled) a.Advance(dt);
        }
    }
}
