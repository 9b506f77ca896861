// Stand-in for the Unity engine (no engine on this machine): textures, sprites, materials, text and
// audio assets (state only: no renderer, no sound device), and AssetBundle, the game's one door to
// content. A bundle is the folder streamingAssetsPath/<bundle>: a TextAsset is the real file there;
// sprites, textures and clips are blank placeholders; a GameObject is a placeholder prefab (see Prefabs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public int width => m_width;
        public int height => m_height;
    }

    /// Real pixel storage (allocated on the first write; until then every pixel is the fill colour).
    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        Color m_fill;
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width; m_height = height; m_fill = new Color(0, 0, 0, 0);
        }
        internal static Texture2D Blank(string name) => new Texture2D(100, 100, TextureFormat.RGBA32, false) { name = name, m_fill = Color.white };
        internal override void ResetCopy() { m_pixels = (Color[])m_pixels?.Clone(); }

        int Index(int x, int y) => Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1);
        public Color GetPixel(int x, int y) => m_pixels == null ? m_fill : m_pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            Alloc()[y * m_width + x] = color;
        }
        Color[] Alloc()
        {
            if (m_pixels == null) { m_pixels = new Color[m_width * m_height]; Array.Fill(m_pixels, m_fill); }
            return m_pixels;
        }
        /// <summary>
        /// The body is empty. Unity uploads the set pixels to the GPU here, but this stub has no
        /// renderer and reads pixels straight from its own array.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        /// <summary>
        /// The pivot and pixelsPerUnit arguments are dropped, unlike Unity, which keeps them on the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        internal static Sprite Blank(string name)
        {
            var s = Create(Texture2D.Blank(name), new Rect(0, 0, 100, 100), new Vector2(50, 50));
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        internal Material() { }
        public void SetTexture(string name, Texture value) => m_textures[name] = value;
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(string text) { m_bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
        public byte[] bytes => m_bytes;
        public override string ToString() => text;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; } = 1f;
        /// A blank placeholder clip: one second of silence.
        internal static AudioClip Blank(string name) => new AudioClip { name = name };
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        string m_folder;

        internal static void ClearAll() => s_assets.Clear();

        /// Always gives a bundle: the folder of that path (its files are its text assets).
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { m_folder = path, name = Path.GetFileName(path) };

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            var key = m_folder + "|" + name + "|" + type.FullName;
            if (s_assets.TryGetValue(key, out var a) && a) return a;
            a = Make(name, type);
            if (a != null) s_assets[key] = a;
            return a;
        }

        Object Make(string name, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (var f in new[] { name, name + ".txt" })
                {
                    var p = Path.Combine(m_folder, f);
                    if (File.Exists(p)) return new TextAsset(File.ReadAllBytes(p)) { name = name };
                }
                if (type == typeof(TextAsset)) return null;
            }
            // Any name gives a blank placeholder sprite, texture or clip, even with no file behind
            // it. Unity's LoadAsset returns null for a name the bundle lacks.
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return Texture2D.Blank(name);
            if (type == typeof(AudioClip)) return AudioClip.Blank(name);
            if (type == typeof(GameObject) || type == typeof(Object)) return Prefabs.Make(name);
            if (typeof(Component).IsAssignableFrom(type)) return Prefabs.Make(name).GetComponent(type);
            return null;
        }
    }
}
