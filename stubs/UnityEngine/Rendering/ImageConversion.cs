// Stand-in for the Unity engine: ImageConversion, reading PNG images into textures and writing textures as PNG.
using System;
using BigGustave;

namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>
        /// Only PNG data is read here, while Unity's LoadImage also reads JPG.
        /// </summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (tex == null || data == null || data.Length == 0)
                return false;
            Png png;
            try {
                png = Png.Open(data, (IChunkVisitor) null);
            }
            catch (Exception e) when (!(e is OutOfMemoryException)) {
                return false;
            }
            var pixels = new Color32[png.Width * png.Height];
            for (var y = 0; y < png.Height; y++)
                for (var x = 0; x < png.Width; x++) {
                    var p = png.GetPixel(x, y);
                    pixels[y * png.Width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            tex.SetDecoded(png.Width, png.Height, pixels);
            return true;
        }

        public static byte[] EncodeToPNG(Texture2D tex)
        {
            var builder = PngBuilder.Create(tex.width, tex.height, true);
            for (var y = 0; y < tex.height; y++)
                for (var x = 0; x < tex.width; x++) {
                    // Texture rows run bottom-up; image rows run top-down.
                    Color32 c = tex.GetPixel(x, tex.height - 1 - y);
                    builder.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, y);
                }
            return builder.Save(new PngBuilder.SaveOptions());
        }
    }
}
