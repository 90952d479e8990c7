/*
 * Drives the frame definer window through the main window's controls, doing each UI step on the UI
 * thread through Ui.Run. The static Definer helper picks the capture device once per main window.
 * It then opens the definer with film type S8 freshly ticked and the stored frame area blanked,
 * keeping the project's parameter string so that Close can write it back and save it. Each test
 * opens the definer with Definer.Open and closes it with Definer.Close in a finally block. In
 * between, the tests simulate mouse clicks, spin boxes, check boxes and buttons. They then read
 * project parameters, static fields of CineFilmFrame and CineFrameCatcher, control texts and the
 * project ini file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Accord.Video.DirectShow;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>
    /// The camera chosen once per main window (device dialog answered with OK), and the frame
    /// definer opened as the user does it: film type S8 ticked, "Framedefinition" clicked.
    /// </summary>
    internal static class Definer
    {
        /// <summary>
        /// Main window on which the device dialog was last accepted; together with
        /// FrameGrabber.actInstance it lets repeated calls skip the dialog.
        /// </summary>
        private static CineFrameCatcher selectedOn;
        /// <summary>
        /// Parameter string taken by Open before the frame area is blanked, and written back and
        /// saved by Close; a second Open before a Close replaces it.
        /// </summary>
        private static string savedSettings;

        public static void SelectCamera()
        {
            CineFrameCatcher main = Ui.Main;
            // A new main window, or a missing grabber instance, makes the device dialog run again.
            if (selectedOn == main && FrameGrabber.actInstance != null) { return; }
            Func<Form, bool> previous = Ui.OnDialog;
            // Chains onto the current dialog handler: the device dialog is accepted through its
            // AcceptButton and reported as handled, while any other form goes to the previous
            // handler, or counts as not handled if there is none.
            Ui.OnDialog = f =>
            {
                if (f is VideoCaptureDeviceForm) { ((Button)f.AcceptButton).PerformClick(); return true; }
                return previous != null && previous(f);
            };
            // The finally block puts the previous handler back even if the click throws, so later
            // dialogs are not accepted automatically.
            try { Ui.Run(() => Ui.Field<Button>(main, "BtnSelectDevice").PerformClick()); }
            finally { Ui.OnDialog = previous; }
            // Recorded only after the click returned without an exception.
            selectedOn = main;
        }

        /// <summary>
        /// Opens a new definer on a project without a stored frame area; Close gives the project
        /// its settings back.
        /// </summary>
        public static FrameDefiner Open()
        {
            SelectCamera();
            CineFrameCatcher main = Ui.Main;
            Ui.Run(() =>
            {
                CheckBox s8 = Ui.Field<CheckBox>(main, "CbxS8");
                // Unticking first makes setting Checked a real change, so the S8 handling runs
                // even when the box was already ticked.
                s8.Checked = false;
                s8.Checked = true;
                // The snapshot is taken after S8 is applied and before the area keys are cleared,
                // so Close brings back the project's stored frame area.
                savedSettings = CineFrameCatcher.theProjParms.GetProjParmString();
                // Clears the extraction and definition rectangles and the upper-left point, so
                // that the definer starts with no area marked.
                CineFrameCatcher.theProjParms.SetProjParmR("extrRect", Rectangle.Empty);
                CineFrameCatcher.theProjParms.SetProjParmR("definRect", Rectangle.Empty);
                CineFrameCatcher.theProjParms.SetProjParmI("ulPointX", 0);
                CineFrameCatcher.theProjParms.SetProjParmI("ulPointY", 0);
                main.BtnDefineFrame.PerformClick();
            });
            // The click sets this static reference, and the tests use it for the new definer.
            return CineFrameCatcher.theFrameDefiner;
        }

        /// <summary>Closes an open settings window and leaves the definer by its own button.</summary>
        public static void Close(FrameDefiner fd)
        {
            Ui.Run(() =>
            {
                // Any settings window opened from the definer is closed before the definer quits.
                if (fd.theFrameSettings != null) { fd.theFrameSettings.Close(); }
                fd.BtnQuit.PerformClick();
                // Restoring after the quit click replaces anything stored while leaving with the
                // snapshot from Open; SaveProjParms then writes it to the project file.
                CineFrameCatcher.theProjParms.SetProjParmString(savedSettings);
                CineFrameCatcher.theProjParms.SaveProjParms();
            });
        }

        public static void Click(FrameDefiner fd, MouseButtons button, int x, int y)
        {
            // Calls the private click handler by name with picture-box coordinates, one click and
            // no wheel delta, without real mouse input.
            Ui.Run(() => Ui.Call(fd, "PBxFrame_MouseClick", fd.PBXFrame, new MouseEventArgs(button, 1, x, y, 0)));
        }

        /// <summary>Capture pixels per picture-box pixel.</summary>
        public static double Ratio(FrameDefiner fd)
        {
            // Converts picture-box positions to capture pixels: a 1280-wide capture shown in a
            // 640-wide box gives 2.0.
            return Ui.Run(() => (double)CineFrameCatcher.captureSize.Width / fd.PBXFrame.Width);
        }

        public static Rectangle Stored(string key)
        {
            return Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmR(key));
        }

        public static string Text(Control owner, string name)
        {
            return Ui.Run(() => Ui.Field<Control>(owner, name).Text);
        }
    }

    public class FrameDefinerTests
    {
        public FrameDefinerTests()
        {
            // Started before the test method is compiled: under Mono that compiling sets up
            // CineFilmFrame, which keeps the main window it meets then, as in the program.
            _ = Ui.Main;
        }

        [Fact]
        public void MarkingTheCornersWithTheMouseStoresTheFrameArea()
        {
            // The original values are read first so that the finally block can put them back.
            string threshold = Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("shTreshold"));
            string brightness = Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("brightness"));
            Ui.Run(() =>
            {
                CineFrameCatcher.theProjParms.SetProjParmS("shTreshold", "5");
                CineFrameCatcher.theProjParms.SetProjParmS("brightness", "50");   // 50 %, as the settings window stores it
            });
            FrameDefiner fd = Definer.Open();
            try
            {
                // Opening the definer loads these parameters: "5" becomes threshold 5 and "50"
                // becomes brightnessF 0.5.
                Assert.Equal(5, CineFilmFrame.threshold);
                Assert.Equal(0.5f, CineFilmFrame.brightnessF);
                Size capture = CineFrameCatcher.captureSize;
                // The box holds the full-size capture, and the window title names its size as "W x
                // H".
                Assert.Equal(capture, Ui.Run(() => fd.PBXFrame.Image.Size));
                Assert.Contains(capture.Width + " x " + capture.Height, Ui.Run(() => fd.Text));
                double r = Definer.Ratio(fd);

                // A left click marks the upper-left corner and a right click the lower-right one,
                // so the box area runs from (100,50) to (500,450) and is 400 by 400.
                Definer.Click(fd, MouseButtons.Left, 100, 50);
                Definer.Click(fd, MouseButtons.Right, 500, 450);

                // With r = 2.0, side is 800 and the area is (200, 100, 800, 800); rounding keeps
                // odd ratios in step with the definer's own conversion.
                int side = (int)Math.Round(400 * r);
                var area = new Rectangle((int)Math.Round(100 * r), (int)Math.Round(50 * r), side, side);
                Assert.Equal(area, Definer.Stored("extrRect"));
                // definRect keeps picture-box coordinates, while extrRect is in capture pixels.
                Assert.Equal(new Rectangle(100, 50, 400, 400), Definer.Stored("definRect"));
                Assert.Equal(new Point(100, 50), Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmP("ulPoint")));
                // The area must already be in the project ini file after the clicks, written as
                // "extrRect=200,100,800,800;" in the r = 2.0 example.
                Assert.Contains("extrRect=" + area.X + "," + area.Y + "," + side + "," + side + ";", File.ReadAllText(CineFrameCatcher.iniFileProj));
                Assert.Equal(side + "x" + side, Definer.Text(fd, "LblCalcSizeValue"));
                // The left spin box shows the capture X, and grabbing is enabled once both corners
                // are set.
                Assert.Equal(area.X, Ui.Run(() => (int)fd.NUDLeftImgBorder.Value));
                Assert.True(Ui.Run(() => Ui.Field<Button>(fd, "BtnStartGrabbing").Enabled));
            }
            finally
            {
                Definer.Close(fd);
                Ui.Run(() =>
                {
                    CineFrameCatcher.theProjParms.SetProjParmS("shTreshold", threshold);
                    CineFrameCatcher.theProjParms.SetProjParmS("brightness", brightness);
                });
            }
        }

        [Fact]
        public void ALeftClickAloneAsksForTheOtherCornerAndAMiddleClickClearsTheArea()
        {
            FrameDefiner fd = Definer.Open();
            try
            {
                // With only one corner marked, message 108 is shown, the size label keeps its
                // placeholder and grabbing stays disabled.
                Definer.Click(fd, MouseButtons.Left, 100, 50);
                Assert.Equal(CineFrameCatcher.langValues.GetM(108), Definer.Text(fd, "TBXMessages"));
                Assert.Equal(" ? x ? ", Definer.Text(fd, "LblCalcSizeValue"));
                Assert.False(Ui.Run(() => Ui.Field<Button>(fd, "BtnStartGrabbing").Enabled));

                Definer.Click(fd, MouseButtons.Right, 500, 450);
                // A middle click after a full area clears the extraction rectangle, turns off
                // stabilizing and shows message 106.
                Definer.Click(fd, MouseButtons.Middle, 10, 10);
                Assert.Equal(CineFrameCatcher.langValues.GetM(106), Definer.Text(fd, "TBXMessages"));
                Assert.Equal(Rectangle.Empty, CineFilmFrame.orgExtractRect);
                Assert.False(CineFrameCatcher.stabilizeImg);
                Assert.Equal(" ? x ? ", Definer.Text(fd, "LblCalcSizeValue"));
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void SpinBoxesMoveAndSizeTheArea()
        {
            FrameDefiner fd = Definer.Open();
            try
            {
                Definer.Click(fd, MouseButtons.Left, 100, 50);
                Definer.Click(fd, MouseButtons.Right, 500, 450);
                // Changing the left spin box moves the stored X at once and writes ulPointX as
                // text.
                Ui.Run(() => fd.NUDLeftImgBorder.Value = 150);
                Assert.Equal(150, Definer.Stored("extrRect").X);
                Assert.Equal("150", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("ulPointX")));
                Ui.Run(() => fd.NUDTopImgBorder.Value = 80);
                // Width and height are set through private spin boxes that are looked up by name.
                Ui.Run(() => Ui.Field<NumericUpDown>(fd, "NUDWidthModification").Value = 600);
                Ui.Run(() => Ui.Field<NumericUpDown>(fd, "NUDHeightModification").Value = 450);

                Assert.Equal(new Rectangle(150, 80, 600, 450), Definer.Stored("extrRect"));
                Assert.Equal("370", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("imgHeight")));
                Assert.Equal("600x450", Definer.Text(fd, "LblCalcSizeValue"));
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void Forcing4To3SetsTheWidthFromTheHeight()
        {
            FrameDefiner fd = Definer.Open();
            try
            {
                Definer.Click(fd, MouseButtons.Left, 100, 50);
                Definer.Click(fd, MouseButtons.Right, 500, 450);
                // The width measured from the square area is the height that 4:3 keeps.
                int side = Definer.Stored("extrRect").Width;

                // Ticking 4:3 sets the width to side * 4 / 3 in integer arithmetic, so side 800
                // gives 1066.
                Ui.Run(() => Ui.Field<CheckBox>(fd, "Cbx4to3").Checked = true);

                Rectangle area = Definer.Stored("extrRect");
                Assert.Equal(new Size(side * 4 / 3, side), area.Size);
                Assert.Equal(area.Width + "x" + side, Definer.Text(fd, "LblCalcSizeValue"));
            }
            finally { Definer.Close(fd); }
        }

        [Theory]
        [InlineData("180", 180, "180")]
        [InlineData("300", 150, "150")]
        [InlineData("dark", 150, "150")]
        public void TheBrightnessThresholdIsTakenOrReplacedBy150(string typed, int threshold, string shown)
        {
            // The global threshold is saved so the finally block can put it back, because the
            // tested handler changes it.
            int before = CineFrameCatcher.actBrightnessThreshold;
            FrameDefiner fd = Definer.Open();
            try
            {
                string stored = Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("brightThresh"));
                // The box first shows the brightThresh project value.
                Assert.Equal(stored, Definer.Text(fd, "TbxBrightnessThreshold"));
                Ui.Run(() =>
                {
                    TextBox box = Ui.Field<TextBox>(fd, "TbxBrightnessThreshold");
                    box.Text = typed;
                    // The click handler is called directly after typing: "180" is taken, while
                    // "300" and the non-number "dark" are both replaced by 150 in the field and in
                    // the box.
                    Ui.Call(fd, "TbxBrightnessThreshold_Click", box, EventArgs.Empty);
                });
                Assert.Equal(threshold, CineFrameCatcher.actBrightnessThreshold);
                Assert.Equal(shown, Definer.Text(fd, "TbxBrightnessThreshold"));
            }
            finally
            {
                CineFrameCatcher.actBrightnessThreshold = before;
                Definer.Close(fd);
            }
        }

        [Fact]
        public void PositioningShowsTheLiveImageAndEndingItLeavesTheDefinerWorking()
        {
            FrameDefiner fd = Definer.Open();
            try
            {
                // The first click starts positioning: the active flag is set, the worker thread
                // runs, the button text starts with "E", moving is enabled and the left spin box
                // is disabled.
                Ui.Run(() => fd.BTNControlPositioning.PerformClick());
                Assert.True(FrameDefiner.active);
                Assert.True(FrameDefiner.doThread.IsAlive);
                Assert.StartsWith("E", Ui.Run(() => fd.BTNControlPositioning.Text));
                Assert.True(Ui.Run(() => Ui.Field<Button>(fd, "BtnMove").Enabled));
                Assert.False(Ui.Run(() => fd.NUDLeftImgBorder.Enabled));
                // Lets the live image thread run for two seconds before positioning ends.
                System.Threading.Thread.Sleep(2000);

                // The second click ends positioning: the flag is cleared, and the thread must
                // finish within 5000 ms.
                Ui.Run(() => fd.BTNControlPositioning.PerformClick());
                Assert.False(FrameDefiner.active);
                Assert.True(FrameDefiner.doThread.Join(5000));
                Assert.StartsWith("S", Ui.Run(() => fd.BTNControlPositioning.Text));
                Assert.True(Ui.Run(() => fd.NUDLeftImgBorder.Enabled));
                Assert.Equal(CineFrameCatcher.langValues.GetM(147), Definer.Text(fd, "TBXMessages"));
                // The picture box still repaints the image it showed before positioning.
                Assert.Equal(CineFrameCatcher.captureSize, Ui.Run(() => { fd.PBXFrame.Refresh(); return fd.PBXFrame.Image.Size; }));
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void UndoResetsRotationAndColourValues()
        {
            FrameDefiner fd = Definer.Open();
            try
            {
                // The apply button opens the settings window, which registers itself in
                // FrameSettings.actInstance.
                Ui.Run(() => Ui.Field<Button>(fd, "BTNApplyChanges").PerformClick());
                var fs = (FrameSettings)FrameSettings.actInstance;
                // Raises red and contrast, lowers brightness and scrolls the rotation to 25, then
                // saves, so that the project holds non-zero values before the undo.
                Ui.Run(() => Ui.Field<Button>(fs, "BTNRp10").PerformClick());
                Ui.Run(() => Ui.Field<Button>(fs, "BTNCp10").PerformClick());
                Ui.Run(() => Ui.Field<Button>(fs, "BTNBrm10").PerformClick());
                Ui.Run(() => Ui.Call(fs, "HSBRot_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 25)));
                Ui.Run(() => Ui.Field<Button>(fs, "BTNSaveValues").PerformClick());
                Assert.NotEqual("0", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("deltaRed")));

                // The private undo handler is invoked by name, with the definer as sender.
                Ui.Run(() => Ui.Call(fd, "BTNUndoChanges_Click", fd, EventArgs.Empty));

                // Undo must clear both the live CineFilmFrame fields and the stored project
                // strings.
                Assert.Equal(0, CineFilmFrame.deltaRedI);
                Assert.Equal(0, CineFilmFrame.contrastI);
                Assert.Equal(0.0, CineFilmFrame.rotangle);
                Assert.Equal("0", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("deltaRed")));
                Assert.Equal("0", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("deltaContr")));
                // Brightness back to the neutral 100 % and rotation to 0, under the keys loading reads.
                Assert.Equal(1f, CineFilmFrame.brightnessF);
                Assert.Equal("100", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("brightness")));
                Assert.Equal("0", Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS("rotValue")));
            }
            finally { Definer.Close(fd); }
        }

        [Fact]
        public void ToPositiveWritesAWhiteBalancedTiffOnEachGrab()
        {
            FrameDefiner fd = Definer.Open();
            CineFrameCatcher main = Ui.Main;
            // Taken one second early, so a file written within the same second as the start still
            // counts as newer.
            DateTime start = DateTime.Now.AddSeconds(-1);
            try
            {
                Ui.Run(() =>
                {
                    // The drive letter and the to-positive option are set on the main window
                    // before the grab.
                    Ui.Field<TextBox>(main, "TBXVirtDrive").Text = "K";
                    Ui.Field<CheckBox>(main, "CBXToPos").Checked = true;
                });
                // This single left click is the grab that writes the picture files checked below.
                Definer.Click(fd, MouseButtons.Left, 100, 50);

                // Under Mono the picture files are named "K:\tiffIFile.tiff" etc. in the work folder.
                Assert.Equal("K:\\tiffOFile.tiff", CineFilmFrame.tiffOutURL);
                // sample2.tif has to be rewritten during this test.
                Assert.True(File.GetLastWriteTime("sample2.tif") > start);
                double[] before, after;
                using (var input = new Bitmap(CineFilmFrame.tiffInURL)) { before = ChannelMeans(input); }
                using (var output = new Bitmap(CineFilmFrame.tiffOutURL)) { after = ChannelMeans(output); }
                // Before the grab, red averages more than 5 above blue; afterwards red and green
                // must lie within 2 of blue.
                Assert.True(before[0] - before[2] > 5);
                Assert.InRange(after[0] - after[2], -2, 2);
                Assert.InRange(after[1] - after[2], -2, 2);
            }
            finally
            {
                // Unticked before closing, so that later tests grab without the conversion.
                Ui.Run(() => Ui.Field<CheckBox>(main, "CBXToPos").Checked = false);
                Definer.Close(fd);
            }
        }

        /// <summary>
        /// Averages R, G and B over every 7th pixel in both directions; a 640 by 480 bitmap gives
        /// 92 columns by 69 rows, or 6348 samples.
        /// </summary>
        private static double[] ChannelMeans(Bitmap bmp)
        {
            var sum = new double[3];
            int n = 0;
            for (int y = 0; y < bmp.Height; y += 7)
            {
                for (int x = 0; x < bmp.Width; x += 7)
                {
                    Color c = bmp.GetPixel(x, y);
                    sum[0] += c.R; sum[1] += c.G; sum[2] += c.B;
                    n++;
                }
            }
            return new[] { sum[0] / n, sum[1] / n, sum[2] / n };
        }
    }
}
