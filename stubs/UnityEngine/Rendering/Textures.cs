// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture, Cubemap and WebCamTexture (host engine API): real RGBA pixel arrays, nothing is drawn. Own code.
using System;
using System.Collections.Generic;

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

        public int anisoLevel { get; set; } = 1;

        // The texel at (x, y), y counted from the bottom row; textures that hold no pixels read as black.
        internal virtual Color ReadTexel(int x, int y)
        {
            return Color.black;
        }
    }

    public class Texture2D : Texture
    {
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

        /// <summary>
        /// Empty in this stub because writes reach the stored pixels at once, while in Unity
        /// changes made with SetPixels32 reach the GPU only when Apply is called.
        /// </summary>
        public void Apply()
        {
        }

        // Copies from the active render texture's stored pixels; with no active render texture the screen reads as black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        /// <summary>
        /// recalculateMipMaps is ignored, as no mipmap levels are stored. Parts of the rectangle
        /// outside either texture are skipped or read as black with no error, where Unity logs one.
        /// </summary>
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
            // Changing the size drops the stored pixels, which Pixels later refills black, while
            // Unity does not allow resizing a render texture once it has been created.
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

        public int antiAliasing { get; set; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return GetTemporary(width, height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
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

        /// <summary>
        /// Empty here, so the stored pixels remain readable, while Unity treats the contents as
        /// undefined after this call.
        /// </summary>
        public void DiscardContents()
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
        internal Cubemap()
        {
            m_Width = 4;
            m_Height = 4;
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    // A camera on the device the host or a test set with SetDevice: while it plays, every frame shows that device's picture.
    public class WebCamTexture : Texture
    {
        private static string s_DeviceName;
        private static Texture2D s_Picture;
        private bool m_Playing;

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(deviceName, requestedWidth, requestedHeight, 30)
        {
        }

        /// <summary>
        /// requestedFPS and deviceName are ignored, so frames always come from the device set with
        /// SetDevice, while Unity opens the named camera and asks it for that frame rate.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            m_Width = requestedWidth > 0 ? requestedWidth : 640;
            m_Height = requestedHeight > 0 ? requestedHeight : 480;
        }

        // Sets the one camera device and the picture held before it; a null picture takes the device away.
        public static void SetDevice(string name, Texture2D picture)
        {
            s_DeviceName = name;
            s_Picture = picture;
        }

        public static WebCamDevice[] devices
        {
            get { return s_Picture == null ? new WebCamDevice[0] : new[] { new WebCamDevice { name = s_DeviceName } }; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        // The picture's pixels in the block, row by row; blank outside the picture, with no device or while stopped.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[Math.Max(0, blockWidth) * Math.Max(0, blockHeight)];
            for (int i = 0; i < result.Length && m_Playing && s_Picture != null; i++)
            {
                int px = x + i % blockWidth;
                int py = y + i / blockWidth;
                if (px >= 0 && py >= 0 && px < s_Picture.width && py < s_Picture.height)
                {
                    result[i] = s_Picture.ReadTexel(px, py);
                }
            }
            return result;
        }
    }
}
