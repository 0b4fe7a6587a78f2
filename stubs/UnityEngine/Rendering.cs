// Stand-in for Unity's engine (UnityEngine.dll): renderers, materials, textures, text meshes and particles; they hold state, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        [NonSerialized] bool m_own;

        // Like Unity: the first read gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!m_own) { m_material = m_material == null ? new Material() : new Material(m_material); m_own = true; }
                return m_material;
            }
            set { m_material = value; m_own = false; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>(), m_scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
            m_scales = new Dictionary<string, Vector2>(source.m_scales);
            m_colors = new Dictionary<string, Color>(source.m_colors);
        }

        public Texture mainTexture { get { Texture t; m_textures.TryGetValue("_MainTex", out t); return t; } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_scales[propertyName] = scale; }
        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
    }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    // A blank image of its size; ReadPixels reads a blank (opaque black) screen.
    public class Texture2D : Texture
    {
        [NonSerialized] byte[] m_rgba;

        public Texture2D(int width, int height) { m_width = width; m_height = height; }

        // A file under Assets/Resources: sized from its PNG header when it has one.
        internal static Texture2D Placeholder(string file, string name)
        {
            byte[] h = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.ReadAtLeast(h, 24, false);
            bool png = h[1] == 'P' && h[2] == 'N' && h[3] == 'G';
            Texture2D t = new Texture2D(png ? Big(h, 16) : 1, png ? Big(h, 20) : 1);
            t.name = name;
            return t;
        }

        byte[] Pixels() { return m_rgba ?? (m_rgba = new byte[m_width * m_height * 4]); }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            byte[] p = Pixels();
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, m_height); y++)
                for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, m_width); x++)
                {
                    int i = (y * m_width + x) * 4;
                    p[i] = p[i + 1] = p[i + 2] = 0;
                    p[i + 3] = 255;
                }
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            byte[] p = Pixels();
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = m_height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(p, y * m_width * 4, m_width * 4);
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            Put(ihdr, 0, m_width);
            Put(ihdr, 4, m_height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static int Big(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
        static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Put(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            Put(tail, 0, (int)~crc);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            s.Write(tail, 0, 4);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        [NonSerialized] bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
    }
}
