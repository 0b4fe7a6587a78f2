// Stand-in for Unity's engine (UnityEngine.dll): immediate-mode GUI; it draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;
        /// <summary>
        /// Draws nothing, unlike Unity's GUI.Label.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void Box(string text) { }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label = new GUIStyle();
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}
