// Stand-in for Unity's engine (UnityEngine.dll): sound clips and sources; they hold state, nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        [NonSerialized] bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
    }
}
