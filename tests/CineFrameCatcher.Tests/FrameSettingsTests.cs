/*
 * Tests the frame settings window opened from the frame definer: colour, brightness, contrast and
 * gamma steps, rotation and sharpening sliders, saving and loading values, and returning to the
 * definer. Open goes through Definer.Open and the definer's apply button, sets the default values,
 * then presses the load button. The tests press buttons or call scroll handlers by name, then
 * sample pixels of CineFilmFrame.fullyTestedImage and read text boxes and stored project
 * parameters. Each test ends with Definer.Close in a finally block, which also closes the settings
 * window and restores the project settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    public class FrameSettingsTests
    {
        public FrameSettingsTests()
        {
            // Started before the test method is compiled: under Mono that compiling sets up
            // CineFilmFrame, which keeps the main window it meets then, as in the program.
            _ = Ui.Main;
        }

        /// <summary>
        /// Opens the settings from the definer's "apply image adjustment" button, with the
        /// default values loaded.
        /// </summary>
        private static FrameSettings Open(out FrameDefiner fd)
        {
            fd = Definer.Open();
            // The out parameter is copied to a local, because C# lambdas cannot capture out
            // parameters.
            FrameDefiner definer = fd;
            Ui.Run(() => Ui.Field<Button>(definer, "BTNApplyChanges").PerformClick());
            var fs = (FrameSettings)FrameSettings.actInstance;
            Ui.Run(() =>
            {
                // Defaults are set first, and the stored values are then loaded through the
                // button, as a user would load them.
                fs.SetDefaultImageValues();
                Ui.Field<Button>(fs, "BTNGetSaved").PerformClick();
            });
            return fs;
        }

        private static void Press(FrameSettings fs, params string[] buttons)
        {
            // Each button gets its own UI-thread call, in the order given.
            foreach (string b in buttons) { Ui.Run(() => Ui.Field<Button>(fs, b).PerformClick()); }
        }

        private static string Stored(string key)
        {
            return Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS(key));
        }

        /// <summary>A picture pixel right of the film border, in the final tested image.</summary>
        private static Color Picture()
        {
            Bitmap b = CineFilmFrame.fullyTestedImage;
            // For an 800 by 600 image this samples the pixel at (600, 150).
            return b.GetPixel(b.Width * 3 / 4, b.Height / 4);
        }

        [Fact]
        public void ColourBrightnessContrastAndGammaAreShownAndSaved()
        {
            FrameSettings fs = Open(out FrameDefiner fd);
            try
            {
                Color plain = Picture();
                // Pressing +10 then +1 shows 11 and raises red by about 11, with one step of
                // rounding allowed each way; green stays the same.
                Press(fs, "BTNRp10", "BTNRp1");
                Assert.Equal("11", Definer.Text(fs, "TBXRedCorrVal"));
                Assert.InRange(Picture().R - plain.R, 10, 12);
                Assert.Equal(plain.G, Picture().G);

                // Contrast 10 (factor 1.1²) is kept; brightness 50 % halves colour and grey (the
                // white hole) alike, and nothing turns transparent.
                Press(fs, "BTNCp10");
                // Expected contrast result with the factor 1.21: green 200 gives 0.784 - 0.5 =
                // 0.284, times 1.21 is 0.344, plus 0.5 is 0.844, times 255 is about 215.
                int c = (int)(((plain.G / 255.0 - 0.5) * 1.21 + 0.5) * 255.0);
                Assert.InRange(Picture().G, c - 1, c + 1);
                // Typing 60 and pressing -10 gives 50 %, so green should fall to about c / 2,
                // which is 107 for c = 215.
                Ui.Run(() => Ui.Field<TextBox>(fs, "TBXBrightness").Text = "60");
                Press(fs, "BTNBrm10");
                Assert.InRange(Picture().G, c / 2 - 1, c / 2 + 1);
                Bitmap t = CineFilmFrame.fullyTestedImage;
                // The point at 3/64 of the width and half the height is expected near 127, which
                // is half of full white.
                Assert.InRange(t.GetPixel(t.Width * 3 / 64, t.Height / 2).G, 126, 129);

                // Typing 100 and pressing -10 gives 90; the gamma and blue buttons give 1.1 and
                // -10.
                Ui.Run(() => Ui.Field<TextBox>(fs, "TBXBrightness").Text = "100");
                Press(fs, "BTNBrm10", "BTNGap10", "BTNBM10");
                Assert.Equal("90", Definer.Text(fs, "TBXBrightness"));
                Assert.Equal("10", Definer.Text(fs, "TBXContrast"));
                Assert.Equal("1.1", Definer.Text(fs, "TBXGamma"));
                Assert.Equal("-10", Definer.Text(fs, "TBXBlueCorrVal"));
                Assert.Equal(0.9f, CineFilmFrame.brightnessF);

                // Saving writes the values as strings into the project parameters and into the
                // project ini file.
                Press(fs, "BTNSaveValues");
                Assert.Equal("11", Stored("deltaRed"));
                Assert.Equal("-10", Stored("deltaBlue"));
                Assert.Equal("90", Stored("brightness"));
                Assert.Equal("10", Stored("deltaContr"));
                Assert.Equal("1.1", Stored("gammaCorr"));
                Assert.Contains("gammaCorr=1.1;", System.IO.File.ReadAllText(CineFrameCatcher.iniFileProj));

                Color saved = Picture();
                PictureBox preview = Ui.Field<PictureBox>(fs, "PBXColorVerification");
                // A left click on the preview at the same relative point must change the tested
                // image.
                Ui.Run(() => Ui.Call(fs, "PBXColorVerification_MouseClick", preview, new MouseEventArgs(MouseButtons.Left, 1, preview.Width * 3 / 4, preview.Height / 4, 0)));
                Assert.NotEqual(saved, Picture());

                Press(fs, "BTNResetImage");
                // After the reset, the raw frame's red is expected within 20 of the unadjusted
                // picture.
                Assert.InRange(CineFilmFrame.rawBitmap.GetPixel(CineFilmFrame.rawBitmap.Width * 3 / 4, CineFilmFrame.rawBitmap.Height / 4).R - plain.R, -20, 20);
                // The reset values are in force and the frame is not corrected twice.
                Press(fs, "BTNFinalTest");
                Assert.Equal(plain, Picture());
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void ARotationIsSavedAndLoadedAgain()
        {
            FrameSettings fs = Open(out FrameDefiner fd);
            try
            {
                Size frame = CineFilmFrame.fullyTestedImage.Size;
                // The scroll value is in tenths of a degree: -25 shows as "-2,5", with the comma
                // decimal separator this test expects.
                Ui.Run(() => Ui.Call(fs, "HSBRot_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, -25)));
                Assert.Equal("-2,5", Definer.Text(fs, "TBXRotAngle"));
                Press(fs, "BTNSaveValues");
                Assert.Equal("-2,5", Stored("rotValue"));

                // Scrolling back to 0 and then loading the saved values must bring back -2.5.
                Ui.Run(() => Ui.Call(fs, "HSBRot_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0)));
                Press(fs, "BTNGetSaved");
                Assert.Equal(-2.5, CineFilmFrame.rotangle);
                Assert.Equal("-2,5", Definer.Text(fs, "TBXRotAngle"));
                // The turned frame grows so that its corners are kept.
                Assert.True(CineFilmFrame.fullyTestedImage.Width > frame.Width);
                Assert.True(CineFilmFrame.fullyTestedImage.Height > frame.Height);
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void SharpeningRaisesTheContrastAtEdges()
        {
            FrameSettings fs = Open(out FrameDefiner fd);
            try
            {
                // Strength 1 gives the soft reference; it is cloned so that its pixels stay fixed
                // while the next final test renews the shared image.
                Ui.Run(() => Ui.Call(fs, "HSBStrength_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 1)));
                Press(fs, "BTNFinalTest");
                Bitmap soft = (Bitmap)CineFilmFrame.fullyTestedImage.Clone();
                // Radius is shown in tenths and strength in hundredths: 50 shows as "5,0" and 305
                // as "3,05".
                Ui.Run(() => Ui.Call(fs, "HSBRadius_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 50)));
                Ui.Run(() => Ui.Call(fs, "HSBStrength_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 305)));
                Assert.Equal("5,0", Definer.Text(fs, "TBXRadius"));
                Assert.Equal("3,05", Definer.Text(fs, "TBXStrength"));
                Press(fs, "BTNFinalTest");
                Bitmap sharp = CineFilmFrame.fullyTestedImage;

                // Just right of the black film border the picture gets brighter, far from it not.
                int border = BorderEnd(soft), y = soft.Height / 4;
                Assert.True(sharp.GetPixel(border + 1, y).R > soft.GetPixel(border + 1, y).R + 10);
                Assert.Equal(soft.GetPixel(soft.Width * 3 / 4, y), sharp.GetPixel(soft.Width * 3 / 4, y));

                // Saved, changed and loaded again, the sharpening is the saved one.
                Press(fs, "BTNSaveValues");
                Ui.Run(() => Ui.Call(fs, "HSBRadius_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 10)));
                Ui.Run(() => Ui.Call(fs, "HSBStrength_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 1)));
                Press(fs, "BTNGetSaved");
                // After changing the sliders and loading again, the pixel next to the border must
                // equal the saved sharp result.
                Assert.Equal(sharp.GetPixel(border + 1, y), CineFilmFrame.fullyTestedImage.GetPixel(border + 1, y));
            }
            finally { Definer.Close(fd); }
        }

        /// <summary>The first column from the left, in the upper quarter, that is not black.</summary>
        private static int BorderEnd(Bitmap b)
        {
            int x = 0;
            // Walks right along the row at a quarter of the height until red reaches 60.
            while (b.GetPixel(x, b.Height / 4).R < 60) { x++; }
            return x;
        }

        [Fact]
        public void ReturnHandsOnTheTestedImageAndApplyOpensTheSettingsAgain()
        {
            FrameSettings fs = Open(out FrameDefiner fd);
            try
            {
                // The tested image is handed on as changedBitmap, as the same object as
                // approvedImage, and the window is disposed.
                Press(fs, "BTNFinalTest", "BTNRetrun");
                Assert.True(fs.IsDisposed);
                Assert.Same(CineFilmFrame.fullyTestedImage, CineFilmFrame.changedBitmap);
                Assert.Same(FrameSettings.approvedImage, CineFilmFrame.changedBitmap);
                Assert.True(Ui.Run(() => fd.Visible));

                // Applying again creates a new, visible settings window instead of reusing the
                // disposed one.
                Ui.Run(() => Ui.Field<Button>(fd, "BTNApplyChanges").PerformClick());
                Assert.NotSame(fs, FrameSettings.actInstance);
                Assert.True(Ui.Run(() => ((Form)FrameSettings.actInstance).Visible));
            }
            finally { Definer.Close(fd); }
        }
    }
}
