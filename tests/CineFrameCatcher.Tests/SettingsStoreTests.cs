/*
 * Tests for the two key=value settings stores and for the language tables. Project stores are
 * built on a throwaway file by pointing iniFileProj at it for the length of the constructor; the
 * program's own store is built the same way through iniFilePath. The last test scans the project's
 * compiled sources for every caption, log and message index read through GetC, GetL and GetM and
 * checks that each has a text in German and in English.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>The rules of the settings stores (INIFile.txt, INIProjFile.txt) and the language tables.</summary>
    public class SettingsStoreTests
    {
        public SettingsStoreTests()
        {
            // Evaluates Ui.Main before any test, so whatever it sets up is already in place when a
            // store is built.
            _ = Ui.Main;
        }

        /// <summary>
        /// Points iniFileProj at the given file only while the store is constructed and restores it
        /// in finally, even if the constructor throws.
        /// </summary>
        private static INIProjParms ProjectStore(string file)
        {
            string saved = CineFrameCatcher.iniFileProj;
            CineFrameCatcher.iniFileProj = file;
            try { return new INIProjParms(); }
            finally { CineFrameCatcher.iniFileProj = saved; }
        }

        [Fact]
        public void TypedValuesAreStoredAndReadBackAndAChangeKeepsTheOtherKeys()
        {
            // A fresh file name for each run keeps this store apart from the program's own files.
            string file = Path.Combine(Ui.WorkDir, "store-" + Guid.NewGuid().ToString("N") + ".txt");
            INIProjParms store = ProjectStore(file);
            store.SetProjParmI("frameCount", 250);
            store.SetProjParmB("stabilize", true);
            store.SetProjParmR("extrRect", new Rectangle(10, 20, 300, 200));
            store.SetProjParmI("ulPointX", 7);   // stored before the key that its name begins with, as the definer does
            store.SetProjParmP("ulPoint", new Point(7, 8));
            store.SetProjParmP("lrPoint", new Point(20, 0));
            store.SetProjParmP("llPoint", new Point(-5, 3));
            store.SetProjParmS("gammaCorr", " 1.2 ");
            store.SetProjParmI("frameCount", 12);
            store.SaveProjParms();

            INIProjParms read = ProjectStore(file);
            read.ReadProjParms();
            // Entries are stored as key=value; in the order first set, so frameCount keeps its
            // first place when changed to 12; points read "X-Y", so -5-3 is X = -5, Y = 3, and the
            // spaces around 1.2 are gone.
            Assert.Equal("frameCount=12;stabilize=true;extrRect=10,20,300,200;ulPointX=7;ulPoint=7-8;lrPoint=20-0;llPoint=-5-3;gammaCorr=1.2;", File.ReadAllText(file));
            Assert.Equal(12, read.GetProjParmI("frameCount"));
            Assert.True(read.GetProjParmB("stabilize"));
            Assert.Equal(new Rectangle(10, 20, 300, 200), read.GetProjParmR("extrRect"));
            // ulPoint must be read as the point, not mixed up with the ulPointX key stored before
            // it.
            Assert.Equal(new Point(7, 8), read.GetProjParmP("ulPoint"));
            Assert.Equal(7, read.GetProjParmI("ulPointX"));
            Assert.Equal(new Point(20, 0), read.GetProjParmP("lrPoint"));
            Assert.Equal(new Point(-5, 3), read.GetProjParmP("llPoint"));
            Assert.Equal(1.2m, read.GetProjParmD("gammaCorr"));
        }

        [Fact]
        public void MissingKeysGiveEmptyValuesAndBadOnesAreRefused()
        {
            // The file lies in a folder that does not exist; the settings are loaded from a string
            // instead.
            INIProjParms store = ProjectStore(Path.Combine(Ui.WorkDir, "none", "INIProjFile.txt"));
            store.SetProjParmString("jpgQuality=high;extrRect=10,20;ulPoint=0-0;");
            store.ReadProjParms();

            Assert.Equal("", store.GetProjParmS("frameCount"));
            Assert.Equal(0, store.GetProjParmI("frameCount"));
            Assert.False(store.GetProjParmB("stabilize"));
            Assert.Equal(Rectangle.Empty, store.GetProjParmR("definRect"));
            // A rectangle stored with only two numbers reads as empty, like a missing one.
            Assert.Equal(Rectangle.Empty, store.GetProjParmR("extrRect"));
            Assert.Equal(Point.Empty, store.GetProjParmP("ulPoint"));
            // A text that is not a number throws, while a missing integer reads as 0; a missing
            // decimal also throws.
            Assert.Throws<FormatException>(() => store.GetProjParmI("jpgQuality"));
            Assert.Throws<FormatException>(() => store.GetProjParmD("gammaCorr"));
            // Setting null stores an empty value and keeps the key's place and the other entries.
            store.SetProjParmS("jpgQuality", null);
            Assert.Equal("jpgQuality=;extrRect=10,20;ulPoint=0-0;", store.GetProjParmString());
        }

        [Fact]
        public void TheProgramsSettingsFileIsSeededWithTheVersionAndAMissingSwitchReadsAsOn()
        {
            string saved = CineFrameCatcher.iniFilePath;
            string file = Path.Combine(Ui.WorkDir, "ini-" + Guid.NewGuid().ToString("N") + ".txt");
            CineFrameCatcher.iniFilePath = file;
            INIParms store;
            try { store = new INIParms(); }
            finally { CineFrameCatcher.iniFilePath = saved; }

            store.ReadINIParms();
            // A new settings file holds only the running version.
            Assert.Equal("version=" + CineFrameCatcher.theVersion + ";", File.ReadAllText(file));
            // A logging switch that was never stored reads as on, until it is set off.
            Assert.True(store.GetINIParmB("logging"));
            store.SetINIParmB("logging", false);
            Assert.False(store.GetINIParmB("logging"));
            Assert.Equal(0, store.GetINIParmI("count"));
            // The value contains the text "subDir", and reading subDir below must still find its
            // own key.
            store.SetINIParmS("baseDir", "/films/subDir");   // a folder named like a later key
            store.SetINIParmS("subDir", "0");
            store.SetINIParmP("winPos", new Point(-1270, 0));   // a window on a left-hand monitor
            Assert.Equal("/films/subDir", store.GetINIParmS("baseDir"));
            Assert.Equal("0", store.GetINIParmS("subDir"));
            Assert.Equal(new Point(-1270, 0), store.GetINIParmP("winPos"));
        }

        /// <summary>
        /// Every caption, log and message index that the compiled files read has a text in each
        /// language loaded into emptied tables; only the log text 65 is English alone (Language.cs
        /// says so).
        /// </summary>
        [Theory]
        [InlineData("DE")]
        [InlineData("EN")]
        public void EachTextThatTheProgramReadsIsThereInBothLanguages(string lang)
        {
            // The source folder is found five levels above the test assembly, and the compiled
            // files are taken from the project file's Compile Include entries, with backslashes
            // turned into slashes.
            string src = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SettingsStoreTests).Assembly.Location), "../../../../../src"));
            var files = Regex.Matches(File.ReadAllText(Path.Combine(src, "CineFrameCatcher.csproj")), "Compile Include=\"([^\"]+)\"")
                .Cast<Match>().Select(m => Path.Combine(src, m.Groups[1].Value.Replace('\\', '/')));
            // Collects each distinct table letter and index, for example "M20" for GetM(20).
            var used = files.SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\.Get([CLM])\((\d+)\)").Cast<Match>())
                .Select(m => m.Groups[1].Value + m.Groups[2].Value).Distinct().ToList();
            // More than 200 hits shows that the patterns really found the program's calls.
            Assert.True(used.Count > 200);
            var lv = new Language();
            try
            {
                // The static tables C, L and M are emptied, so only texts loaded by SetLanguage
                // can be found.
                foreach (string[] table in new[] { "C", "L", "M" }.Select(t => Ui.Field<string[]>(typeof(Language), t))) { Array.Clear(table, 0, table.Length); }
                lv.SetLanguage(lang);
                var missing = used.Where(k => k != "L65" && Text(lv, k) == null).ToList();
                Assert.Empty(missing);
                Assert.Equal(lang == "DE" ? "Beenden" : "exit", lv.GetC(5));
            }
            finally
            {
                // The tables are refilled by loading the other language and then the program's
                // current one, leaving them as the other tests expect.
                lv.SetLanguage(lang == "DE" ? "EN" : "DE");
                lv.SetLanguage(CineFrameCatcher.actLang);
            }
        }

        /// <summary>
        /// Splits a key such as "L12" into its table letter and index and reads that entry, null
        /// when it has no text.
        /// </summary>
        private static string Text(Language lv, string key)
        {
            int i = int.Parse(key.Substring(1));
            return key[0] == 'C' ? lv.GetC(i) : key[0] == 'L' ? lv.GetL(i) : lv.GetM(i);
        }
    }
}
