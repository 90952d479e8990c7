using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    public class FrameCatcherTests
    {
        /// <summary>
        /// The way a person gets to the catcher: camera chosen on the main window (device dialog
        /// confirmed), film type, target resolution, image type and frame count set, the frame
        /// definer opened and "start grabbing" pressed there. The image subdirectory is emptied
        /// and the frame area is stored as the definer stores it.
        /// </summary>
        private static FrameCatcher OpenCatcher(int targetIndex, bool png, int frames)
        {
            Definer.SelectCamera();
            CineFrameCatcher main = Ui.Main;
            Ui.Run(() =>
            {
                // Unticked first because setting Checked to the value it already has raises no
                // CheckedChanged, so the film-type handler would not run.
                Ui.Field<CheckBox>(main, "CbxS8").Checked = false;
                Ui.Field<CheckBox>(main, "CbxS8").Checked = true;
                Ui.Field<ComboBox>(main, "CbxTargetRes").SelectedIndex = targetIndex;
                Ui.Field<CheckBox>(main, png ? "CbxPNG" : "CbxJPG").Checked = true;
                Ui.Field<TextBox>(main, "TbxFrameCount").Text = frames.ToString();
                main.BtnFindStartFrame_Click(main, null);
                // Emptied before the definer opens, so Images() lists only files this test makes.
                foreach (string f in Directory.GetFiles(CineFrameCatcher.subDirPath)) { File.Delete(f); }
                main.BtnDefineFrame.PerformClick();
                Size c = CineFrameCatcher.captureSize;
                // Multiplied before dividing so integer division keeps precision; for a 640 x 480
                // capture this gives x 120, y 40, 480 x 360, centred across the width.
                CineFrameCatcher.theProjParms.SetProjParmR("extrRect", new Rectangle(c.Width * 3 / 16, c.Height / 12, c.Width * 3 / 4, c.Height * 3 / 4));
                Ui.Call(FrameDefiner.actInstance, "BtnStartGrabbing_Click", null, EventArgs.Empty);
                main.SetText("");
            });
            // Ui.Message is the failure text, so a catcher that did not open shows why.
            Assert.False(FrameCatcher.actInstance == null || FrameCatcher.actInstance.IsDisposed, Ui.Message);
            return FrameCatcher.actInstance;
        }

        private static void CloseCatcher(FrameCatcher catcher)
        {
            // Terminate is pressed only after the background worker is idle, waiting up to 60 s.
            Ui.WaitFor(() => !Busy(catcher), 60000);
            Ui.Run(() =>
            {
                Ui.Field<Button>(catcher, "BtnTerminate").PerformClick();
                FrameDefiner.actInstance.BtnQuit.PerformClick();
            });
        }

        private static bool Busy(FrameCatcher catcher)
        {
            return Ui.Field<BackgroundWorker>(catcher, "bwFC").IsBusy;
        }

        private static string[] Images()
        {
            // Sorted because Directory.GetFiles gives no order and the tests compare whole name
            // lists.
            return Directory.GetFiles(CineFrameCatcher.subDirPath).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>Puts dark frames (all grey 8) or the film frames in front of the camera.</summary>
        private static void CameraFrames(bool dark)
        {
            // Ui.MakeCameraFrames writes the frames into "made"; dark ones are then overwritten
            // with the same names.
            string made = Directory.CreateDirectory(Path.Combine(Ui.WorkDir, "made")).FullName;
            Ui.MakeCameraFrames(made);
            foreach (string file in Directory.GetFiles(made))
            {
                if (dark)
                {
                    using (var bmp = new Bitmap(640, 480))
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.FromArgb(8, 8, 8));
                        bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                // Replaced in one step: the camera may be reading the file.
                File.Replace(file, Path.Combine(Ui.FramesDir, Path.GetFileName(file)), null);
            }
        }

        /// <summary>The warning picture is plain grey; a film frame is reddish.</summary>
        private static bool Gray(string name)
        {
            // Read through a MemoryStream so the Bitmap does not keep the saved file locked.
            using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(CineFrameCatcher.subDirPath, name)))))
            {
                Color c = image.GetPixel(image.Width / 2, image.Height / 2);
                // Red and blue within 10 of each other count as grey.
                return Math.Abs(c.R - c.B) < 10;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CatchSavesNumberedFramesOfTheTargetSizeAndMovesTheFilm(bool png)
        {
            Ui.Run(() =>
            {
                Ui.Field<CheckBox>(Ui.Main, "CbxStepRocker").Checked = true;
                Ui.Field<TextBox>(Ui.Main, "TbxSpeed").Text = "1500";
                Ui.Field<TextBox>(Ui.Main, "TbxAccel").Text = "1000";
                // As in a new project: the frame settings window has never stored its values.
                foreach (string key in new[] { "rotValue", "brightness", "deltaContr", "gammaCorr", "shRadius", "shStrength", "shTreshold" })
                {
                    CineFrameCatcher.theProjParms.SetProjParmS(key, "");
                }
            });
            FrameCatcher catcher = OpenCatcher(1, png, 3);
            try
            {
                int before = int.Parse(Ui.ReadMotorState()["position"]);
                // Kept so that after the run it can be checked that this bitmap was disposed.
                Bitmap cameraFrame = FrameGrabber.actGrabbedBitmap;
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => !Busy(catcher), 60000));
                // A disposed System.Drawing Bitmap throws ArgumentException on Width.
                Assert.Throws<ArgumentException>(() => cameraFrame.Width);
                // The typed speed and acceleration reach the motor as parameters 4 and 5.
                Assert.Equal(new[] { "1500", "1000" }, new[] { Ui.ReadMotorState()["param_4"], Ui.ReadMotorState()["param_5"] });
                // The settings window's default sharpening, as shown ("3.0", "0.55"), is the one applied.
                Assert.Equal(new[] { 3f, 0.55f }, new[] { CineFilmFrame.radius, CineFilmFrame.strengthF });

                string type = png ? "PNG" : "JPG";
                // Prefix TEST, a seven-digit number from 0, and the type in capitals; target index
                // 1 gives 768 x 576.
                string[] names = { "TEST0000000." + type, "TEST0000001." + type, "TEST0000002." + type };
                Assert.Equal(names, Images());
                foreach (string name in names)
                {
                    using (var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(CineFrameCatcher.subDirPath, name)))))
                    {
                        Assert.Equal(new Size(768, 576), image.Size);
                        Assert.Equal(png ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                    }
                }
                // Steps of one frame move, in integer division: with 200, 16 and 12 this is 3200 /
                // 12 = 266.
                int frame = CineFrameCatcher.stepsRevolutionI * CineFrameCatcher.msPerFI / CineFrameCatcher.noSprocketsI;
                // Abs because the motor position may count down.
                Assert.Equal(3 * frame, Math.Abs(int.Parse(Ui.ReadMotorState()["position"]) - before));
                Assert.Equal(names[2], Definer.Text(catcher, "theImageNumber"));
                Assert.Equal(names[2], Definer.Text(catcher, "lblPperCent"));
                Assert.Equal(CineFrameCatcher.langValues.GetC(152), Definer.Text(catcher, "lblStatus"));
                Assert.Contains(CineFrameCatcher.langValues.GetM(44), Ui.Message);
            }
            finally
            {
                CloseCatcher(catcher);
            }
        }

        [Fact]
        public void PauseEndsARunningCatchThatContinuesTheNumberingAndLeadsBackToTheDefiner()
        {
            Ui.Run(() => Ui.Field<CheckBox>(Ui.Main, "CbxStepRocker").Checked = true);
            FrameCatcher catcher = OpenCatcher(0, false, 200);
            try
            {
                int before = int.Parse(Ui.ReadMotorState()["position"]);
                // An empty file numbered 41 already in the folder; the run's numbering continues
                // after it, and it is not counted as a caught frame.
                File.WriteAllBytes(Path.Combine(CineFrameCatcher.subDirPath, "TEST0000041.JPG"), new byte[0]);
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => Images().Length >= 3, 60000), "running");
                // A dark camera frame (leader or splice) is saved as the warning picture under its
                // own number, and the run goes on.
                CameraFrames(true);
                Assert.True(Ui.WaitFor(() => CineFilmFrame.isDark == 1, 30000), "dark");
                CameraFrames(false);
                Assert.True(Ui.WaitFor(() => CineFilmFrame.isDark == 0, 30000), "light again");
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => !Busy(catcher), 30000), "paused");

                string[] names = Images();
                // At least the placeholder and three caught frames; the upper bound catches a run
                // that did not pause.
                Assert.InRange(names.Length, 4, 20);
                Assert.Equal(Enumerable.Range(41, names.Length).Select(n => "TEST0" + n.ToString("D6") + ".JPG"), names);
                // The placeholder is skipped because an empty file cannot be opened as an image.
                Assert.Contains(names.Skip(1), n => Gray(n));
                // Light frames were back before the pause, so the last image is a film frame.
                Assert.False(Gray(names[names.Length - 1]));
                Assert.DoesNotContain(CineFrameCatcher.langValues.GetC(164), Ui.Message);
                Assert.Equal(CineFrameCatcher.langValues.GetC(150), Definer.Text(catcher, "lblStatus"));
                Assert.Equal(CineFrameCatcher.langValues.GetC(148), catcher.BTNControlGrabbing.Text);

                Ui.Run(() => FrameDefiner.actInstance.BtnQuit.PerformClick());
                // The button back to the definer is enabled only once the definer has been quit.
                Assert.True(Ui.Run(() => Ui.Field<Button>(catcher, "BtnToDefiner").Enabled), "to definer enabled");
                Ui.Run(() => Ui.Field<Button>(catcher, "BtnToDefiner").PerformClick());
                Assert.True(Ui.Run(() => FrameDefiner.actInstance.Visible));
                Assert.False(Ui.Run(() => Ui.Field<Button>(catcher, "BtnToDefiner").Enabled));

                // Resuming goes on after the paused frame: each move of the film gives one new image.
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                // Two new images are waited for, each meaning one more move of the film.
                Assert.True(Ui.WaitFor(() => Images().Length >= names.Length + 2, 60000), "resumed");
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => !Busy(catcher), 30000), "paused again");
                int frame = CineFrameCatcher.stepsRevolutionI * CineFrameCatcher.msPerFI / CineFrameCatcher.noSprocketsI;
                // Only non-empty files count, so the placeholder adds no move to the total.
                int caught = Images().Count(n => new FileInfo(Path.Combine(CineFrameCatcher.subDirPath, n)).Length > 0);
                // Over both runs the motor moved exactly one frame per caught image.
                Assert.Equal(caught * frame, Math.Abs(int.Parse(Ui.ReadMotorState()["position"]) - before));
            }
            finally
            {
                CloseCatcher(catcher);
            }
        }

        /// <summary>
        /// Horizontal stabilisation follows a steady drift of the film, averaged over ten frames.
        /// </summary>
        [Fact]
        public void SmoothedDriftFollowsASteadyShift()
        {
            // last10XDiff is shared static state; it is saved and restored so other tests see it
            // unchanged.
            int[] kept = (int[])FrameCatcher.last10XDiff.Clone();
            try
            {
                Array.Clear(FrameCatcher.last10XDiff, 0, 10);
                // Starting from ten zeros, each call puts one more 10 into the window, so the
                // averages are 10/10, 20/10 ... 100/10, that is 1 to 10.
                Assert.Equal(Enumerable.Range(1, 10), Enumerable.Range(0, 10).Select(i => FrameCatcher.getSmoothedXDiff(10)).ToArray());
            }
            finally
            {
                Array.Copy(kept, FrameCatcher.last10XDiff, 10);
            }
        }

        /// <summary>
        /// Twelve sprockets: the revolution's remainder is spread over the twelve moves, one step
        /// more on some of them, so that a revolution adds up exactly.
        /// </summary>
        [Theory]
        [InlineData(200)]
        [InlineData(196)]
        public void TwelveSteprockerMovesMakeOneRevolution(int stepsRevolution)
        {
            // These statics are shared by all tests and are put back in finally.
            int steps = CineFrameCatcher.stepsRevolutionI, ms = CineFrameCatcher.msPerFI, sprockets = CineFrameCatcher.noSprocketsI;
            try
            {
                CineFrameCatcher.stepsRevolutionI = stepsRevolution;
                CineFrameCatcher.msPerFI = 16;
                CineFrameCatcher.noSprocketsI = 12;
                int[] moves = Enumerable.Range(0, 12).Select(i => FrameCatcher.setStepCorrectionS(i, 12)).ToArray();
                // For 196 steps: 196 / 12 is 16 remainder 4, so four moves of 17 * 16 = 272 and
                // eight of 16 * 16 = 256 make 3136 = 196 * 16.
                Assert.Equal(stepsRevolution * 16, moves.Sum());
                // Each move is the even share, or one step more, times msPerFI.
                Assert.All(moves, m => Assert.InRange(m, stepsRevolution / 12 * 16, (stepsRevolution / 12 + 1) * 16));
            }
            finally
            {
                CineFrameCatcher.stepsRevolutionI = steps;
                CineFrameCatcher.msPerFI = ms;
                CineFrameCatcher.noSprocketsI = sprockets;
            }
        }

        /// <summary>
        /// The Arduino twin: twelve frames caught with twelve sprockets send the standard and the
        /// corrected move command so that the board turns one revolution.
        /// </summary>
        [Fact]
        public void TwelveArduinoFramesMakeOneRevolution()
        {
            Assert.NotNull(Ui.Main);
            int steps = CineFrameCatcher.stepsRevolutionI, sprockets = CineFrameCatcher.noSprocketsI;
            string stepType = CineFrameCatcher.stepTypeS;
            FrameCatcher catcher = null;
            try
            {
                Ui.Run(() => Ui.Field<CheckBox>(Ui.Main, "CbxArduino").Checked = true);
                // 196 is not a multiple of 12, so the corrected command must make up the
                // remainder.
                CineFrameCatcher.stepsRevolutionI = 196;
                CineFrameCatcher.noSprocketsI = 12;
                CineFrameCatcher.stepTypeS = "fullstep";
                catcher = OpenCatcher(0, false, 12);
                var before = Ui.ReadMotorState();
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => !Busy(catcher), 60000));
                var after = Ui.ReadMotorState();
                Assert.Equal(12, Images().Length);
                Assert.Equal(12, int.Parse(after["arduino_moves"]) - int.Parse(before["arduino_moves"]));
                // The board's twelve moves together are exactly one revolution of 196 steps.
                Assert.Equal(196, Math.Abs(int.Parse(after["arduino_steps"]) - int.Parse(before["arduino_steps"])));
            }
            finally
            {
                if (catcher != null) { CloseCatcher(catcher); }
                CineFrameCatcher.stepsRevolutionI = steps;
                CineFrameCatcher.noSprocketsI = sprockets;
                CineFrameCatcher.stepTypeS = stepType;
                // The step rocker is ticked again so later tests drive it and not the board.
                Ui.Run(() => Ui.Field<CheckBox>(Ui.Main, "CbxStepRocker").Checked = true);
            }
        }

        /// <summary>
        /// A board that does not answer: the catcher is pointed at a pseudo-terminal with nothing
        /// behind it, made here with socat and removed again.
        /// </summary>
        [Fact]
        public void ArduinoThatDoesNotAnswerGivesTheProgramsMessage()
        {
            string link = Path.Combine(Ui.WorkDir, "silent_port");
            string port = Ui.Run(() => CineFrameCatcher.theSerialCOMPorts.GetSelectedPortName());  // starts the program and its work folder
            // socat opens a pseudo-terminal at link and discards whatever is written to it, so the
            // board never answers.
            Process socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + link + ",raw,echo=0 SYSTEM:\"cat >/dev/null\"") { UseShellExecute = false });
            FrameCatcher catcher = null;
            try
            {
                // socat creates the link asynchronously; wait up to 5 s (50 x 100 ms).
                for (int i = 0; i < 50 && !File.Exists(link); i++) { Thread.Sleep(100); }
                Ui.Run(() => Ui.Field<CheckBox>(Ui.Main, "CbxArduino").Checked = true);
                catcher = OpenCatcher(0, false, 1);
                // Set after OpenCatcher; the selection is restored to the saved port in finally.
                Ui.Run(() => CineFrameCatcher.theSerialCOMPorts.SetSelectedPortbyName(link));
                Ui.Run(() => catcher.BTNControlGrabbing.PerformClick());
                Assert.True(Ui.WaitFor(() => !Busy(catcher), 30000));
                Assert.Contains("ARDUINO: " + CineFrameCatcher.langValues.GetM(51), Ui.Message);
            }
            finally
            {
                if (catcher != null) { CloseCatcher(catcher); }
                Ui.Run(() =>
                {
                    CineFrameCatcher.theSerialCOMPorts.SetSelectedPortbyName(port);
                    Ui.Field<CheckBox>(Ui.Main, "CbxStepRocker").Checked = true;
                });
                // Killed and awaited so the pseudo-terminal link is gone before the next test.
                socat.Kill();
                socat.WaitForExit();
            }
        }

        /// <summary>
        /// Colour and gamma buttons change the stored corrections, the border buttons move the
        /// cut-out frame area by 3 pixels; the shutdown flag follows its (unticked) box.
        /// </summary>
        [Fact]
        public void CorrectionButtonsChangeColourGammaAndTheCutOutArea()
        {
            FrameCatcher catcher = OpenCatcher(0, false, 1);
            try
            {
                Func<string, int> stored = key => int.Parse(CineFrameCatcher.theProjParms.GetProjParmS(key));
                int red = stored("deltaRed"), green = stored("deltaGreen"), blue = stored("deltaBlue");
                Ui.Run(() =>
                {
                    // Red plus twice, green minus once, blue plus once, giving deltas +2, -1, +1.
                    foreach (string b in new[] { "BTNRP", "BTNRP", "BTNGM", "BTNBP" }) { Ui.Field<Button>(catcher, b).PerformClick(); }
                });
                Assert.Equal(new[] { red + 2, green - 1, blue + 1 }, new[] { stored("deltaRed"), stored("deltaGreen"), stored("deltaBlue") });
                // The label shows the three stored values as "r , g , b".
                Assert.Equal((red + 2) + " , " + (green - 1) + " , " + (blue + 1), Definer.Text(catcher, "LBLColCorVals"));

                Ui.Run(() => Ui.Field<TextBox>(catcher, "TBXGammaCor").Text = "1.0");
                Ui.Run(() => Ui.Field<Button>(catcher, "BTNP1").PerformClick());
                // One press raises gamma by 0.05 and is written to the project ini file at once.
                Assert.Contains("gammaCorr=1.05;", File.ReadAllText(CineFrameCatcher.iniFileProj));
                Ui.Run(() => Ui.Field<Button>(catcher, "BTNM1").PerformClick());
                // Compared to 5 decimals because 1.05 - 0.05 need not give exactly 1.0 in floating
                // point.
                Assert.Equal(1.0, double.Parse(Definer.Text(catcher, "TBXGammaCor"), System.Globalization.CultureInfo.InvariantCulture), 5);

                using (var film = new Bitmap(20, 100))
                {
                    // White film with one black row at y 50; the cut from y 40 holds it at row 10
                    // when no shift is stored.
                    using (var g = Graphics.FromImage(film)) { g.Clear(Color.White); g.FillRectangle(Brushes.Black, 0, 50, 20, 1); }
                    Func<int> line = () =>
                    {
                        Bitmap cut = AuxiliaryFunctions.TrimBitmap(film, new Rectangle(0, 40, 20, 20));
                        // The row of the black line within the cut-out, as moved by the stored
                        // border shift.
                        return Enumerable.Range(0, cut.Height).First(y => cut.GetPixel(5, y).R < 128);
                    };
                    int line0 = line();
                    Ui.Run(() => Ui.Field<Button>(catcher, "BTNUp").PerformClick());
                    // One Up press moves the cut-out area up 3 pixels, so the line appears 3 rows
                    // lower.
                    Assert.Equal(line0 + 3, line());
                    Ui.Run(() => { Ui.Field<Button>(catcher, "BTNDown").PerformClick(); Ui.Field<Button>(catcher, "BTNDown").PerformClick(); });
                    Assert.Equal(line0 - 3, line());
                    // The shift is brought back to where the test found it.
                    Ui.Run(() => Ui.Field<Button>(catcher, "BTNUp").PerformClick());
                }

                try
                {
                    // Set true first, so that the handler called with the unticked box is seen to
                    // clear it.
                    FrameCatcher.shutdownSet = true;
                    Ui.Run(() => Ui.Call(catcher, "CBxShutdown_CheckedChanged", Ui.Field<CheckBox>(catcher, "CBXShutdown"), EventArgs.Empty));
                    Assert.False(FrameCatcher.shutdownSet);
                }
                finally
                {
                    FrameCatcher.shutdownSet = false;
                }
            }
            finally
            {
                // The colour corrections are reset to 0, not to the values read before the test.
                CineFrameCatcher.theProjParms.SetProjParmS("deltaRed", "0");
                CineFrameCatcher.theProjParms.SetProjParmS("deltaGreen", "0");
                CineFrameCatcher.theProjParms.SetProjParmS("deltaBlue", "0");
                CloseCatcher(catcher);
            }
        }
    }
}
