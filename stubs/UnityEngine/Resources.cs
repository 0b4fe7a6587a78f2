// Stand-in for Unity's engine (UnityEngine.dll): Resources, serving the host's prefabs, text files and blank placeholders for files under Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // A prefab the host registered under the path, else a text, a blank texture or clip for a file there, else null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (!Engine.s_prefabs.TryGetValue(path, out o) && !s_loaded.TryGetValue(path, out o))
            {
                o = FromFile(path);
                if (o != null) s_loaded[path] = o;
            }
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        static Object FromFile(string path)
        {
            string full = Path.Combine(Settings.ProjectRoot, "Assets", "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir) || file.Length == 0) return null;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                if (ext == ".png" || ext == ".jpg" || ext == ".tga" || ext == ".psd") return Texture2D.Placeholder(f, file);
                if (ext == ".wav" || ext == ".mp3" || ext == ".ogg") return new AudioClip { name = file };
                if (ext == ".txt" || ext == ".csv") return new TextAsset(File.ReadAllText(f)) { name = file };
            }
            return null;
        }
    }

    // A text file under Assets/Resources.
    public class TextAsset : Object
    {
        readonly string m_text;

        internal TextAsset(string text) { m_text = text; }

        public string text { get { return m_text; } }
    }
}
