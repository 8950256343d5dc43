// Stand-in for the Unity-only ZXing.BarcodeWriter / ZXing.BarcodeReader (Color32 pixels): thin adapters over the ZXing.Net package, written from the callers in src/.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    /// <summary>Writes a barcode as Color32 pixels (black on white), row after row.</summary>
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }

        private class Color32Renderer : IBarcodeRenderer<Color32[]>
        {
            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
            {
                return Render(matrix, format, content, null);
            }

            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
            {
                var black = new Color32(0, 0, 0, 255);
                var white = new Color32(255, 255, 255, 255);
                var pixels = new Color32[matrix.Width * matrix.Height];
                for (int y = 0; y < matrix.Height; y++)
                {
                    for (int x = 0; x < matrix.Width; x++)
                    {
                        pixels[y * matrix.Width + x] = matrix[x, y] ? black : white;
                    }
                }
                return pixels;
            }
        }
    }

    /// <summary>Reads a barcode from Color32 pixels, row after row.</summary>
    public class BarcodeReader : BarcodeReaderGeneric
    {
        public Result Decode(Color32[] pixels, int width, int height)
        {
            var bytes = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                bytes[i * 4] = pixels[i].r;
                bytes[i * 4 + 1] = pixels[i].g;
                bytes[i * 4 + 2] = pixels[i].b;
                bytes[i * 4 + 3] = pixels[i].a;
            }
            return Decode(new RGBLuminanceSource(bytes, width, height, RGBLuminanceSource.BitmapFormat.RGBA32));
        }
    }
}
