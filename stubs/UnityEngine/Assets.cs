// Stands in for Unity's engine: Sprite, Texture, Texture2D, Material and Shader (blank named assets).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Texture, shader and material objects here hold no image or shader data, only names, sizes
    /// and a material's texture references by property id.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        [SerializeField] protected int m_Width;
        [SerializeField] protected int m_Height;

        public virtual int width => m_Width;
        public virtual int height => m_Height;
    }

    public sealed class Texture2D : Texture
    {
        byte[] m_Data;

        Texture2D() { }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        // Keeps the bytes and takes the size from the PNG or JPEG header; anything else fails and
        // leaves an 8 x 8 texture, as Unity does.
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            // Unlike Unity, no pixels are decoded: the bytes are only kept, the size is read from
            // the header, and markNonReadable is ignored.
            m_Data = data;
            if (ReadSize(data, out int w, out int h))
            {
                m_Width = w;
                m_Height = h;
                return true;
            }
            m_Width = m_Height = 8;
            return false;
        }

        static bool ReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 4)
            {
                return false;
            }
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = Big32(d, 16);
                h = Big32(d, 20);
                return w > 0 && h > 0;
            }
            if (d[0] != 0xFF || d[1] != 0xD8)
            {
                return false;
            }
            int i = 2;
            while (i + 3 < d.Length)
            {
                if (d[i] != 0xFF)
                {
                    return false;
                }
                byte marker = d[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD9))
                {
                    i += 2;
                    continue;
                }
                int len = (d[i + 2] << 8) | d[i + 3];
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame && i + 8 < d.Length)
                {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return w > 0 && h > 0;
                }
                i += 2 + len;
            }
            return false;
        }

        static int Big32(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader() { }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }

        /// <summary>
        /// Unlike Unity, whose Shader.Find gives null for a shader it cannot find, any name gives a
        /// shader here, and later calls give the same object.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader { name = name };
                shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<int, Texture> t in source.textures)
            {
                textures[t.Key] = t.Value;
            }
        }

        public Shader shader { get; set; }

        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out Texture t) ? t : null;
    }
}
