using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CineFrameCatcher
{
    /// <summary>
    /// White balance by the grey-world rule: the mean of red, green and blue over the whole frame
    /// is taken as grey, and each channel is scaled so that its mean meets the mean of the three.
    /// </summary>
    public class WhiteBalance
    {
        /// <summary>
        /// Reads the image in inFile (a TIFF written by CineFilmFrame.SaveAsTIFFImage), balances it
        /// and writes it as a 24 bpp TIFF to outFile. A missing or unreadable inFile throws.
        /// </summary>
        public void AplyWhiteBalance(string inFile, string outFile)
        {
            Bitmap rgb24;
            // The file is closed again before anything is written, so outFile may equal inFile.
            using (Bitmap source = new Bitmap(inFile))
            {
                rgb24 = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
                using (Graphics gr = Graphics.FromImage(rgb24))
                    gr.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
            }

            using (rgb24)
            {
                int width = rgb24.Width;
                int height = rgb24.Height;
                BitmapData data = rgb24.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                byte[] bytes = new byte[data.Stride * height];
                Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);

                // GDI+ keeps each pixel as B, G, R.
                double[] sum = new double[3];
                for (int y = 0; y < height; y++)
                {
                    int rowStart = y * data.Stride;
                    for (int x = 0; x < width * 3; x += 3)
                    {
                        sum[0] += bytes[rowStart + x];
                        sum[1] += bytes[rowStart + x + 1];
                        sum[2] += bytes[rowStart + x + 2];
                    }
                }
                double grey = (sum[0] + sum[1] + sum[2]) / 3.0;
                byte[][] table = new byte[3][];
                for (int c = 0; c < 3; c++)
                {
                    // A channel that is zero everywhere stays zero.
                    double factor = sum[c] > 0 ? grey / sum[c] : 1.0;
                    table[c] = new byte[256];
                    for (int v = 0; v < 256; v++)
                    {
                        table[c][v] = (byte)Math.Min(255, (int)(v * factor + 0.5));
                    }
                }
                for (int y = 0; y < height; y++)
                {
                    int rowStart = y * data.Stride;
                    for (int x = 0; x < width * 3; x += 3)
                    {
                        bytes[rowStart + x] = table[0][bytes[rowStart + x]];
                        bytes[rowStart + x + 1] = table[1][bytes[rowStart + x + 1]];
                        bytes[rowStart + x + 2] = table[2][bytes[rowStart + x + 2]];
                    }
                }
                Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
                rgb24.UnlockBits(data);

                rgb24.Save(outFile, ImageFormat.Tiff);
            }
        }
    }
}
