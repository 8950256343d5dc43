// Stand-in for UnityEngine (textures, sprites, image conversion, Graphics/GL: pixels are kept, nothing is drawn): written from the callers in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7,         RGBA4444 = 13, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA8 = 47, ASTC_RGB_4x4 = 48, ASTC_RGB_5x5 = 49, ASTC_RGB_6x6 = 50, ASTC_RGB_8x8 = 51, ASTC_RGBA_4x4 = 54, ASTC_RGBA_5x5 = 55, ASTC_RGBA_6x6 = 56,
        ASTC_RGBA_8x8 = 57,     }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7}
    public enum RenderTextureReadWrite { Linear = 1}
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
        public FilterMode filterMode = FilterMode.Bilinear;
        /// <summary>
        /// Always IntPtr.Zero in this stub, where Unity returns the handle of the texture's native
        /// graphics resource.
        /// </summary>
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;
        byte[] m_Encoded;   // the bytes given to LoadImage, handed back by EncodeToPNG/JPG while the pixels are untouched
        public TextureFormat format { get; private set; }
        /// <summary>
        /// Always true in this stub, while in Unity it is false for a texture without CPU read
        /// access, such as one imported without read/write enabled.
        /// </summary>
        public bool isReadable => true;

        // a blank texture, as Resources.Load hands out for a missing asset
        Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = width;
            m_Height = height;
            format = textureFormat;
        }

        Color32[] Pixels
        {
            get
            {
                int n = Math.Max(0, m_Width) * Math.Max(0, m_Height);
                if (m_Pixels == null || m_Pixels.Length != n) m_Pixels = new Color32[n];
                return m_Pixels;
            }
        }
        void Touch() { m_Encoded = null; }

        public Color GetPixel(int x, int y)
        {
            if (m_Width <= 0 || m_Height <= 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return Pixels[y * m_Width + x];
        }
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width <= 0 || m_Height <= 0) return Color.clear;
            float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.LerpUnclamped(a, b, ty);
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            Pixels[y * m_Width + x] = color;
            Touch();
        }
        public Color[] GetPixels() => GetPixels(0, 0, m_Width, m_Height);
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();
        public void SetPixels(Color[] colors) => SetPixels(0, 0, m_Width, m_Height, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            var p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    int px = x + i, py = y + j, k = j * blockWidth + i;
                    if (px < 0 || py < 0 || px >= m_Width || py >= m_Height || k >= colors.Length) continue;
                    p[py * m_Width + px] = colors[k];
                }
            Touch();
        }
        public void SetPixels32(Color32[] colors)
        {
            var p = Pixels;
            Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
            Touch();
        }
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            var p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    int px = x + i, py = y + j, k = j * blockWidth + i;
                    if (px < 0 || py < 0 || px >= m_Width || py >= m_Height || k >= colors.Length) continue;
                    p[py * m_Width + px] = colors[k];
                }
            Touch();
        }

        /// <summary>
        /// Both Apply overloads do nothing here, while Unity uploads the changed pixels to the GPU;
        /// pixels set through this stub can be read back at once without Apply.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = null;
            Touch();
            return true;
        }

        // nothing is rendered: the pixels read from the screen or a render texture stay as they are
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

        /// <summary>
        /// Only RGBA32, ARGB32 and RGB24 data is unpacked here; data of any other format, or too
        /// short for the texture's size, is silently ignored, whereas Unity throws when too few
        /// bytes are given.
        /// </summary>
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null) return;
            var p = Pixels;
            if (format == TextureFormat.RGBA32 && data.Length >= p.Length * 4)
                for (int i = 0; i < p.Length; i++) p[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
            else if (format == TextureFormat.ARGB32 && data.Length >= p.Length * 4)
                for (int i = 0; i < p.Length; i++) p[i] = new Color32(data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3], data[i * 4]);
            else if (format == TextureFormat.RGB24 && data.Length >= p.Length * 3)
                for (int i = 0; i < p.Length; i++) p[i] = new Color32(data[i * 3], data[i * 3 + 1], data[i * 3 + 2], 255);
            Touch();
        }

        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// Only the width and height are read from the PNG or JPEG header, and markNonReadable is
        /// ignored; the pixels stay all zero, unlike Unity, which decodes the image into them.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            if (!ImageConversion.TryReadSize(data, out int w, out int h)) return false;
            m_Width = w;
            m_Height = h;
            m_Pixels = null;
            m_Encoded = data;
            return true;
        }

        public byte[] EncodeToPNG() => m_Encoded != null && ImageConversion.IsPng(m_Encoded) ? m_Encoded : ImageConversion.WritePng(m_Width, m_Height, Pixels);
        // no JPEG encoder: the kept bytes when they are a JPEG, else a PNG of the pixels
        public byte[] EncodeToJPG() => EncodeToJPG(75);
        /// <summary>
        /// The quality argument is ignored in this stub.
        /// </summary>
        public byte[] EncodeToJPG(int quality) => m_Encoded != null ? m_Encoded : ImageConversion.WritePng(m_Width, m_Height, Pixels);

        // shelf packing into one atlas no wider than maximumAtlasSize; returns uv rects
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            int x = 0, y = 0, row = 0, atlasW = 0;
            var pos = new (int x, int y)[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                var t = textures[i];
                if (x > 0 && x + t.width > maximumAtlasSize) { x = 0; y += row + padding; row = 0; }
                pos[i] = (x, y);
                x += t.width + padding;
                atlasW = Math.Max(atlasW, x - padding);
                row = Math.Max(row, t.height);
            }
            int atlasH = y + row;
            Resize(Math.Max(1, atlasW), Math.Max(1, atlasH));
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                var t = textures[i];
                SetPixels32(pos[i].x, pos[i].y, t.width, t.height, t.GetPixels32());
                rects[i] = new Rect((float)pos[i].x / m_Width, (float)pos[i].y / m_Height, (float)t.width / m_Width, (float)t.height / m_Height);
            }
            return rects;
        }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) => tex.LoadImage(data);

        internal static bool IsPng(byte[] d) => d.Length >= 8 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47;

        // width/height from a PNG IHDR or a JPEG SOFn marker
        internal static bool TryReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (IsPng(d) && d.Length >= 24)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte m = d[i + 1];
                    if (m == 0xFF) { i++; continue; }
                    if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
                return false;
            }
            return false;
        }

        static uint[] crcTable;
        static uint Crc(byte[] buf, int off, int len)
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
            uint crc = 0xFFFFFFFF;
            for (int i = off; i < off + len; i++) crc = crcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) buf[i] = (byte)type[i];
            Array.Copy(data, 0, buf, 4, data.Length);
            WriteBE(s, (uint)data.Length);
            s.Write(buf, 0, buf.Length);
            WriteBE(s, Crc(buf, 0, buf.Length));
        }
        static void WriteBE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        // the pixels of an 8-bit grey, RGB or RGBA PNG (not interlaced), rows bottom-up; null for others
        internal static Color32[] ReadPng(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (!IsPng(d) || !TryReadSize(d, out width, out height) || d[24] != 8 || d[28] != 0) return null;
            int channels = d[25] == 0 ? 1 : d[25] == 2 ? 3 : d[25] == 6 ? 4 : 0;
            if (channels == 0) return null;
            var idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length;)
            {
                int len = (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
                if (d[i + 4] == 'I' && d[i + 5] == 'D' && d[i + 6] == 'A' && d[i + 7] == 'T') idat.Write(d, i + 8, len);
                i += 12 + len;
            }
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            var b = raw.ToArray();
            int stride = width * channels;
            var pixels = new Color32[width * height];
            var prev = new byte[stride];
            for (int row = 0; row < height; row++)
            {
                int o = row * (stride + 1);
                var cur = new byte[stride];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, up = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int p = a + up - c, pa = Math.Abs(p - a), pb = Math.Abs(p - up), pc = Math.Abs(p - c);
                    int pred = b[o] switch { 1 => a, 2 => up, 3 => (a + up) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? up : c, _ => 0 };
                    cur[i] = (byte)(b[o + 1 + i] + pred);
                }
                for (int x = 0; x < width; x++)
                {
                    int k = x * channels;
                    pixels[(height - 1 - row) * width + x] = channels == 1 ? new Color32(cur[k], cur[k], cur[k], 255)
                        : new Color32(cur[k], cur[k + 1], cur[k + 2], channels == 4 ? cur[k + 3] : (byte)255);
                }
                prev = cur;
            }
            return pixels;
        }

        // RGBA8 PNG; texture rows run bottom-up, PNG rows top-down
        internal static byte[] WritePng(int width, int height, Color32[] pixels)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            var ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)width);
            WriteBE(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(ms, "IHDR", ihdr.ToArray());
            var raw = new byte[(width * 4 + 1) * height];
            int o = 0;
            for (int row = height - 1; row >= 0; row--)
            {
                raw[o++] = 0;
                for (int x = 0; x < width; x++)
                {
                    int k = row * width + x;
                    Color32 c = pixels != null && k < pixels.Length ? pixels[k] : default;
                    raw[o++] = c.r; raw[o++] = c.g; raw[o++] = c.b; raw[o++] = c.a;
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(raw, 0, raw.Length);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth;
        public RenderTextureFormat format;

        RenderTexture() : this(256, 256, 0) { }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }
        /// <summary>
        /// Does nothing in this stub, while Unity frees the texture's GPU memory.
        /// </summary>
        public void Release() { }

        /// <summary>
        /// Each GetTemporary call builds a new texture, and the readWrite argument is dropped,
        /// whereas Unity hands out textures from a pool that ReleaseTemporary returns them to.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) => new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) { temp?.Release(); }
    }

    public class CustomRenderTexture : RenderTexture
    {
        CustomRenderTexture() : base(256, 256, 0) { }
        public CustomRenderTexture(int width, int height) : base(width, height, 0) { }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    // the phone's camera: one device, whose frames are the image the host names (StandIn.CameraImage), else black
    public class WebCamTexture : Texture
    {
        /// <summary>
        /// Always the same single device in this stub, whereas Unity lists the cameras present on
        /// the device.
        /// </summary>
        public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Camera 0" } };
        public string deviceName;
        public bool isPlaying { get; private set; }
        public bool didUpdateThisFrame => isPlaying;   // a playing camera has a new frame every frame
        public int videoRotationAngle => 0;
        public bool videoVerticallyMirrored => false;
        public int requestedWidth, requestedHeight;
        string m_Image;
        Color32[] m_Frame;

        public WebCamTexture() { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
            m_Width = requestedWidth;
            m_Height = requestedHeight;
        }
        public override int width { get { Frame(); return m_Width; } }
        public override int height { get { Frame(); return m_Height; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var frame = Frame();
            var colors = new Color[Math.Max(0, blockWidth * blockHeight)];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (x + i >= 0 && x + i < m_Width && y + j >= 0 && y + j < m_Height)
                        colors[j * blockWidth + i] = frame[(y + j) * m_Width + x + i];
            return colors;
        }

        // the current frame: the named image, read again when the host names another
        Color32[] Frame()
        {
            if (m_Image != StandIn.CameraImage || m_Frame == null)
            {
                m_Image = StandIn.CameraImage;
                m_Frame = m_Image != null ? ImageConversion.ReadPng(File.ReadAllBytes(m_Image), out m_Width, out m_Height) : null;
                if (m_Frame == null)
                {
                    m_Width = requestedWidth;
                    m_Height = requestedHeight;
                    m_Frame = new Color32[m_Width * m_Height];
                }
            }
            return m_Frame;
        }
    }

    public enum SpriteMeshType { Tight = 1 }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector2 pivot { get; private set; }   // in pixels, from the rect's bottom-left
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border,
                name = texture != null ? texture.name : "",
            };
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// All Blit overloads, DrawTexture and the GL methods draw nothing here, while Unity's Blit
        /// copies source into dest through a shader.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }
}
