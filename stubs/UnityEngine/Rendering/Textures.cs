// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture, Cubemap and WebCamTexture (host engine API): real RGBA pixel arrays, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
            set { throw new NotSupportedException("Texture width is read-only for this texture type."); }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { throw new NotSupportedException("Texture height is read-only for this texture type."); }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        public int anisoLevel { get; set; } = 1;

        public float mipMapBias { get; set; }

        // The texel at (x, y), y counted from the bottom row; textures that hold no pixels read as black.
        internal virtual Color ReadTexel(int x, int y)
        {
            return Color.black;
        }

        internal static int WrapIndex(int i, int size, TextureWrapMode mode)
        {
            if (size <= 0)
            {
                return 0;
            }
            if (mode == TextureWrapMode.Clamp)
            {
                return i < 0 ? 0 : (i >= size ? size - 1 : i);
            }
            int m = i % size;
            return m < 0 ? m + size : m;
        }
    }

    public class Texture2D : Texture
    {
        private static Texture2D s_White;
        private static Texture2D s_Black;

        private Color[] m_Pixels;
        // Object.Instantiate copies a texture member by member, so the pixel array is copied on the clone's first write.
        private Texture2D m_PixelsOwner;
        private TextureFormat m_Format;
        private bool m_MipChain;

        internal Texture2D() : this(4, 4, TextureFormat.RGBA32, false, Color.white)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, new Color(0f, 0f, 0f, 0f))
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap)
        {
        }

        private Texture2D(int width, int height, TextureFormat format, bool mipmap, Color fill)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture dimensions must not be negative.");
            }
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_MipChain = mipmap;
            m_Pixels = new Color[width * height];
            m_PixelsOwner = this;
            if (fill != new Color(0f, 0f, 0f, 0f))
            {
                for (int i = 0; i < m_Pixels.Length; i++)
                {
                    m_Pixels[i] = fill;
                }
            }
        }

        public static Texture2D whiteTexture
        {
            get
            {
                if (s_White == null)
                {
                    s_White = new Texture2D(4, 4, TextureFormat.RGBA32, false, Color.white);
                    s_White.name = "UnityWhite";
                }
                return s_White;
            }
        }

        public static Texture2D blackTexture
        {
            get
            {
                if (s_Black == null)
                {
                    s_Black = new Texture2D(4, 4, TextureFormat.RGBA32, false, Color.black);
                    s_Black.name = "UnityBlack";
                }
                return s_Black;
            }
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        public int mipmapCount
        {
            get
            {
                if (!m_MipChain)
                {
                    return 1;
                }
                int size = Math.Max(m_Width, m_Height);
                int count = 1;
                while (size > 1)
                {
                    size >>= 1;
                    count++;
                }
                return count;
            }
        }

        public bool isReadable
        {
            get { return true; }
        }

        private Color[] Writable
        {
            get
            {
                if (!ReferenceEquals(m_PixelsOwner, this))
                {
                    m_Pixels = (Color[])m_Pixels.Clone();
                    m_PixelsOwner = this;
                }
                return m_Pixels;
            }
        }

        internal override Color ReadTexel(int x, int y)
        {
            return m_Pixels[y * m_Width + x];
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0)
            {
                return Color.clear;
            }
            return m_Pixels[WrapIndex(y, m_Height, wrapMode) * m_Width + WrapIndex(x, m_Width, wrapMode)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
            {
                return;
            }
            Writable[y * m_Width + x] = color;
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Pixels.Length == 0)
            {
                return Color.clear;
            }
            float fx = u * m_Width - 0.5f;
            float fy = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(fx);
            int y0 = (int)Math.Floor(fy);
            float tx = fx - x0;
            float ty = fy - y0;
            Color c00 = GetPixel(x0, y0);
            Color c10 = GetPixel(x0 + 1, y0);
            Color c01 = GetPixel(x0, y0 + 1);
            Color c11 = GetPixel(x0 + 1, y0 + 1);
            return Color.Lerp(Color.Lerp(c00, c10, tx), Color.Lerp(c01, c11, tx), ty);
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] result = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(m_Pixels, (y + row) * m_Width + x, result, row * blockWidth, blockWidth);
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, m_Width, m_Height, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Color[] pixels = Writable;
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(colors, row * blockWidth, pixels, (y + row) * m_Width + x, blockWidth);
            }
        }

        public Color32[] GetPixels32()
        {
            Color32[] result = new Color32[m_Pixels.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = m_Pixels[i];
            }
            return result;
        }

        public void SetPixels32(Color32[] colors)
        {
            SetPixels32(0, 0, m_Width, m_Height, colors);
        }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Color[] pixels = Writable;
            for (int row = 0; row < blockHeight; row++)
            {
                for (int col = 0; col < blockWidth; col++)
                {
                    pixels[(y + row) * m_Width + x + col] = colors[row * blockWidth + col];
                }
            }
        }

        private void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + "+" + blockWidth + "x" + y + "+" + blockHeight + " in " + m_Width + "x" + m_Height + ")");
            }
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public bool Resize(int width, int height)
        {
            return Resize(width, height, m_Format, m_MipChain);
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            if (width < 0 || height < 0)
            {
                return false;
            }
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_MipChain = hasMipMap;
            m_Pixels = new Color[width * height];
            m_PixelsOwner = this;
            return true;
        }

        // No image decoder is available: the texture keeps its size and pixels.
        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            return data != null && data.Length > 0;
        }

        // Copies from the active render texture's stored pixels; with no active render texture the screen reads as black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture src = RenderTexture.active;
            int sx = (int)source.x;
            int sy = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            Color[] pixels = Writable;
            for (int row = 0; row < h; row++)
            {
                int ty = destY + row;
                int ry = sy + row;
                if (ty < 0 || ty >= m_Height)
                {
                    continue;
                }
                for (int col = 0; col < w; col++)
                {
                    int tx = destX + col;
                    int rx = sx + col;
                    if (tx < 0 || tx >= m_Width)
                    {
                        continue;
                    }
                    Color c = Color.black;
                    if (src != null && rx >= 0 && ry >= 0 && rx < src.width && ry < src.height)
                    {
                        c = src.ReadTexel(rx, ry);
                    }
                    pixels[ty * m_Width + tx] = c;
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            byte[] rgba = new byte[m_Width * m_Height * 4];
            for (int y = 0; y < m_Height; y++)
            {
                // PNG rows run top to bottom; texture rows run bottom to top.
                int src = (m_Height - 1 - y) * m_Width;
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = m_Pixels[src + x];
                    int o = (y * m_Width + x) * 4;
                    rgba[o] = c.r;
                    rgba[o + 1] = c.g;
                    rgba[o + 2] = c.b;
                    rgba[o + 3] = c.a;
                }
            }
            return PngWriter.Write(m_Width, m_Height, rgba);
        }
    }

    // Writes an 8-bit RGBA PNG whose image data is zlib with stored (uncompressed) blocks.
    internal static class PngWriter
    {
        private static uint[] s_CrcTable;

        internal static byte[] Write(int width, int height, byte[] rgba)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(rgba, y * width * 4, width * 4);
            }
            MemoryStream zipped = new MemoryStream();
            using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.NoCompression, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, width);
            PutInt(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", zipped.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void PutInt(byte[] b, int o, int v)
        {
            b[o] = (byte)(v >> 24);
            b[o + 1] = (byte)(v >> 16);
            b[o + 2] = (byte)(v >> 8);
            b[o + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            crc = Crc(crc, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length);
            crc ^= 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte[] data, int offset, int count)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = offset; i < offset + count; i++)
            {
                crc = s_CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }

    public class RenderTexture : Texture
    {
        private static RenderTexture s_Active;
        private static readonly List<RenderTexture> s_TemporaryPool = new List<RenderTexture>();

        private Color[] m_Pixels;
        // Object.Instantiate copies member by member, so the pixel store is copied on the clone's first write.
        private RenderTexture m_PixelsOwner;
        private bool m_Created;
        private int m_Depth;
        private RenderTextureFormat m_Format;
        private RenderTextureReadWrite m_ReadWrite;

        internal RenderTexture() : this(256, 256, 0)
        {
        }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_Width = width;
            m_Height = height;
            m_Depth = depth;
            m_Format = format;
            m_ReadWrite = readWrite;
            antiAliasing = 1;
        }

        public static RenderTexture active
        {
            get { return s_Active; }
            set { s_Active = value; }
        }

        public override int width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                m_Pixels = null;
            }
        }

        public override int height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                m_Pixels = null;
            }
        }

        public int depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public RenderTextureFormat format
        {
            get { return m_Format; }
            set { m_Format = value; }
        }

        public bool sRGB
        {
            get { return m_ReadWrite == RenderTextureReadWrite.sRGB; }
        }

        public int antiAliasing { get; set; }

        public bool useMipMap { get; set; }

        public bool autoGenerateMips { get; set; } = true;

        public static RenderTexture GetTemporary(int width, int height)
        {
            return GetTemporary(width, height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return GetTemporary(width, height, depthBuffer, format, RenderTextureReadWrite.Default, 1);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            return GetTemporary(width, height, depthBuffer, format, readWrite, 1);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
        {
            for (int i = 0; i < s_TemporaryPool.Count; i++)
            {
                RenderTexture rt = s_TemporaryPool[i];
                if (rt != null && rt.m_Width == width && rt.m_Height == height && rt.m_Depth == depthBuffer && rt.m_Format == format && rt.m_ReadWrite == readWrite && rt.antiAliasing == antiAliasing)
                {
                    s_TemporaryPool.RemoveAt(i);
                    return rt;
                }
            }
            RenderTexture created = new RenderTexture(width, height, depthBuffer, format, readWrite);
            created.antiAliasing = antiAliasing;
            created.name = "TempBuffer";
            return created;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null || s_TemporaryPool.Contains(temp))
            {
                return;
            }
            if (s_Active == temp)
            {
                s_Active = null;
            }
            s_TemporaryPool.Add(temp);
        }

        public bool Create()
        {
            m_Created = true;
            Pixels();
            return true;
        }

        public void Release()
        {
            m_Created = false;
            m_Pixels = null;
        }

        public bool IsCreated()
        {
            return m_Created;
        }

        public void DiscardContents()
        {
        }

        public void DiscardContents(bool discardColor, bool discardDepth)
        {
        }

        internal Color[] Pixels()
        {
            if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
            {
                m_Pixels = new Color[Math.Max(0, m_Width * m_Height)];
                for (int i = 0; i < m_Pixels.Length; i++)
                {
                    m_Pixels[i] = Color.black;
                }
                m_PixelsOwner = this;
            }
            else if (!ReferenceEquals(m_PixelsOwner, this))
            {
                m_Pixels = (Color[])m_Pixels.Clone();
                m_PixelsOwner = this;
            }
            m_Created = true;
            return m_Pixels;
        }

        internal override Color ReadTexel(int x, int y)
        {
            if (m_Pixels == null)
            {
                return Color.black;
            }
            return m_Pixels[y * m_Width + x];
        }

        // Fills this texture from source, scaled by nearest texel when the sizes differ.
        internal void CopyFrom(Texture source)
        {
            Color[] pixels = Pixels();
            int sw = source.width;
            int sh = source.height;
            if (sw <= 0 || sh <= 0)
            {
                return;
            }
            for (int y = 0; y < m_Height; y++)
            {
                int sy = Math.Min(sh - 1, (int)((y + 0.5f) * sh / m_Height));
                for (int x = 0; x < m_Width; x++)
                {
                    int sx = Math.Min(sw - 1, (int)((x + 0.5f) * sw / m_Width));
                    pixels[y * m_Width + x] = source.ReadTexel(sx, sy);
                }
            }
        }
    }

    public class Cubemap : Texture
    {
        private TextureFormat m_Format;

        internal Cubemap() : this(4, TextureFormat.RGBA32, false)
        {
        }

        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            m_Width = size;
            m_Height = size;
            m_Format = format;
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }

        public bool isFrontFacing { get; internal set; }
    }

    // A camera with no device behind it: it plays, but every frame is blank.
    public class WebCamTexture : Texture
    {
        private bool m_Playing;

        public WebCamTexture() : this(string.Empty, 0, 0)
        {
        }

        public WebCamTexture(string deviceName) : this(deviceName, 0, 0)
        {
        }

        public WebCamTexture(int requestedWidth, int requestedHeight) : this(string.Empty, requestedWidth, requestedHeight)
        {
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(deviceName, requestedWidth, requestedHeight, 30)
        {
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
            this.requestedFPS = requestedFPS;
            m_Width = requestedWidth > 0 ? requestedWidth : 640;
            m_Height = requestedHeight > 0 ? requestedHeight : 480;
        }

        public static WebCamDevice[] devices
        {
            get { return new WebCamDevice[0]; }
        }

        public string deviceName { get; set; }

        public int requestedWidth { get; set; }

        public int requestedHeight { get; set; }

        public float requestedFPS { get; set; }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public bool didUpdateThisFrame
        {
            get { return false; }
        }

        public int videoRotationAngle
        {
            get { return 0; }
        }

        public bool videoVerticallyMirrored
        {
            get { return false; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Pause()
        {
            m_Playing = false;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public Color GetPixel(int x, int y)
        {
            return Color.clear;
        }

        public Color[] GetPixels()
        {
            return new Color[m_Width * m_Height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            return new Color[Math.Max(0, blockWidth) * Math.Max(0, blockHeight)];
        }

        public Color32[] GetPixels32()
        {
            return new Color32[m_Width * m_Height];
        }

        public Color32[] GetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length != m_Width * m_Height)
            {
                colors = new Color32[m_Width * m_Height];
            }
            else
            {
                Array.Clear(colors, 0, colors.Length);
            }
            return colors;
        }
    }
}
