/*
 * Turns a captured texture into a square PNG file. Crop rescales the image to 750 pixels wide with
 * ScaleTexture, cuts a square with the rectangle-based CropTexture, and writes the result to a
 * path from the asset storage helper. All pixel work runs on the CPU through GetPixels/SetPixels
 * and ends with Apply. The integer CropTexture overload instead resamples a whole texture in
 * place, using bilinear weights from ColorLerpUnclamped. Rectangle positions use Unity's
 * bottom-left texture origin.
 */
using UnityEngine;
using System.IO;

namespace Avatar
{
    public static class AvatarCaptureUtility
    {
        public static string Crop(Texture2D texture2D, string fileName)
        {
            // Keeps the aspect ratio at width 750, so a 1500x2000 source becomes 750x1000.
            var texture = ScaleTexture(texture2D, 750, (int) (texture2D.height * 750.0f/texture2D.width));
            var height = (int) (texture.height * 0.3215892f);
            // Custom mode converts from the top edge, so this puts the square's top 120 pixels
            // below the image top.
            var y = 120;
            // With the 750x1000 example the side is 321 and x is (750-321)/2 = 214. Custom mode
            // counts x from the right edge, so the square starts at column 215, roughly centered.
            var x = (texture.width - height) / 2;
            var cropped = CropTexture(texture, new Vector2(height, height),
                CropOptions.Custom, x, y);
            
            var asset = DownloadPlugin.Utils.AssetStorageHelper.FindAnimCaptureDir(fileName);
            // WriteAllBytes replaces any file already at that path, and the returned path is the
            // one written.
            File.WriteAllBytes(asset, cropped.EncodeToPNG());
            return asset;
        }

        public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            var result = new Texture2D(targetWidth, targetHeight, source.format, false);
            for (var i = 0; i < result.height; ++i)
            {
                for (var j = 0; j < result.width; ++j)
                {
                    // The normalized coordinates j/width and i/height make each target pixel read
                    // the source at its lower-left corner rather than its center, and they work
                    // for scaling up or down.
                    var newColor = source.GetPixelBilinear((float) j / result.width, (float) i / result.height);
                    result.SetPixel(j, i, newColor);
                }
            }

            result.Apply();
            return result;
        }

        private static Texture2D LoadImage(string resPath)
        {
            var sourceTex = new Texture2D(2, 2); //传入参数太高，对显存不好
            // LoadImage replaces the 2x2 size with the decoded image's dimensions.
            sourceTex.LoadImage(File.ReadAllBytes(resPath));
            return sourceTex;
        }

        /// <summary>
        /// Resamples the entire texture to width x height, not a sub-rectangle, and returns the
        /// same object after resizing it in place.
        /// </summary>
        public static Texture2D CropTexture(Texture2D texture, int width, int height)
        {
            Color[] pixels = texture.GetPixels(); //记录传入texture的的全部像素的颜色
            Color[] targetPixels = new Color[width * height];

            // px is (texture.width - 1) / width, so x * px stays below texture.width - 1 and
            // pointx + 1 stays a valid column. For example, 101 source columns resampled to 50
            // gives px = 2, and the last target pixel blends columns 98 and 99.
            float px = 1.0f / ((float) width / (float) (texture.width - 1)); //计算映射关系，将我们之后循环里传入的width与height，按照比例换算里对越原图中的像素点的索引。
            float py = 1.0f / ((float) height / (float) (texture.height - 1));

            for (var y = 0; y < height; y++)
            {
                int pointy = (int) Mathf.Floor(y * py); //计算对应索引上下两行的索引，记录下来
                int pointyIdx = pointy * texture.width;
                int pointyPlus1Idx = (pointy + 1) * texture.width;
                int baseIndex = y * width; //记录我们正在处理的行

                for (var x = 0; x < width; x++) //对于每一行，横向处理
                {
                    int pointx = (int) Mathf.Floor(x * px); //实现参考上方
                    float xPixelLength = (x * px) - pointx; //叫xPixelLength，因为该数的定义对于对于目标图像贴入点来说，的确是横向的距离，而不是相似三角形对应数值

                    //一维插值,这边是纯横向插值。用上下行同水平的四个像素，插出两个横向的点
                    //随后用两个颜色之间的线性插值，插出一个在垂线上的点
                    targetPixels[baseIndex + x] = ColorLerpUnclamped(ColorLerpUnclamped(pixels[pointyIdx + pointx], pixels[pointyIdx + pointx + 1], xPixelLength),
                        ColorLerpUnclamped(pixels[pointyPlus1Idx + pointx], pixels[pointyPlus1Idx + pointx + 1], xPixelLength), (y * py) - pointy);
                }
            }

            // Resize leaves the old contents undefined, which is why every source pixel was read
            // into pixels first.
            texture.Resize(width, height);
            texture.SetPixels(targetPixels);
            texture.Apply();

            pixels = null;
            targetPixels = null;
            return texture;
        }

        /// <summary>
        /// Interpolates each channel linearly, alpha included, with no clamp on value. Callers here
        /// pass fractions in [0, 1).
        /// </summary>
        private static Color ColorLerpUnclamped(Color color1, Color color2, float value)
        {
            return new Color(color1.r + (color2.r - color1.r) * value,
                color1.g + (color2.g - color1.g) * value,
                color1.b + (color2.b - color1.b) * value,
                color1.a + (color2.a - color1.a) * value);
        }

        /// <summary>
        /// Copies a crop.x by crop.y block into a new texture. When the block does not fit, the
        /// input texture itself comes back, so callers may receive either object.
        /// </summary>
        public static Texture2D CropTexture(Texture2D texture, Vector2 crop,
            CropOptions options = CropOptions.Center, int x = 0, int y = 0)
        {
            if (crop.x < 0 || crop.y < 0)
            {
                return texture;
            }

            Rect rect = new Rect();
            Texture2D newTexture = new Texture2D((int) crop.x, (int) crop.y);
            // A zero dimension skips the copy and returns the new, unfilled texture.
            if (crop.x != 0 && crop.y != 0)
            {
                rect.x = 0;
                rect.y = 0;
                rect.width = crop.x;
                rect.height = crop.y;

                // An option with no case here keeps the origin at the bottom-left corner (0, 0).
                switch (options)
                {
                    case CropOptions.Center:
                        rect.x = (texture.width - crop.x) / 2;
                        rect.y = (texture.height - crop.y) / 2;
                        break;

                    case CropOptions.TopLeft:
                        rect.y = texture.height - crop.y;
                        break;

                    case CropOptions.TopRight:
                        rect.x = texture.width - crop.x;
                        rect.y = texture.height - crop.y;
                        break;

                    case CropOptions.BottomRight:
                        rect.x = texture.width - crop.x;
                        break;

                    case CropOptions.Custom:
                        // For a 750x1000 texture, a 321 square, x 214 and y 120, the origin is
                        // (215, 559), so the square's top row sits 120 below the top.
                        var tempX = texture.width - crop.x - x;
                        var tempY = texture.height - crop.y - y;
                        rect.x = tempX > texture.width ? 0 : tempX;
                        rect.y = tempY > texture.height ? 0 : tempY;
                        break;
                }

                // A rectangle reaching outside the texture returns the input unchanged.
                if (texture.width < rect.x + crop.x || texture.height < rect.y + crop.y ||
                    rect.x > texture.width || rect.y > texture.height ||
                    rect.x < 0 || rect.y < 0 || crop.x < 0 || crop.y < 0)
                {
                    return texture;
                }

                newTexture.SetPixels(
                    texture.GetPixels(Mathf.FloorToInt(rect.x), Mathf.FloorToInt(rect.y), Mathf.FloorToInt(rect.width),
                        Mathf.FloorToInt(rect.height)));
                // Apply uploads the copied pixels to the GPU copy of the texture.
                newTexture.Apply();
            }

            return newTexture;
        }
    }
}
