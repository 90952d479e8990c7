// Stand-in for OSGeo.GDAL (not served by any registry here): Gdal, Driver, Dataset and DataType as
// CineFilmFrame.DoWhiteBalance calls them. Ten drivers: MEM (a dataset whose bands are memory the
// caller owns, or its own arrays) and nine that write 8-bit bands to files through CreateCopy,
// the picture formats through System.Drawing, the raw and text formats directly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace OSGeo.GDAL
{
    public enum DataType
    {
        GDT_Byte = 1
    }

    public static class Gdal
    {
        private static readonly List<Driver> drivers = new List<Driver>();

        /// <summary>
        /// In this stub, only ten drivers are registered. Real GDAL registers every driver it was
        /// built with, so other short names give null from GetDriverByName here.
        /// </summary>
        public static void AllRegister()
        {
            if (drivers.Count > 0) { return; }
            drivers.Add(new Driver("MEM", "In Memory Raster", null));
            drivers.Add(new Driver("GTiff", "GeoTIFF", (f, ds) => Driver.WriteImage(f, ds, ImageFormat.Tiff)));
            drivers.Add(new Driver("PNG", "Portable Network Graphics", (f, ds) => Driver.WriteImage(f, ds, ImageFormat.Png)));
            drivers.Add(new Driver("JPEG", "JPEG JFIF", (f, ds) => Driver.WriteImage(f, ds, ImageFormat.Jpeg)));
            drivers.Add(new Driver("BMP", "MS Windows Device Independent Bitmap", (f, ds) => Driver.WriteImage(f, ds, ImageFormat.Bmp)));
            drivers.Add(new Driver("GIF", "Graphics Interchange Format (.gif)", (f, ds) => Driver.WriteImage(f, ds, ImageFormat.Gif)));
            drivers.Add(new Driver("PNM", "Portable Pixmap Format (netpbm)", Driver.WritePnm));
            drivers.Add(new Driver("ENVI", "ENVI .hdr Labelled", (f, ds) => Driver.WriteRawWithHeader(f, ds, true)));
            drivers.Add(new Driver("EHdr", "ESRI .hdr Labelled", (f, ds) => Driver.WriteRawWithHeader(f, ds, false)));
            drivers.Add(new Driver("AAIGrid", "Arc/Info ASCII Grid", Driver.WriteAsciiGrid));
        }

        public static Driver GetDriver(int index)
        {
            return index >= 0 && index < drivers.Count ? drivers[index] : null;
        }

        public static Driver GetDriverByName(string name)
        {
            return drivers.Find(d => string.Equals(d.ShortName, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Driver
    {
        private readonly Action<string, Dataset> writer;

        public string ShortName { get; private set; }
        public string LongName { get; private set; }

        internal Driver(string shortName, string longName, Action<string, Dataset> writer)
        {
            ShortName = shortName;
            LongName = longName;
            this.writer = writer;
        }

        /// <summary>Only MEM creates datasets; the name and options are not used.</summary>
        public Dataset Create(string name, int xSize, int ySize, int bands, DataType eType, string[] options)
        {
            // Every driver except MEM throws here. In real GDAL, drivers such as GTiff, ENVI and
            // EHdr also support Create.
            if (ShortName != "MEM")
            {
                throw new NotSupportedException(ShortName + " does not support Create.");
            }
            Dataset ds = new Dataset(xSize, ySize);
            for (int i = 0; i < bands; i++) { ds.AddBand(eType, null); }
            return ds;
        }

        /// <summary>Writes the bands of the dataset to the file; options and progress are not used.</summary>
        public void CreateCopy(string name, Dataset src, int strict, string[] options, object progress, object progressData)
        {
            // The strict flag, creation options such as compression or JPEG quality, and the
            // progress callback are all ignored. Real GDAL honours them. The GDAL C# binding also
            // returns the new Dataset, while this stub returns nothing.
            if (writer == null)
            {
                throw new NotSupportedException(ShortName + " does not write files.");
            }
            if (src.Bands.Count == 0)
            {
                throw new ArgumentException(ShortName + ": a dataset with no bands cannot be written.");
            }
            writer(name, src);
        }

        // One band is written as grey, three as RGB, four as RGB with alpha.
        internal static void WriteImage(string name, Dataset ds, ImageFormat format)
        {
            int n = ds.Bands.Count;
            // GTiff is limited to 1, 3 or 4 bands here, whereas real GTiff writes any band count.
            if (n != 1 && n != 3 && n != 4)
            {
                throw new NotSupportedException(n + " bands cannot be written as an image.");
            }
            int w = ds.Width, h = ds.Height;
            byte[][] b = new byte[n][];
            for (int i = 0; i < n; i++) { b[i] = ds.ReadBand(i); }
            // A one-band dataset is saved as 24-bit RGB with three equal channels. Real GDAL
            // writes it as a single grey channel, for example a greyscale PNG.
            PixelFormat pf = n == 4 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
            int bpp = n == 4 ? 4 : 3;
            using (Bitmap bmp = new Bitmap(w, h, pf))
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, pf);
                byte[] row = new byte[w * bpp];
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        int s = y * w + x;
                        int d = x * bpp;
                        row[d + 2] = b[0][s];
                        row[d + 1] = n == 1 ? b[0][s] : b[1][s];
                        row[d] = n == 1 ? b[0][s] : b[2][s];
                        if (n == 4) { row[d + 3] = b[3][s]; }
                    }
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }
                bmp.UnlockBits(data);
                bmp.Save(name, format);
            }
        }

        // Binary PGM for one band, PPM for three.
        internal static void WritePnm(string name, Dataset ds)
        {
            int n = ds.Bands.Count;
            if (n != 1 && n != 3)
            {
                throw new NotSupportedException("PNM holds one or three bands.");
            }
            int w = ds.Width, h = ds.Height;
            byte[][] b = new byte[n][];
            for (int i = 0; i < n; i++) { b[i] = ds.ReadBand(i); }
            using (FileStream fs = File.Create(name))
            {
                byte[] head = Encoding.ASCII.GetBytes((n == 1 ? "P5" : "P6") + "\n" + w + " " + h + "\n255\n");
                fs.Write(head, 0, head.Length);
                byte[] body = new byte[w * h * n];
                for (int s = 0; s < w * h; s++)
                {
                    for (int i = 0; i < n; i++) { body[s * n + i] = b[i][s]; }
                }
                fs.Write(body, 0, body.Length);
            }
        }

        // ENVI: bands one after another (BSQ); ESRI: band-interleaved rows (BIL); both with a .hdr.
        internal static void WriteRawWithHeader(string name, Dataset ds, bool envi)
        {
            int n = ds.Bands.Count, w = ds.Width, h = ds.Height;
            byte[][] b = new byte[n][];
            for (int i = 0; i < n; i++) { b[i] = ds.ReadBand(i); }
            byte[] body = new byte[w * h * n];
            for (int i = 0; i < n; i++)
            {
                for (int y = 0; y < h; y++)
                {
                    int d = envi ? (i * h + y) * w : (y * n + i) * w;
                    Array.Copy(b[i], y * w, body, d, w);
                }
            }
            File.WriteAllBytes(name, body);
            string header = envi
                ? "ENVI\nsamples = " + w + "\nlines = " + h + "\nbands = " + n + "\nheader offset = 0\nfile type = ENVI Standard\ndata type = 1\ninterleave = bsq\nbyte order = 0\n"
                : "BYTEORDER I\nLAYOUT BIL\nNROWS " + h + "\nNCOLS " + w + "\nNBANDS " + n + "\nNBITS 8\nBANDROWBYTES " + w + "\nTOTALROWBYTES " + (w * n) + "\n";
            File.WriteAllText(Path.ChangeExtension(name, ".hdr"), header);
        }

        // A text grid of the first band, rows from the top.
        internal static void WriteAsciiGrid(string name, Dataset ds)
        {
            int w = ds.Width, h = ds.Height;
            byte[] b = ds.ReadBand(0);
            StringBuilder sb = new StringBuilder();
            sb.Append("ncols        " + w + "\nnrows        " + h + "\nxllcorner    0\nyllcorner    0\ncellsize     1\n");
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    if (x > 0) { sb.Append(' '); }
                    sb.Append(b[y * w + x].ToString(CultureInfo.InvariantCulture));
                }
                sb.Append('\n');
            }
            File.WriteAllText(name, sb.ToString());
        }
    }

    public class Dataset
    {
        internal class Band
        {
            public IntPtr Pointer;
            public long PixelOffset;
            public long LineOffset;
            public byte[] Own;
        }

        internal readonly int Width;
        internal readonly int Height;
        private readonly List<Band> bands = new List<Band>();

        internal Dataset(int width, int height)
        {
            Width = width;
            Height = height;
        }

        internal IList<Band> Bands { get { return bands; } }

        /// <summary>
        /// Adds an 8-bit band. With DATAPOINTER=address the band reads the caller's memory at that
        /// address, PIXELOFFSET bytes from one pixel to the next (default 1) and LINEOFFSET bytes
        /// from one row to the next (default width * PIXELOFFSET); without it the band has its own
        /// zeroed memory.
        /// </summary>
        public void AddBand(DataType eType, string[] options)
        {
            // eType is ignored, so every band is 8-bit and PIXELOFFSET defaults to 1. Real GDAL
            // stores the given data type, and its default pixel offset is that type's size.
            Band band = new Band { PixelOffset = 1 };
            long pointer = 0;
            long lineOffset = 0;
            foreach (string opt in options ?? new string[0])
            {
                int eq = opt.IndexOf('=');
                if (eq < 0) { continue; }
                string key = opt.Substring(0, eq).Trim().ToUpperInvariant();
                long value = long.Parse(opt.Substring(eq + 1).Trim(), CultureInfo.InvariantCulture);
                if (key == "DATAPOINTER") { pointer = value; }
                if (key == "PIXELOFFSET") { band.PixelOffset = value; }
                if (key == "LINEOFFSET") { lineOffset = value; }
            }
            band.LineOffset = lineOffset != 0 ? lineOffset : Width * band.PixelOffset;
            if (pointer != 0) { band.Pointer = new IntPtr(pointer); }
            else { band.Own = new byte[Width * Height]; }
            bands.Add(band);
        }

        // The band's pixels, row after row, one byte each.
        internal byte[] ReadBand(int index)
        {
            Band band = bands[index];
            if (band.Own != null) { return (byte[])band.Own.Clone(); }
            byte[] result = new byte[Width * Height];
            byte[] row = new byte[(Width - 1) * band.PixelOffset + 1];
            for (int y = 0; y < Height; y++)
            {
                Marshal.Copy(new IntPtr(band.Pointer.ToInt64() + y * band.LineOffset), row, 0, row.Length);
                for (int x = 0; x < Width; x++) { result[y * Width + x] = row[x * band.PixelOffset]; }
            }
            return result;
        }
    }
}
