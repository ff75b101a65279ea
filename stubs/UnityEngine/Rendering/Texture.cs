// Stand-in for the Unity engine: Texture and Texture2D, images held as pixels in memory; nothing draws them.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;
        private int m_Width;
        private int m_Height;

        // A blank asset (an image that isn't shipped) is a small white square.
        internal Texture2D() : this(2, 2)
        {
            for (var i = 0; i < m_Pixels.Length; i++)
                m_Pixels[i] = Color.white;
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }

        public override int width
        {
            get => m_Width;
            set => throw new NotSupportedException("Texture2D.width can't be set; use Resize.");
        }

        public override int height
        {
            get => m_Height;
            set => throw new NotSupportedException("Texture2D.height can't be set; use Resize.");
        }

        private void Allocate(int w, int h)
        {
            m_Width = Math.Max(0, w);
            m_Height = Math.Max(0, h);
            m_Pixels = new Color[m_Width * m_Height];
        }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
                return Color.clear;
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        // The colour at (u, v) in [0, 1], blended from the four nearest pixels.
        public Color GetPixelBilinear(float u, float v)
        {
            var x = u * m_Width - 0.5f;
            var y = v * m_Height - 0.5f;
            var x0 = Mathf.FloorToInt(x);
            var y0 = Mathf.FloorToInt(y);
            var fx = x - x0;
            var fy = y - y0;
            var bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            var top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        public Color[] GetPixels() => (Color[]) m_Pixels.Clone();

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (var j = 0; j < blockHeight; j++)
                for (var i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = m_Pixels[(y + j) * m_Width + x + i];
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels: the array size does not match the texture.");
            Array.Copy(colors, m_Pixels, colors.Length);
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != m_Pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels32: the array size does not match the texture.");
            for (var i = 0; i < colors.Length; i++)
                m_Pixels[i] = colors[i];
        }

        // Copies a block of the screen into the texture. Nothing is ever drawn here, so the screen is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (var y = 0; y < (int) source.height; y++)
                for (var x = 0; x < (int) source.width; x++)
                    if (destX + x < m_Width && destY + y < m_Height)
                        m_Pixels[(destY + y) * m_Width + destX + x] = Color.black;
        }

        public void Apply()
        {
            // Pixels are used straight from memory; there is no graphics device to upload to.
        }

        public void Apply(bool updateMipmaps)
        {
        }

        internal override void AfterCopy()
        {
            m_Pixels = (Color[]) m_Pixels.Clone();
        }

        // Replaces the contents with a decoded PNG or JPEG image; false if the data can't be decoded.
        public bool LoadImage(byte[] data) => ImageConversion.LoadImage(this, data);

        public byte[] EncodeToPNG() => ImageConversion.EncodeToPNG(this);

        internal void SetDecoded(int w, int h, Color32[] topDownRows)
        {
            Allocate(w, h);
            // Image rows run top-down; texture rows run bottom-up.
            for (var y = 0; y < h; y++)
                for (var x = 0; x < w; x++)
                    m_Pixels[(h - 1 - y) * w + x] = topDownRows[y * w + x];
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
        RGB24 = 3,
        RGBA32 = 4
    }
}
