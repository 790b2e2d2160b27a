// Stand-in for the engine: sprites, renderers, materials, textures (with real PNG encoding), camera and audio.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// A public constructor that only sets the name, unlike Unity, where a sprite is made with
        /// Sprite.Create from a texture.
        /// </summary>
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

        /// <summary>8-bit RGBA PNG; row 0 of the file is the texture's top row (y = height - 1).</summary>
        public byte[] EncodeToPNG()
        {
            int w = width, h = height;
            var raw = new byte[h * (1 + 4 * w)];
            for (int row = 0, k = 0; row < h; row++)
            {
                raw[k++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color c = pixels[(h - 1 - row) * w + x];
                    raw[k++] = Byte(c.r); raw[k++] = Byte(c.g); raw[k++] = Byte(c.b); raw[k++] = Byte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)w); BigEndian(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte Byte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }
        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFF, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFF;
            var tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }
        static uint[] crcTable;
        static uint Crc(uint crc, byte[] b, int start, int count)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 mainTextureScale = Vector2.one;

        public Material() { }
        public Material(string shaderName) { name = shaderName; }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Camera : Behaviour
    {
        [SerializeField] internal float m_OrthographicSize = 5f;
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] internal AudioClip m_Clip;
        [SerializeField] internal bool m_Mute, m_PlayOnAwake = true;
        /// <summary>Names of the clips started by Play and PlayOneShot, in order (also while muted).</summary>
        public List<string> played = new List<string>();
        public bool isPlaying { get; private set; }

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        void OnEnable() { if (m_PlayOnAwake) Play(); }
        void OnDisable() { isPlaying = false; }

        /// <summary>
        /// Nothing ends playback here, so isPlaying stays true until Stop or disable, unlike Unity,
        /// where it turns false once the clip finishes.
        /// </summary>
        public void Play() { if (m_Clip != null) { played.Add(m_Clip.name); isPlaying = true; } }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip.name); }
    }
}
