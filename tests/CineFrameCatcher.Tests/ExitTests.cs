using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>
    /// Exit (job 17), and starts with other arguments (job 1). tests/run runs this class in a
    /// process of its own, as the program ends in each test.
    /// </summary>
    public class ExitTests
    {
        [Fact]
        public void AWrongTestArgumentStartsARunWithoutTest()
        {
            Ui.StartArguments = new[] { "7", "EN", Ui.BaseDir };
            CineFrameCatcher main = Ui.Main;
            Assert.Equal("0", CineFrameCatcher.isTest);
            Assert.Equal(5, Ui.Run(() => Ui.Field<ComboBox>(main, "CbxTargetRes").Items.Count));
            Assert.Equal("TEST", Ui.Run(() => Ui.Field<ComboBox>(main, "CbxPID").Text));

            main.BeginInvoke((MethodInvoker)(() => main.BtnExit.PerformClick()));
            Assert.True(SpinWait.SpinUntil(() => main.IsDisposed, 30000));
        }

        /// <summary>Started with two arguments in the other order, test keeps its default.</summary>
        [Fact]
        public void ExitSavesTheSettings()
        {
            Ui.StartArguments = new[] { "de", Ui.BaseDir };
            CineFrameCatcher main = Ui.Main;
            Assert.Equal("0", Program.test);
            Assert.Equal("DE", Program.theLang);
            Assert.Equal(Ui.BaseDir, Program.baseDir);

            Ui.Run(() => Ui.Field<TextBox>(main, "TbxGCFreq").Text = "17");
            // Not waited for on the window's thread: the window goes while it runs.
            main.BeginInvoke((MethodInvoker)(() => main.BtnExit.PerformClick()));

            Assert.True(SpinWait.SpinUntil(() => main.IsDisposed, 30000));
            Assert.Contains("freqGC=17;", File.ReadAllText(Path.Combine(Ui.BaseDir, CineFrameCatcher.projId, "INIProjFile.txt")));
        }
    }
}
