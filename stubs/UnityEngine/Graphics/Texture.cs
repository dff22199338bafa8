// Stand-in for Unity's Texture, Texture2D, RenderTexture and their format enums: pixels kept in memory, nothing drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's texture types in memory: Texture2D keeps the pixels given to SetPixels32
    /// and takes its size from image headers, and nothing is uploaded or drawn.
    /// </summary>
    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }

    /// <summary>
    /// A texture whose pixels live in memory; LoadImage takes the size from a PNG or JPEG header
    /// and leaves the pixels blank (nothing is decoded).
    /// </summary>
    public class Texture2D : Texture
    {
        private Color32[] m_Pixels;

        private Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int _width, int _height)
        {
            m_Width = _width;
            m_Height = _height;
        }

        /// <summary>
        /// The format and mipmap arguments are ignored in this stub, unlike Unity, which uses them
        /// to set the texture's storage.
        /// </summary>
        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipmap) : this(_width, _height)
        {
        }

        public Color32[] GetPixels32()
        {
            Color32[] copy = new Color32[m_Width * m_Height];
            if (m_Pixels != null)
            {
                Array.Copy(m_Pixels, copy, Math.Min(copy.Length, m_Pixels.Length));
            }
            return copy;
        }

        public void SetPixels32(Color32[] _colors)
        {
            if (_colors == null || _colors.Length != m_Width * m_Height)
            {
                throw new ArgumentException("SetPixels32 needs " + m_Width * m_Height + " colors for a " + m_Width + "x" + m_Height + " texture.");
            }
            m_Pixels = (Color32[])_colors.Clone();
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Resizes the texture to the image in _data; false (size kept) when it is not a PNG or JPEG.
        /// </summary>
        public bool LoadImage(byte[] _data)
        {
            int imageWidth;
            int imageHeight;
            if (_data == null || !(ReadPngSize(_data, out imageWidth, out imageHeight) || ReadJpegSize(_data, out imageWidth, out imageHeight)))
            {
                return false;
            }
            m_Width = imageWidth;
            m_Height = imageHeight;
            m_Pixels = null;
            return true;
        }

        private static bool ReadPngSize(byte[] _data, out int _width, out int _height)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            _width = _height = 0;
            if (_data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (_data[i] != signature[i])
                {
                    return false;
                }
            }
            _width = ReadBigEndian(_data, 16, 4);
            _height = ReadBigEndian(_data, 20, 4);
            return _width > 0 && _height > 0;
        }

        /// <summary>
        /// Walks the JPEG segments to the first start-of-frame marker, which holds the size.
        /// </summary>
        private static bool ReadJpegSize(byte[] _data, out int _width, out int _height)
        {
            _width = _height = 0;
            if (_data.Length < 4 || _data[0] != 0xFF || _data[1] != 0xD8)
            {
                return false;
            }
            int offset = 2;
            while (offset + 9 < _data.Length && _data[offset] == 0xFF)
            {
                byte marker = _data[offset + 1];
                int length = ReadBigEndian(_data, offset + 2, 2);
                bool isStartOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isStartOfFrame)
                {
                    _height = ReadBigEndian(_data, offset + 5, 2);
                    _width = ReadBigEndian(_data, offset + 7, 2);
                    return _width > 0 && _height > 0;
                }
                offset += 2 + length;
            }
            return false;
        }

        private static int ReadBigEndian(byte[] _data, int _offset, int _count)
        {
            int value = 0;
            for (int i = 0; i < _count; i++)
            {
                value = (value << 8) | _data[_offset + i];
            }
            return value;
        }
    }

    /// <summary>
    /// A render target that nothing is drawn into.
    /// </summary>
    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth is ignored in this stub, unlike Unity, which makes a depth buffer of that many
        /// bits.
        /// </summary>
        public RenderTexture(int _width, int _height, int _depth)
        {
            m_Width = _width;
            m_Height = _height;
        }

        public RenderTexture(int _width, int _height, int _depth, RenderTextureFormat _format) : this(_width, _height, _depth)
        {
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which frees the texture's GPU memory.
        /// </summary>
        public void Release()
        {
        }
    }
}
