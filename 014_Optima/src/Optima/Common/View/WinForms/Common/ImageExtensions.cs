/*
 * Builds new bitmaps from an image and leaves the source untouched. It can make copies with faded
 * alpha or shifted brightness through a GDI+ color matrix, a disabled-look copy painted over a
 * background color, and copies stretched to a fixed size or scale.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public static class ImageExtensions
    {
        public static Image CreateBlendedImage(this Image image, float alphaBlend)
        {
            // Only the alpha diagonal differs from identity, so each pixel's alpha is multiplied
            // by alphaBlend: 0.5 makes a fully opaque pixel about half opaque, and 1 keeps the
            // image as it is.
            ColorMatrix colorMatrix = new ColorMatrix(
                                         new float[][] {
                                                        new float[] {1,0,0,0,0},
                                                        new float[] {0,1,0,0,0},
                                                        new float[] {0,0,1,0,0},
                                                        new float[] {0, 0, 0, alphaBlend, 0},
                                                        new float[] {0, 0, 0, 0, 1}}
                                         );
            return CreateImageWithColorMatrix(image, colorMatrix);
        }

        static Image CreateImageWithColorMatrix(Image source, ColorMatrix colorMatrix)
        {
            // A null source passes straight through as null, so callers may chain these extensions
            // on an optional image.
            if (source == null)
            {
                return source;
            }

            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(colorMatrix);
            Image blendedImage = new Bitmap(source.Width, source.Height);
            using (Graphics g = Graphics.FromImage(blendedImage))
            {
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height),
                            0, 0, source.Width, source.Height,
                            GraphicsUnit.Pixel, imageAttributes);
            }

            return blendedImage;
        }

        public static Image CreateColorTransitionImage(this Image image, float value)
        {
            // The last matrix row adds value to red, green and blue on a 0–1 scale, clamped at the
            // ends: 0.2 lifts each channel by about 51 of 255 toward white, and a negative value
            // darkens.
            ColorMatrix colorMatrix = new ColorMatrix(
                                         new float[][] {
                                                        new float[] {1,0,0,0,0},
                                                        new float[] {0,1,0,0,0},
                                                        new float[] {0,0,1,0,0},
                                                        new float[] {0, 0, 0, 1f, 0},
                                                        new float[] {value, value, value, 0, 1}}
                                         );
            return CreateImageWithColorMatrix(image, colorMatrix);
        }

        public static Image CreateDisabledImage(this Image image, Color backColor)
        {
            Bitmap img = new Bitmap(image.Width, image.Height);

            using (Graphics g = Graphics.FromImage(img))
            {
                ControlPaint.DrawImageDisabled(g, image, 0, 0, backColor);
            }

            return img;
        }

        public static Image Resize(this Image img, int width, int height)
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.DrawImage(img, 0, 0, width, height);
            }
            return b;
        }

        public static Image Resize(this Image img, SizeF scale)
        {
            // Sizes are truncated, not rounded: a 33x20 image at scale 0.5 becomes 16x10.
            return Resize(img, (int)(img.Width * scale.Width), (int)(img.Height * scale.Height));
        }
    }
}
