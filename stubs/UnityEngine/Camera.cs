// Stand-in for Unity's engine (UnityEngine.dll): an orthographic Camera; the screen is Settings.ScreenWidth x ScreenHeight times its rect.
using UnityEngine.Host;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The first live, enabled camera tagged MainCamera or named "Main Camera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.m_enabled && (c.m_go.tag == "MainCamera" || c.name == "Main Camera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = Settings.ScreenWidth * rect.width, h = Settings.ScreenHeight * rect.height;
            float halfH = orthographicSize, halfW = halfH * w / h;
            return new Vector3(Settings.ScreenWidth * rect.x + (l.x / halfW + 1f) * 0.5f * w,
                Settings.ScreenHeight * rect.y + (l.y / halfH + 1f) * 0.5f * h, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = Settings.ScreenWidth * rect.width, h = Settings.ScreenHeight * rect.height;
            float halfH = orthographicSize, halfW = halfH * w / h;
            Vector3 l = new Vector3(((position.x - Settings.ScreenWidth * rect.x) / w * 2f - 1f) * halfW,
                ((position.y - Settings.ScreenHeight * rect.y) / h * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * l;
        }
    }
}
