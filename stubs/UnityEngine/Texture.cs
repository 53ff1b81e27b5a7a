// Stand-in for Unity's textures: Texture2D keeps its pixels (bottom row first), reads, writes, samples them and encodes/decodes PNG; RenderTexture keeps a pixel buffer that nothing draws into (blank drawing).
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        RGB565 = 4
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap flag is ignored and only the full-size level is kept, whereas Unity with
        /// mipmap true also builds the smaller levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative");
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_Pixels = new Color[width * height];
            Color blank = Store(new Color(0f, 0f, 0f, 0f));
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = blank;
        }

        internal TextureFormat format { get { return m_Format; } }

        // Values are stored as the format holds them: 8 bits a channel, alpha 1 without an alpha channel.
        Color Store(Color c)
        {
            Color s = new Color(Q(c.r), Q(c.g), Q(c.b), m_Format == TextureFormat.RGB24 ? 1f : Q(c.a));
            return s;
        }

        static float Q(float v)
        {
            if (v <= 0f) return 0f;
            if (v >= 1f) return 1f;
            return (float)Math.Round(v * 255f) / 255f;
        }

        void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
                throw new ArgumentException(string.Format("Texture rectangle is out of bounds ({0},{1},{2},{3}) in {4}x{5}", x, y, blockWidth, blockHeight, m_Width, m_Height));
        }

        int Wrap(int v, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp) return v < 0 ? 0 : v >= size ? size - 1 : v;
            int m = v % size;
            return m < 0 ? m + size : m;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, m_Width, m_Height);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] result = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(m_Pixels, (y + row) * m_Width + x, result, row * blockWidth, blockWidth);
            return result;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int row = 0; row < blockHeight; row++)
                for (int col = 0; col < blockWidth; col++)
                    m_Pixels[(y + row) * m_Width + x + col] = Store(colors[row * blockWidth + col]);
        }

        public Color32[] GetPixels32()
        {
            Color32[] result = new Color32[m_Pixels.Length];
            for (int i = 0; i < m_Pixels.Length; i++) result[i] = ToColor32(m_Pixels[i]);
            return result;
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length < m_Pixels.Length)
                throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Store(FromColor32(colors[i]));
        }

        // Bilinear sample at normalised coordinates, texel centres at (i + 0.5) / size, wrapped or
        // clamped per wrapMode.
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
            float fx = u * m_Width - 0.5f;
            float fy = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(fx);
            int y0 = (int)Math.Floor(fy);
            float tx = fx - x0;
            float ty = fy - y0;
            Color c00 = GetPixel(x0, y0), c10 = GetPixel(x0 + 1, y0);
            Color c01 = GetPixel(x0, y0 + 1), c11 = GetPixel(x0 + 1, y0 + 1);
            return new Color(
                Lerp2(c00.r, c10.r, c01.r, c11.r, tx, ty),
                Lerp2(c00.g, c10.g, c01.g, c11.g, tx, ty),
                Lerp2(c00.b, c10.b, c01.b, c11.b, tx, ty),
                Lerp2(c00.a, c10.a, c01.a, c11.a, tx, ty));
        }

        static float Lerp2(float a, float b, float c, float d, float tx, float ty)
        {
            float bottom = a + (b - a) * tx;
            float top = c + (d - c) * tx;
            return bottom + (top - bottom) * ty;
        }

        // Nothing to upload: the pixels are already where GetPixels reads them.
        public void Apply()
        {
        }

        // Copies a block of the active RenderTexture (bottom row first) to (destX, destY); without an
        // active RenderTexture, the screen has nothing drawn and nothing is copied.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null) return;
            int sx = (int)source.x, sy = (int)source.y, sw = (int)source.width, sh = (int)source.height;
            for (int row = 0; row < sh; row++)
            {
                int ry = sy + row, ty = destY + row;
                // Pixels that fall outside either texture are skipped silently here, whereas Unity
                // logs an error when the read rectangle is out of bounds.
                if (ry < 0 || ry >= rt.height || ty < 0 || ty >= m_Height) continue;
                for (int col = 0; col < sw; col++)
                {
                    int rx = sx + col, tx = destX + col;
                    if (rx < 0 || rx >= rt.width || tx < 0 || tx >= m_Width) continue;
                    m_Pixels[ty * m_Width + tx] = Store(rt.m_Pixels[ry * rt.width + rx]);
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            byte[] data = new byte[m_Width * m_Height * channels];
            int k = 0;
            // PNG rows run top to bottom.
            for (int y = m_Height - 1; y >= 0; y--)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = ToColor32(m_Pixels[y * m_Width + x]);
                    data[k++] = c.r;
                    data[k++] = c.g;
                    data[k++] = c.b;
                    if (alpha) data[k++] = c.a;
                }
            }
            return PngCodec.Encode(m_Width, m_Height, alpha, data);
        }

        // Decodes a PNG into this texture, taking the image's size; returns false (texture unchanged)
        // for anything else, JPEG included.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            bool alpha;
            byte[] rgba = PngCodec.Decode(data, out w, out h, out alpha);
            if (rgba == null) return false;
            m_Width = w;
            m_Height = h;
            // Here only a PNG with alpha becomes RGBA32 and an opaque one becomes RGB24, whereas
            // Unity loads every PNG into a four-channel format.
            m_Format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            m_Pixels = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                int src = (h - 1 - y) * w * 4;
                for (int x = 0; x < w; x++)
                {
                    int i = src + x * 4;
                    m_Pixels[y * w + x] = Store(new Color(rgba[i] / 255f, rgba[i + 1] / 255f, rgba[i + 2] / 255f, rgba[i + 3] / 255f));
                }
            }
            return true;
        }

        static Color32 ToColor32(Color c)
        {
            return new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
        }

        static Color FromColor32(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }

        static byte B(float v)
        {
            if (v <= 0f) return 0;
            if (v >= 1f) return 255;
            return (byte)Math.Round(v * 255f);
        }
    }

    public class RenderTexture : Texture
    {
        internal Color[] m_Pixels;

        public static RenderTexture active;

        public bool isPowerOfTwo;
        internal int depth;
        internal RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
            m_Pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
        }
    }
}
