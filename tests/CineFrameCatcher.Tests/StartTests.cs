/*
 * Checks the program's start-up through the shared window that Ui.Main opens once. The first test
 * checks what the start arguments set, the files made in the work and base folders, and the lists
 * filled at start. The second test runs the program's entry point once more on a thread of its
 * own. It expects that start to be refused with a message box while the first window stays the
 * program's instance.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheWindowWithItsFilesAndLists()
        {
            CineFrameCatcher main = Ui.Main;
            // Ui.StartArguments passes BaseDir, "en" and "1", so the language comes back
            // upper-cased as "EN".
            Assert.Equal("1", Program.test);
            Assert.Equal("EN", Program.theLang);
            Assert.Equal(Ui.BaseDir, Program.baseDir);
            Assert.True(File.Exists(Path.Combine(Ui.WorkDir, "INIFile.txt")));
            Assert.True(File.Exists(Path.Combine(Ui.WorkDir, "LOGFile.txt")));
            Assert.True(File.Exists(Path.Combine(Ui.BaseDir, "TEST", "INIProjFile.txt")));
            Assert.Contains("projId=TEST;", File.ReadAllText(Path.Combine(Ui.WorkDir, "INIFile.txt")));
            Assert.Equal(5, Ui.Run(() => Ui.Field<ComboBox>(main, "CbxTargetRes").Items.Count));
            Assert.Contains(Ui.MotorPort, Ui.Run(() => Ui.Field<ComboBox>(main, "CbxCOMPorts").Items.Cast<object>().Select(o => o.ToString()).ToList()));
            Assert.Equal("TEST", Ui.Run(() => Ui.Field<ComboBox>(main, "CbxPID").Text));
            Assert.StartsWith("CineFrameCatcher", Ui.Run(() => main.Text));
        }

        [Fact]
        public void ASecondStartIsRefused()
        {
            // With old box texts cleared, LastBox can only hold a text shown by the second start.
            Ui.ClearBoxes();
            CineFrameCatcher main = Ui.Main;
            var second = new Thread(() => typeof(CineFrameCatcher).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            second.Start();
            // Waits at most 20 seconds for the second entry call to return.
            Assert.True(second.Join(20000));
            Assert.Contains("only be invoked once", Ui.LastBox);
            Assert.Same(main, CineFrameCatcher.actInstance);
        }
    }
}
