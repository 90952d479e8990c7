using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Threading;
using Accord.Video;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>
    /// Rules the frame definer and catcher rest on: sprocket hole search, dark frames, cropping.
    /// </summary>
    public class CineFilmFrameTests
    {
        public CineFilmFrameTests()
        {
            // Started before the test method is compiled: under Mono that compiling sets up
            // CineFilmFrame, which keeps the main window it meets then, as in the program.
            _ = Ui.Main;
        }

        /// <summary>
        /// A film strip of 400s x 400s pixels: picture grey 180, black border left of 80s, a white
        /// hole 50s wide from holeTop to holeTop + holeHeight; a negative has all values inverted.
        /// </summary>
        private static Bitmap Film(int s, int holeTop, int holeHeight, bool negative = false, bool centreBand = false)
        {
            var bmp = new Bitmap(400 * s, 400 * s, PixelFormat.Format24bppRgb);
            Func<int, Brush> grey = v => new SolidBrush(negative ? Color.FromArgb(255 - v, 255 - v, 255 - v) : Color.FromArgb(v, v, v));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(grey(180), 0, 0, bmp.Width, bmp.Height);
                g.FillRectangle(grey(0), 0, 0, 80 * s, bmp.Height);
                g.FillRectangle(grey(255), 0, holeTop * s, 50 * s, holeHeight * s);
                if (centreBand) { g.FillRectangle(grey(0), 190 * s, 100 * s, 20 * s, 100 * s); }
            }
            return bmp;
        }

        private static T WithThreshold<T>(int threshold, bool toPositive, Func<T> func)
        {
            int before = CineFrameCatcher.actBrightnessThreshold;
            bool toPosBefore = CineFrameCatcher.imgToPos;
            CineFrameCatcher.actBrightnessThreshold = threshold;
            CineFrameCatcher.imgToPos = toPositive;
            try { return func(); }
            finally
            {
                CineFrameCatcher.actBrightnessThreshold = before;
                CineFrameCatcher.imgToPos = toPosBefore;
            }
        }

        [Theory]
        [InlineData("S8", 'H', 300, 150, false, 50)]   // S8 looks at mid-height, whatever row is asked for
        [InlineData("S8", 'H', 300, 150, true, 50)]
        [InlineData("N8", 'H', 300, 150, false, 0)]    // N8 and 16 look at the asked row: no hole there
        [InlineData("16", 'H', 160, 150, false, 50)]
        [InlineData("95", 'H', 160, 150, false, 25)]   // 9.5 mm: middle of the first bright run
        [InlineData("S8", 'V', 0, 150, false, 200)]    // centre of the hole
        [InlineData("S8", 'V', 0, 150, true, 200)]
        [InlineData("S8", 'V', 0, 350, false, 0)]     // the hole runs off the bottom: none found
        [InlineData("S8", 'V', 0, 397, false, 0)]     // a hole starting in the last rows: none found
        [InlineData("16", 'V', 0, 20, false, 70)]
        [InlineData("95", 'V', 0, 150, false, 50)]     // 9.5 mm: the strip in the middle of the frame
        [InlineData("S8", 'X', 0, 150, false, 0)]
        public void TheSprocketHoleIsFoundAlongAStrip(string film, char dir, int row, int holeTop, bool negative, int expected)
        {
            Bitmap bmp = Film(1, holeTop, 100, negative, film == "95");
            Assert.Equal(expected, WithThreshold(128, negative, () => CineFilmFrame.EvaluateHoleParameters(ref bmp, film, dir, row)));
        }

        [Theory]
        [InlineData(false, "001", "00\0")]
        [InlineData(true, "011", "01\0")]
        public void PixelsAreBrightAboveTheThresholdOrItsInverseForNegatives(bool toPositive, string rows, string columns)
        {
            var bmp = new Bitmap(3, 3);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int v = new[] { 50, 120, 200 }[j];
                    bmp.SetPixel(i, j, Color.FromArgb(v, v, v));
                }
            }
            Assert.Equal(rows, WithThreshold(150, toPositive, () => CineFilmFrame.GetPixelY(bmp)));
            bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            Assert.Equal(columns, WithThreshold(150, toPositive, () => CineFilmFrame.GetPixelX(bmp)));
        }

        [Theory]
        [InlineData("0000000", -1, -999)]
        [InlineData("0001111", -1, -999)]
        [InlineData("1100000000111", 4, -999)]       // dark then light: half the dark run
        [InlineData("0011111111000", 0, -999)]       // light then dark
        [InlineData("110000111100", 2, 16)]          // three changes: first pair
        [InlineData("001100000011", 3, 14)]          // three changes: second pair
        [InlineData("0011000000110000", 4, -6)]      // four changes: inner and outer pair averaged
        [InlineData("1100110011", 0, -6)]
        [InlineData("010101", 0, -999)]              // five changes
        public void TheImageCentreComesFromTheChangesAlongTheRows(string rows, int expected, int holeCenter)
        {
            CineFilmFrame.yHoleCenter = -999;
            Assert.Equal(expected, CineFilmFrame.EvaluateImageCenterY(rows));
            Assert.Equal(holeCenter, CineFilmFrame.yHoleCenter);
        }

        /// <summary>
        /// Hands one frame to the program's grabber instead of the camera's, and grabs it through
        /// CineFilmFrame.GetVideoFrame for the given film type.
        /// </summary>
        private static ImgRetParm Grab(Bitmap frame, string film, out int threshold)
        {
            Definer.SelectCamera();
            FrameGrabber grabber = FrameGrabber.actInstance;
            var handler = (NewFrameEventHandler)Delegate.CreateDelegate(typeof(NewFrameEventHandler), grabber, "Video_NewFrame");
            string movieType = CineFrameCatcher.movieType;
            int before = CineFrameCatcher.actBrightnessThreshold;
            grabber.actVideoSource.NewFrame -= handler;
            try
            {
                Thread.Sleep(200);
                FrameGrabber.actGrabbedBitmap = frame;
                CineFrameCatcher.movieType = film;
                ImgRetParm result = Ui.Run(() => CineFilmFrame.GetVideoFrame(film, true, true));
                threshold = CineFrameCatcher.actBrightnessThreshold;
                return result;
            }
            finally
            {
                CineFrameCatcher.movieType = movieType;
                CineFrameCatcher.actBrightnessThreshold = before;
                grabber.actVideoSource.NewFrame += handler;
            }
        }

        [Fact]
        public void ADarkFrameIsReplacedByTheWarningImage()
        {
            var dark = new Bitmap(1600, 1200, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(dark)) { g.Clear(Color.FromArgb(40, 40, 40)); }
            ImgRetParm result = Grab(dark, "S8", out int threshold);
            Assert.Equal(1, result.GetDarkVal());
            var warning = (Bitmap)typeof(CineFrameCatcher).Assembly.GetType("CineFrameCatcher.Properties.Resources")
                .GetProperty("NoImageWarning", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Equal(warning.Size, result.GetBitmap().Size);
            Assert.Equal(0, CineFilmFrame.yHoleCenter);
            Assert.Equal(0, CineFilmFrame.xLeftBorder);
        }

        [Theory]
        [InlineData("S8", 140)]   // walks along the middle row
        [InlineData("N8", 90)]    // along row 10
        [InlineData("95", 190)]   // down the middle column
        public void TheBrightnessThresholdIsTakenFromTheFirstSamplesOfABrightFrame(string film, int threshold)
        {
            var frame = new Bitmap(1600, 1200, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.FromArgb(200, 200, 200));
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 100, 100)), 0, 0, 400, 21);
                g.FillRectangle(new SolidBrush(Color.FromArgb(150, 150, 150)), 0, 21, 21, 1179);
            }
            ImgRetParm result = Grab(frame, film, out int found);
            Assert.Equal(0, result.GetDarkVal());
            Assert.Equal(threshold, found);
        }

        [Theory]
        [InlineData("S8", 300, 150)]
        [InlineData("N8", 300, 200)]   // below the top quarter: not taken, frame middle instead
        [InlineData("N8", 100, 50)]
        public void AGrabbedFrameGivesTheHoleCentreAndLeftBorder(string film, int holeHeight, int centre)
        {
            ImgRetParm result = Grab(Film(4, 0, holeHeight), film, out int threshold);
            Assert.Equal(0, result.GetDarkVal());
            Assert.Equal(centre * 4, CineFilmFrame.yHoleCenter);
            Assert.Equal(50 * 4, CineFilmFrame.xLeftBorder);
        }

        [Fact]
        public void TrimmingCutsTheAreaShiftedByTheImageCorrection()
        {
            var bmp = new Bitmap(100, 80, PixelFormat.Format24bppRgb);
            bmp.SetPixel(10, 25, Color.Red);
            int correction = CineFilmFrame.yImageCorrection;
            CineFilmFrame.yImageCorrection = 5;
            try
            {
                Bitmap cut = AuxiliaryFunctions.TrimBitmap(bmp, new Rectangle(10, 20, 30, 40));
                Assert.Equal(new Size(30, 40), cut.Size);
                Assert.Equal(Color.Red.ToArgb(), cut.GetPixel(0, 0).ToArgb());
            }
            finally { CineFilmFrame.yImageCorrection = correction; }
        }
    }
}
