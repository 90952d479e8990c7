/*
 * Tests for the Help menu, the update check, the video device choice and the About dialog, each
 * driving the shared main window through menu or button clicks. Controls are fetched by field name
 * with Ui.Field and acted on inside Ui.Run, and the program's replies are read back from
 * Ui.Message, Ui.LastBox or static fields of CineFrameCatcher. The update test starts a python3
 * HTTP server on a free loopback port and points the updateURL setting at it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>The Help menu (job 10), the video device (job 13) and Exit (job 17).</summary>
    public class HelpAndExitTests
    {
        private static CineFrameCatcher Main { get { return Ui.Main; } }

        /// <summary>
        /// Fetches the named menu item from the main window and clicks it through Ui.Run.
        /// </summary>
        private static void Click(string item)
        {
            Ui.Run(() => Ui.Field<ToolStripMenuItem>(Main, item).PerformClick());
        }

        [Fact]
        public void HelpWindowShowsTheHelpText()
        {
            Click("CineFrameCatcherHelpTSMI");
            // The click leaves the opened help window in a static field, so the test can read it
            // and must close it itself.
            HelpWindow help = CineFrameCatcher.theHelpWindow;
            try
            {
                Assert.True(Ui.Run(() => help.Visible));
                Assert.Contains("Transport", Ui.Run(() => Ui.Field<TextBox>(help, "TBXHelp").Text));
            }
            finally { Ui.Run(() => help.Close()); }
        }

        [Fact]
        public void StepperNoteAndAboutAreShown()
        {
            Ui.ClearBoxes();
            Click("stepperPositoniernToolStripMenuItem");
            // Only the first 20 characters of message 103 are compared, and WaitFor keeps polling
            // until a box containing them appears.
            Assert.True(Ui.WaitFor(() => Ui.LastBox.Contains(CineFrameCatcher.langValues.GetM(103).Substring(0, 20))));

            Click("AboutCineFrameCatcherTSMI");
            AboutDialog about = CineFrameCatcher.theAboutDialog;
            Assert.True(Ui.Run(() => about.Visible));
            // The static field is cleared as well, so a later click opens a new dialog rather than
            // finding the closed one.
            Ui.Run(() => about.TerminateDialog());
            CineFrameCatcher.theAboutDialog = null;
        }

        [Fact]
        public void UpdateCheckReportsNewSameOrNoAnswer()
        {
            string folder = Path.Combine(Ui.WorkDir, "update");
            Directory.CreateDirectory(folder);
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so the server process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + folder) { UseShellExecute = false });
            try
            {
                CineFrameCatcher.theINIParms.SetINIParmS("updateURL", "http://127.0.0.1:" + port + "/Version.txt");
                File.WriteAllText(Path.Combine(folder, "Version.txt"), "CineFrameCatcher:V 2.8 - 2021-01-01\r\n");
                // The click is repeated until the reply no longer mentions "internet", because the
                // server process may not yet be listening when first asked.
                Assert.True(Ui.WaitFor(() => { Click("TestForUpdatesTSMI"); return !Ui.Message.Contains("internet"); }));
                Assert.Equal(CineFrameCatcher.langValues.GetM(20) + "V 2.8 - 2021-01-01", Ui.Message);
                // The same version text, now ending in a bare "\n", must give the same reply form
                // as the "\r\n" line above.
                File.WriteAllText(Path.Combine(folder, "Version.txt"), "CineFrameCatcher:V 2.8 - 2021-01-02\n");
                Click("TestForUpdatesTSMI");
                Assert.Equal(CineFrameCatcher.langValues.GetM(20) + "V 2.8 - 2021-01-02", Ui.Message);

                // A file naming the running version must bring message 19 instead of message 20
                // plus the offered version.
                File.WriteAllText(Path.Combine(folder, "Version.txt"), "CineFrameCatcher:" + CineFrameCatcher.theVersion + "\r\n");
                Click("TestForUpdatesTSMI");
                Assert.Equal(CineFrameCatcher.langValues.GetM(19), Ui.Message);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
            // With the server stopped, the same click must report that no answer came.
            Click("TestForUpdatesTSMI");
            Assert.Contains("No response from the internet", Ui.Message);
        }

        [Fact]
        public void SelectedVideoDeviceStartsTheCamera()
        {
            // Handles only the device selection form, by clicking its accept button, and returns
            // false for every other form.
            Ui.OnDialog = form =>
            {
                if (form is Accord.Video.DirectShow.VideoCaptureDeviceForm) { ((Button)form.AcceptButton).PerformClick(); return true; }
                return false;
            };
            Ui.Run(() => Ui.Field<Button>(Main, "BtnSelectDevice").PerformClick());
            Assert.True(CineFrameCatcher.cameraStatus);
            Assert.Equal("1280 x 960", Ui.Run(() => Ui.Field<TextBox>(Main, "TbxVideoRes").Text));
            Assert.NotEqual("", CineFrameCatcher.theProjParms.GetProjParmS("devMoniker"));
            using (var frame = FrameGrabber.GetGrabbedVideoFrame())
            {
                Assert.Equal(new System.Drawing.Size(1280, 960), frame.Size);
            }
            Assert.True(Ui.Run(() => Main.BtnDefineFrame.Enabled));
        }
    }
}
