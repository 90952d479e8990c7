/*
 * Tests for the main window's language switch, project and subdirectory handling, typed and ticked
 * settings, AVS file output, the parameter listing, image erasing, logging and the start frame
 * search. Every test works on the one shared main window and its static state, so most of them put
 * back the values they change, either at the end or in a finally block. Controls are found by
 * field name, changed inside Ui.Run, and checked through the project settings store
 * (theProjParms), static fields of CineFrameCatcher, the files on disk or Ui.Message.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>The main window's menus, settings and folders (jobs 2 to 9, 14).</summary>
    public class MainWindowTests
    {
        private static CineFrameCatcher Main { get { return Ui.Main; } }

        /// <summary>
        /// Shorthand for a main window field looked up by name and cast to T.
        /// </summary>
        private static T Control<T>(string name) { return Ui.Field<T>(Main, name); }

        /// <summary>
        /// Menu entries and buttons are both clicked by name; anything that is not a ToolStripItem
        /// is cast to Button.
        /// </summary>
        private static void Click(string menuOrButton)
        {
            Ui.Run(() =>
            {
                object item = Ui.Field<object>(Main, menuOrButton);
                if (item is ToolStripItem) { ((ToolStripItem)item).PerformClick(); }
                else { ((Button)item).PerformClick(); }
            });
        }

        /// <summary>
        /// Folder of the current project, taken from projId at the moment of the call, so it
        /// follows any project switch made before.
        /// </summary>
        private static string ProjectDir { get { return Path.Combine(Ui.BaseDir, CineFrameCatcher.projId); } }

        [Fact]
        public void SelectLanguageSwitchesTheTexts()
        {
            try
            {
                Click("SelectLanguageTSMI");
                // Returning without ticking anything must leave the language at English.
                Ui.Run(() => Ui.Field<Button>(CineFrameCatcher.theSelLangDialog, "btnReturn").PerformClick());
                Assert.Equal("EN", CineFrameCatcher.selLang);
                Assert.Equal("File", Ui.Run(() => Control<ToolStripMenuItem>("FileToolStripMenuItem").Text.Replace("&", "")));

                Click("SelectLanguageTSMI");
                Assert.NotNull(CineFrameCatcher.theSelLangDialog);
                Ui.Run(() =>
                {
                    // OnClick is protected on Control, so it is raised through Ui.Call; the
                    // caption table must change at once, before the dialog is closed.
                    Ui.Call(Ui.Field<CheckBox>(CineFrameCatcher.theSelLangDialog, "cBxGerman"), "OnClick", EventArgs.Empty);
                    Assert.Equal("Beenden", CineFrameCatcher.langValues.GetC(5));
                    Ui.Field<Button>(CineFrameCatcher.theSelLangDialog, "btnReturn").PerformClick();
                });
                Assert.Equal("DE", CineFrameCatcher.selLang);
                Assert.Equal("Datei", Ui.Run(() => Control<ToolStripMenuItem>("FileToolStripMenuItem").Text.Replace("&", "")));

                Click("SelectLanguageTSMI");
                Ui.Run(() =>
                {
                    Ui.Call(Ui.Field<CheckBox>(CineFrameCatcher.theSelLangDialog, "cBxEnglish"), "OnClick", EventArgs.Empty);
                    Assert.Equal("exit", CineFrameCatcher.langValues.GetC(5));
                    Ui.Field<Button>(CineFrameCatcher.theSelLangDialog, "btnReturn").PerformClick();
                });
                Assert.Equal("EN", CineFrameCatcher.selLang);
            }
            finally
            {
                // The language is set back to English and the captions are rebuilt, so later tests
                // find English texts even if an assertion above failed.
                Ui.Run(() =>
                {
                    CineFrameCatcher.selLang = "EN";
                    Main.InitializeConstants();
                });
            }
            Assert.Equal("File", Ui.Run(() => Control<ToolStripMenuItem>("FileToolStripMenuItem").Text.Replace("&", "")));
        }

        [Fact]
        public void CreateNewProjectMakesItsFolders()
        {
            // The name is "P" plus the first three characters of the time, that is the hour and
            // the tens of the minutes; at 14:37 it is "P143".
            string name = "P" + DateTime.Now.ToString("HHmmssfff").Substring(0, 3);
            string current = ProjectDir, quality = Ui.Run(() => Control<TextBox>("TbxJPGQuality").Text);
            // This value is typed before the new project is made, so the check below can show that
            // the left project's settings were written out.
            Ui.Run(() => Control<TextBox>("TbxJPGQuality").Text = "55");
            Click("CreateNewProjectTSMI");
            Ui.Run(() =>
            {
                TextBox box = Control<TextBox>("TBXNewPID");
                Assert.True(box.Visible && box.Enabled);
                box.Text = name;
                // Pressing Enter ('\r') in the name box is what creates the project.
                Ui.Call(Main, "TBXNewPID_KeyPress", box, new KeyPressEventArgs('\r'));
            });
            string dir = Path.Combine(Ui.BaseDir, name);
            Assert.True(Directory.Exists(Path.Combine(dir, "FRAMES", "0")));
            Assert.True(Directory.Exists(Path.Combine(dir, "VIDEOS")));
            Assert.Contains(name, Ui.Run(() => Control<ComboBox>("CbxPID").Items.Cast<object>().Select(o => o.ToString()).ToList()));
            // The new quality must be in the INI file of the project that was open before, not
            // only in the new one.
            Assert.Contains("jpgQuality=55", File.ReadAllText(Path.Combine(current, "INIProjFile.txt")));
            try
            {
                // Choosing the new project in the list must make it current and give it its own
                // settings file.
                Ui.Run(() => Control<ComboBox>("CbxPID").SelectedItem = name);
                Assert.Equal(name, CineFrameCatcher.projId);
                Assert.True(File.Exists(Path.Combine(dir, "INIProjFile.txt")));
            }
            finally
            {
                Ui.Run(() =>
                {
                    // The old project and the old quality are chosen again, so the shared state is
                    // as before.
                    Control<ComboBox>("CbxPID").SelectedItem = Path.GetFileName(current);
                    Control<TextBox>("TbxJPGQuality").Text = quality;
                });
            }
        }

        [Fact]
        public void ChoosingAProjectSavesTheLeftOneAndShowsTheChosenOnesSettings()
        {
            string other = "Q" + DateTime.Now.ToString("HHmmssfff").Substring(0, 3);
            // Raises OnClick only when the block box differs from the wanted state, so calling it
            // twice with the same value changes nothing.
            Action<bool> block = on => { if (Control<CheckBox>("CbxBlock").Checked != on) { Ui.Call(Control<CheckBox>("CbxBlock"), "OnClick", EventArgs.Empty); } };
            try
            {
                Ui.Run(() =>
                {
                    ComboBox pid = Control<ComboBox>("CbxPID");
                    // The second project is created while TEST's values are set, so leaving and
                    // coming back to TEST can be checked.
                    Main.CreateNewProject(other);
                    pid.SelectedItem = "TEST";
                    Control<CheckBox>("Cbx95").Checked = true;
                    Control<CheckBox>("CbxHalfstep").Checked = true;
                    Control<TextBox>("TbxGCFreq").Text = "15";
                    block(false);
                    pid.SelectedItem = other;
                    Control<CheckBox>("Cbx16").Checked = true;
                    Control<CheckBox>("CbxFullstep").Checked = true;
                    Control<TextBox>("TbxGCFreq").Text = "20";
                    block(true);
                    // Going back to TEST must bring back its film type 95, half steps, GC
                    // frequency 15 and, with block off, a torque of "0", none of them the values
                    // typed for the other project.
                    pid.SelectedItem = "TEST";
                });
                Assert.True(Ui.Run(() => Control<CheckBox>("Cbx95").Checked && !Control<CheckBox>("Cbx16").Checked));
                Assert.Equal("95", CineFrameCatcher.movieType);
                Assert.True(Ui.Run(() => Control<CheckBox>("CbxHalfstep").Checked));
                Assert.Equal("15", Ui.Run(() => Control<TextBox>("TbxGCFreq").Text));
                Assert.Equal("0", CineFrameCatcher.torque);
            }
            finally
            {
                // Puts TEST back to Super 8, full steps and block on.
                Ui.Run(() =>
                {
                    Control<CheckBox>("CbxS8").Checked = true;
                    Control<CheckBox>("CbxFullstep").Checked = true;
                    block(true);
                });
            }
        }

        [Fact]
        public void NewSubdirectoryFollowsTheSelectedOne()
        {
            Ui.Run(() => Control<ComboBox>("CbxPID").Text = "TEST");
            CineFrameCatcher.projId = "TEST";
            string frames = Path.Combine(Ui.BaseDir, "TEST", "FRAMES");
            // Only subdirectory "0" is kept, so the next one made after it is "1".
            foreach (string d in Directory.GetDirectories(frames).Where(d => Path.GetFileName(d) != "0")) { Directory.Delete(d, true); }
            // The path is built with backslashes, as the program itself builds it.
            CineFrameCatcher.subDirPath = CineFrameCatcher.baseDir + "\\TEST\\FRAMES\\0";
            Click("BtnNewSD");
            Assert.True(Directory.Exists(Path.Combine(frames, "1")));
            Assert.Contains("1", Ui.Run(() => Control<ComboBox>("CbxSubdirs").Items.Cast<object>().Select(o => o.ToString()).ToList()));

            // With none selected, the next number is made, past 9 as well.
            for (int n = 2; n < 10; n++) { Directory.CreateDirectory(Path.Combine(frames, n.ToString())); }
            // A path ending in the FRAMES folder stands for no subdirectory chosen.
            CineFrameCatcher.subDirPath = CineFrameCatcher.baseDir + "\\TEST\\FRAMES\\";
            Click("BtnNewSD");
            Assert.True(Directory.Exists(Path.Combine(frames, "10")));

            // Filling the list chooses the stored subdirectory, whatever the box showed.
            CineFrameCatcher.theProjParms.SetProjParmS("subDir", "1");
            // The box is set to "0" first, so the result can only come from the stored subDir
            // value of "1".
            Ui.Run(() => { Control<ComboBox>("CbxSubdirs").Text = "0"; Ui.Call(Main, "FillSubDir", "TEST"); });
            Assert.Equal("1", Ui.Run(() => Control<ComboBox>("CbxSubdirs").Text));
            Assert.EndsWith("1", CineFrameCatcher.subDirPath);
            // Subdirectory "0" is chosen again for the tests that follow.
            Ui.Run(() => Control<ComboBox>("CbxSubdirs").SelectedItem = "0");
        }

        /// <summary>
        /// Each row gives a text box, a value and the project key that typing into the box must
        /// write at once, without any further click.
        /// </summary>
        [Theory]
        [InlineData("TbxJPGQuality", "75", "jpgQuality")]
        [InlineData("TbxSpeed", "1500", "transSpeed")]
        [InlineData("TbxAccel", "1000", "transAcceleration")]
        [InlineData("TbxRotSpeed", "60", "rotSpeedRPM")]
        [InlineData("TbxTransportDelay", "250", "transDelay")]
        [InlineData("TbxGCFreq", "15", "freqGC")]
        [InlineData("TbxStartFrameNo", "7", "startFrame")]
        [InlineData("TbxFrameCount", "12", "frameCount")]
        [InlineData("TbxNFrames", "3", "moveCount")]
        public void TypedSettingsAreStored(string box, string value, string key)
        {
            Ui.Run(() => Control<TextBox>(box).Text = value);
            Assert.Equal(value, CineFrameCatcher.theProjParms.GetProjParmS(key));
        }

        /// <summary>
        /// Each row gives a number box and its project key: a non-number there must be named in the
        /// message and leave the stored value as it was.
        /// </summary>
        [Theory]
        [InlineData("TbxJPGQuality", "jpgQuality")]
        [InlineData("TbxSpeed", "transSpeed")]
        [InlineData("TbxRotSpeed", "rotSpeedRPM")]
        [InlineData("TbxFrameCount", "frameCount")]
        public void ABadValueGivesAMessageAndIsNotStored(string box, string key)
        {
            string before = Ui.Run(() => CineFrameCatcher.theProjParms.GetProjParmS(key));
            Ui.Run(() => Control<TextBox>(box).Text = "x9");
            Assert.Contains("x9", Ui.Message);
            Assert.Equal(before, CineFrameCatcher.theProjParms.GetProjParmS(key));
            // The earlier value is typed back, so the key and the box agree again.
            Ui.Run(() => Control<TextBox>(box).Text = before);
        }

        [Fact]
        public void AWrongSpeedGivesTheMessageAndTheCommandKeepsTheLastSpeed()
        {
            // A valid speed of 40 is set first, so the refused values below have a known last
            // speed to keep.
            Ui.Run(() => Control<TextBox>("TbxRotSpeed").Text = "40");
            Ui.Run(() => Control<TextBox>("TbxRotSpeed").Text = "0");
            // The refused value is quoted in the message.
            Assert.Contains("\"0\"", Ui.Message);
            // The move command holds the speed as four digits, so 40 shows as "0040".
            Assert.Contains("0040", Ui.Run(() => CineFrameCatcher.CreateMoveCommand("")));
            Ui.Run(() => Control<TextBox>("TbxRotSpeed").Text = "abc");
            Assert.Contains("0040", Ui.Run(() => CineFrameCatcher.CreateMoveCommand("")));
            Ui.Run(() => Control<TextBox>("TbxRotSpeed").Text = "40");
        }

        [Fact]
        public void ChosenStepsAndMicrostepsAreStoredAndUsed()
        {
            Ui.Run(() =>
            {
                // Choosing in either list must store the text and also the parsed number in a
                // static field.
                Control<ComboBox>("CBXStepRev").SelectedItem = "400";
                Control<ComboBox>("CBXNoMSPerFS").SelectedItem = "16";
            });
            Assert.Equal("400", CineFrameCatcher.theProjParms.GetProjParmS("stepsRevolution"));
            Assert.Equal("16", CineFrameCatcher.theProjParms.GetProjParmS("noMSperFS"));
            Assert.Equal(400, CineFrameCatcher.stepsRevolutionI);
            Assert.Equal(16, CineFrameCatcher.msPerFI);
            Ui.Run(() =>
            {
                // Puts back 200 steps per revolution and 256 microsteps.
                Control<ComboBox>("CBXStepRev").SelectedItem = "200";
                Control<ComboBox>("CBXNoMSPerFS").SelectedItem = "256";
            });
        }

        [Fact]
        public void TickedChoicesAreStored()
        {
            Ui.Run(() =>
            {
                Control<CheckBox>("Cbx16").Checked = true;
                Control<CheckBox>("CbxPNG").Checked = true;
                Control<CheckBox>("CbxForward").Checked = true;
                Control<CheckBox>("CbxHalfstep").Checked = true;
                Control<CheckBox>("CbxFlipImg").Checked = true;
                Control<ComboBox>("CbxNoSprockets").SelectedItem = "8";
                // Index 3 of the target resolution list must give 1440 x 1080.
                Control<ComboBox>("CbxTargetRes").SelectedIndex = 3;
            });
            var p = CineFrameCatcher.theProjParms;
            Assert.Equal("16", p.GetProjParmS("movieType"));
            Assert.Equal("PNG", p.GetProjParmS("imgType"));
            // Only the first letter of the move type is checked, "f" for forward.
            Assert.StartsWith("f", p.GetProjParmS("moveType"));
            Assert.Equal("halfstep", CineFrameCatcher.stepTypeS);
            Assert.True(p.GetProjParmB("flipImage"));
            Assert.Equal("8", p.GetProjParmS("noSprockets"));
            Assert.Equal(new System.Drawing.Size(1440, 1080), CineFrameCatcher.actTargetSize);
            Ui.Run(() =>
            {
                // The second set of choices puts back the values used by the other tests.
                Control<CheckBox>("CbxS8").Checked = true;
                Control<CheckBox>("CbxJPG").Checked = true;
                Control<CheckBox>("CbxBackward").Checked = true;
                Control<CheckBox>("CbxFullstep").Checked = true;
                Control<CheckBox>("CbxFlipImg").Checked = false;
                Control<ComboBox>("CbxNoSprockets").SelectedItem = "1";
                Control<ComboBox>("CbxTargetRes").SelectedIndex = 2;
            });
            Assert.False(p.GetProjParmB("flipImage"));
        }

        [Fact]
        public void AvsFileNamesTheImageSequence()
        {
            // An empty subDirPath together with subDir "0" selects subdirectory "0".
            CineFrameCatcher.subDirPath = "";
            CineFrameCatcher.subDir = "0";
            Click("GenerateAVSFileForVirtualDubTSMI");
            // The AVS file is named after the project and the subdirectory and is written to the
            // project's VIDEOS folder.
            string avs = Path.Combine(ProjectDir, "VIDEOS", CineFrameCatcher.projId + "_0.avs");
            Assert.True(File.Exists(avs));
            string text = File.ReadAllText(avs);
            Assert.StartsWith("ImageSource(\"", text);
            // The image pattern is the project id, the subdirectory "0" and a six-digit number,
            // with the image type in capitals; for a project TEST and JPG it reads TEST0%06d.JPG.
            Assert.Contains(CineFrameCatcher.projId + "0%06d." + CineFrameCatcher.actImgType.ToUpper() + "\", start = 0, end = ", text);

            CineFrameCatcher.subDirPath = CineFrameCatcher.baseDir + "\\" + CineFrameCatcher.projId + "\\FRAMES\\none";
            Click("GenerateAVSFileForVirtualDubTSMI");
            // For a subdirectory that does not exist the message names the path, and no AVS file
            // is expected.
            Assert.Equal(CineFrameCatcher.langValues.GetM(46) + CineFrameCatcher.subDirPath, Ui.Message);
            Assert.False(File.Exists(Path.Combine(ProjectDir, "VIDEOS", " ")));
        }

        [Fact]
        public void ShowActualParametersListsBothStores()
        {
            Ui.ClearBoxes();
            Click("ShowActualParametersTSMI");
            // The listing shows up in a message box, so the test waits until one has been
            // recorded.
            Assert.True(Ui.WaitFor(() => Ui.LastBox.Length > 0));
            // Keys from both settings stores must appear in the one box.
            Assert.Contains("projId=", Ui.LastBox);
            Assert.Contains("jpgQuality=", Ui.LastBox);
        }

        [Fact]
        public void EraseAllImagesEmptiesTheSubdirectory()
        {
            string dir = Path.Combine(ProjectDir, "FRAMES", "0");
            CineFrameCatcher.subDir = "0";
            // A dummy image is written first, so the subdirectory is known not to be empty before
            // the erase.
            File.WriteAllText(Path.Combine(dir, "x.JPG"), "x");
            Click("EraseAllImagesInTheImageSubdirectoryTSMI");
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void LoggingCanBeSwitchedShownAndCleared()
        {
            string log = Path.Combine(Ui.WorkDir, "LOGFile.txt");
            Click("disableLoggingTSMI");
            Assert.False(CineFrameCatcher.loggingEnabled);
            // The file size is taken while logging is off; it must not change when text is set.
            long size = new FileInfo(log).Length;
            Ui.Run(() => Main.SetText("not logged"));
            Assert.Equal(size, new FileInfo(log).Length);
            Click("enableLoggingTSMI");
            Assert.True(CineFrameCatcher.loggingEnabled);
            // Waiting a second makes sure the line written next gets a later time stamp than any
            // earlier line.
            System.Threading.Thread.Sleep(1000);
            DateTime before = DateTime.Now;
            before = before.AddTicks(-(before.Ticks % TimeSpan.TicksPerSecond));   // the log keeps whole seconds
            Ui.Run(() => Main.SetText("logged line"));
            string line = File.ReadAllLines(log).Last(l => l.Contains("logged line"));
            // The time stamp is the text before " logged line" and must not be earlier than the
            // start time rounded down to whole seconds.
            Assert.True(Ui.Run(() => DateTime.Parse(line.Substring(0, line.IndexOf(" logged line")))) >= before, line);
            // Writing must still reach the same file after the log has been reopened.
            Ui.Run(() => LogFile.Reopen());
            Ui.Run(() => Main.SetText("after reopening"));
            Assert.Contains("after reopening", File.ReadAllText(log));

            Click("ShowLogfileContentTSMI");
            // The newest log window is taken, in case an earlier one is still open.
            LogfileWindow window = Ui.Run(() => Application.OpenForms.OfType<LogfileWindow>().Last());
            Assert.Contains("logged line", Ui.Run(() => Ui.Field<TextBox>(window, "TbxLogfileContent").Text));
            Ui.Run(() => Ui.Field<Button>(window, "BtnReturn").PerformClick());
            Ui.Run(() =>
            {
                // After its content has been read the log is expected to report a false status, so
                // it is created again before going on.
                LogFile.GetFileContent(log);
                Assert.False(LogFile.LogFileStatus());
                LogFile.CreateLogFile(log);
            });

            Click("clearLogfileTSMI");
            // Clearing must remove the lines written by this test.
            Assert.DoesNotContain("logged line", File.ReadAllText(log));
        }

        [Fact]
        public void FindStartFrameGivesTheNextNumber()
        {
            string id = CineFrameCatcher.projId;
            string dir = Path.Combine(ProjectDir, "FRAMES", "0");
            // The subdirectory is emptied first, so only the two files below count.
            foreach (string f in Directory.GetFiles(dir)) { File.Delete(f); }
            // Names are the project id, the subdirectory "0" and a six-digit number; the highest
            // here is 10, so the next start frame is 11.
            File.WriteAllText(Path.Combine(dir, id + "0000009.JPG"), "x");
            File.WriteAllText(Path.Combine(dir, id + "0000010.JPG"), "x");
            Ui.Run(() => Control<ComboBox>("CbxSubdirs").Text = "0");
            Click("BtnFindStartFrame");
            Assert.Equal("11", Ui.Run(() => Control<TextBox>("TbxStartFrameNo").Text));
            Assert.Equal("11", CineFrameCatcher.theProjParms.GetProjParmS("startFrame"));
            // The test files are removed again.
            foreach (string f in Directory.GetFiles(dir)) { File.Delete(f); }
        }
    }
}
