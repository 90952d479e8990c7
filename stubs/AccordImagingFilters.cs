// Stand-in for Accord.Imaging.Filters (not served by any registry here): the four filters the program
// calls (Crop, ResizeBicubic, RotateBicubic, GammaCorrection), with the pixel work done by System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Accord.Imaging.Filters
{
    internal static class FilterHelper
    {
        // Graphics cannot draw into indexed or 16 bpp targets: those results become 24 bpp RGB.
        public static PixelFormat DrawFormat(PixelFormat pf)
        {
            if (pf == PixelFormat.Format32bppArgb || pf == PixelFormat.Format32bppRgb || pf == PixelFormat.Format32bppPArgb)
            {
                return pf;
            }
            return PixelFormat.Format24bppRgb;
        }

        // Draws the source into dst with bicubic sampling; the transform maps source pixels to dst.
        public static void DrawBicubic(Bitmap dst, Bitmap src, Matrix transform)
        {
            using (Graphics g = Graphics.FromImage(dst))
            using (ImageAttributes attr = new ImageAttributes())
            {
                g.Clear(Color.Black);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingMode = CompositingMode.SourceCopy;
                g.Transform = transform;
                // Mirrored edges keep the border pixels from blending with transparent black.
                attr.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, attr);
            }
        }
    }

    /// <summary>Cuts the rectangle out of the image; the part outside the image is left out.</summary>
    public class Crop
    {
        private Rectangle rect;

        public Crop(Rectangle rect)
        {
            this.rect = rect;
        }

        public Bitmap Apply(Bitmap image)
        {
            Rectangle area = Rectangle.Intersect(rect, new Rectangle(0, 0, image.Width, image.Height));
            if (area.Width <= 0 || area.Height <= 0)
            {
                throw new ArgumentException("The crop rectangle lies outside the image.");
            }
            return image.Clone(area, image.PixelFormat);
        }
    }

    /// <summary>Scales the image to the given size with bicubic interpolation.</summary>
    public class ResizeBicubic
    {
        private int newWidth;
        private int newHeight;

        public ResizeBicubic(int newWidth, int newHeight)
        {
            this.newWidth = newWidth;
            this.newHeight = newHeight;
        }

        public Bitmap Apply(Bitmap image)
        {
            Bitmap result = new Bitmap(newWidth, newHeight, FilterHelper.DrawFormat(image.PixelFormat));
            using (Matrix m = new Matrix())
            {
                m.Scale((float)newWidth / image.Width, (float)newHeight / image.Height);
                FilterHelper.DrawBicubic(result, image, m);
            }
            return result;
        }
    }

    /// <summary>
    /// Rotates the image by the angle in degrees, counter-clockwise for a positive angle, about its
    /// centre with bicubic interpolation. With keepSize false the result grows to hold the rotated
    /// corners; uncovered areas are black.
    /// </summary>
    public class RotateBicubic
    {
        private double angle;
        private bool keepSize;

        public RotateBicubic(double angle, bool keepSize)
        {
            this.angle = angle;
            this.keepSize = keepSize;
        }

        public Bitmap Apply(Bitmap image)
        {
            int w = image.Width;
            int h = image.Height;
            if (!keepSize)
            {
                double rad = angle * Math.PI / 180.0;
                double cos = Math.Abs(Math.Cos(rad));
                double sin = Math.Abs(Math.Sin(rad));
                w = (int)Math.Ceiling(image.Width * cos + image.Height * sin - 1e-6);
                h = (int)Math.Ceiling(image.Width * sin + image.Height * cos - 1e-6);
            }
            Bitmap result = new Bitmap(w, h, FilterHelper.DrawFormat(image.PixelFormat));
            using (Matrix m = new Matrix())
            {
                // Applied in reverse order: centre the source at the origin, rotate, move to the
                // middle of the result. With y pointing down, a negative angle turns counter-clockwise.
                m.Translate(w / 2f, h / 2f);
                m.Rotate((float)-angle);
                m.Translate(-image.Width / 2f, -image.Height / 2f);
                FilterHelper.DrawBicubic(result, image, m);
            }
            return result;
        }
    }

    /// <summary>Gamma correction: each colour value v (0..1) becomes v^(1/gamma), so gamma above 1 brightens.</summary>
    public class GammaCorrection
    {
        private double gamma;

        public GammaCorrection(double gamma)
        {
            this.gamma = gamma;
        }

        public void ApplyInPlace(Bitmap image)
        {
            int bpp = Image.GetPixelFormatSize(image.PixelFormat) / 8;
            if (bpp != 3 && bpp != 4)
            {
                throw new ArgumentException("Only 24 and 32 bpp images are supported.");
            }
            byte[] table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                double v = 255.0 * Math.Pow(i / 255.0, 1.0 / gamma);
                table[i] = (byte)Math.Max(0, Math.Min(255, (int)(v + 0.5)));
            }

            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            try
            {
                byte[] row = new byte[image.Width * bpp];
                for (int y = 0; y < image.Height; y++)
                {
                    IntPtr p = data.Scan0 + y * data.Stride;
                    Marshal.Copy(p, row, 0, row.Length);
                    for (int i = 0; i < row.Length; i += bpp)
                    {
                        // B, G, R; the fourth byte (alpha or unused) stays.
                        row[i] = table[row[i]];
                        row[i + 1] = table[row[i + 1]];
                        row[i + 2] = table[row[i + 2]];
                    }
                    Marshal.Copy(row, 0, p, row.Length);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
        }
    }
}
