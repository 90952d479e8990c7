/*
 * Starts the program as a single instance and reads up to three command-line arguments into a test
 * flag, a language code and a base directory. It then runs the main CineFrameCatcher form with
 * those values. A second process that fails to get the same named mutex shows a message box and
 * exits. Failures during startup or inside the form are gathered as text in theMessage.
 * TestForUpdateToolStripMenuItem separately downloads a version text, compares it with the running
 * version and leaves its result message in theMessage.
 */
namespace CineFrameCatcher
{
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Threading;

    static class Program
    {
        /// <summary>
        /// One-character argument. Main replaces the initial "1" with "0" before parsing.
        /// </summary>
        public static string test = "1";

        public static string theLang = "EN";

        public static string baseDir = "";

        /// <summary>
        /// Main sets this to false, and no argument changes it here.
        /// </summary>
        public static bool doLogging = false;

        /// <summary>
        /// Message text shared by Main and the update check. Main shows it before the main form
        /// only when invocationCount is above zero.
        /// </summary>
        public static string theMessage = "";

        public static int invocationCount = 0;

        public static string actModule = "Main";

        const string dQ = "\"";
        const string CRLF = "\r\n";
        /// <summary>
        /// Every process that opens a mutex with this name gets the same operating-system object,
        /// which is how an instance that is already running is detected.
        /// </summary>
        const string mutexName = "CineFrameCatcher";
        const char NewLine = '\n';
        [STAThread]
        static void Main(string[] parms)
        {
            try
            {
                // Created unowned; WaitOne below takes ownership. The using block spans
                // Application.Run, so the handle is held while the main form is open and is closed
                // when Main leaves the block.
                using (var singleton = new Mutex(false, mutexName))
                {
                    Console.WriteLine("Program 36 ExecutablePath=" + Application.ExecutablePath);

                    // Waits up to two seconds, which gives an instance that is just ending time to
                    // let go of the mutex before this one gives up.
                    if (!singleton.WaitOne(TimeSpan.FromSeconds(2), false))
                    {
                        CineFrameCatcher.ShowMessageBox("CineFrameCatcher can only be invoked once. A program instance is already active.\r\nExecutable Path = " + Application.ExecutablePath, "Information");
                        return;
                    }
                    // Both calls come before the main form is created.
                    // SetCompatibleTextRenderingDefault throws if any window has already been
                    // created.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    int pLen = 0;

                    if (parms != null)
                    {
                        pLen = parms.Length;
                    }
                    else 
                    {
                        pLen = 0;
                    }

                    // Defaults for anything the arguments don't set.
                    test = "0";
                    theLang = "EN";
                    baseDir = "C:/";
                    doLogging = false;

                    if (pLen == 0)
                    {
                        // no parameters provided - 
                    }

                    // Each argument is sorted by its trimmed length: one character goes to test,
                    // two go to theLang in upper case, and more than two go to baseDir. With a
                    // single argument the test value keeps its case, and a blank argument sets
                    // nothing.
                    if (pLen == 1)
                    {
                        if (parms[0].Trim().Length == 1)
                        {
                            test = parms[0].Trim();
                        }
                        else
                        {
                            if (parms[0].Trim().Length == 2)
                            {
                                theLang = parms[0].Trim().ToUpper();
                            }
                            if (parms[0].Trim().Length > 2)
                            {
                                baseDir = parms[0].Trim();
                            }
                        }
                    }


                    // Arguments are sorted independently, so their order does not matter; when two
                    // are of the same kind, the later one wins. Example: 'de' 'C:/Data' gives
                    // theLang 'DE', baseDir 'C:/Data' and test '0'.
                    if (pLen == 2)
                    {
                        if (parms[0].Trim().Length == 1)
                        {
                            test = parms[0].Trim().ToUpper();
                        }
                        if (parms[0].Trim().Length == 2)
                        {
                            theLang = parms[0].Trim().ToUpper();
                        }
                        if (parms[0].Trim().Length > 2)
                        {
                            baseDir = parms[0].Trim();
                        }

                        if (parms[1].Trim().Length == 1)
                        {
                            test = parms[1].Trim().ToUpper();
                        }
                        if (parms[1].Trim().Length == 2)
                        {
                            theLang = parms[1].Trim().ToUpper();
                        }
                        if (parms[1].Trim().Length > 2)
                        {
                            baseDir = parms[1].Trim();
                        }
                    }

                    // Three arguments follow the same rules, for example '1 EN C:/Base'. With four
                    // or more arguments none of these branches runs and all defaults stay.
                    if (pLen == 3)
                    {
                        if (parms[0].Trim().Length == 1)
                        {
                            test = parms[0].Trim().ToUpper();
                        }
                        if (parms[0].Trim().Length == 2)
                        {
                            theLang = parms[0].Trim().ToUpper();
                        }
                        if (parms[0].Trim().Length > 2)
                        {
                            baseDir = parms[0].Trim();
                        }

                        if (parms[1].Trim().Length == 1)
                        {
                            test = parms[1].Trim().ToUpper();
                        }
                        if (parms[1].Trim().Length == 2)
                        {
                            theLang = parms[1].Trim().ToUpper();
                        }
                        if (parms[1].Trim().Length > 2)
                        {
                            baseDir = parms[1].Trim();
                        }

                        if (parms[2].Trim().Length == 1)
                        {
                            test = parms[2].Trim().ToUpper();
                        }
                        if (parms[2].Trim().Length == 2)
                        {
                            theLang = parms[2].Trim().ToUpper();
                        }
                        if (parms[2].Trim().Length > 2)
                        {
                            baseDir = parms[2].Trim();
                        }

                    }


                    

                    if (invocationCount > 0)
                    {
                        CineFrameCatcher.ShowMessageBox(theMessage, "Information - PGM");
                    }
                    try
                    {
                        // Run blocks until the main form closes. An exception from it is stored in
                        // theMessage, and Main returns without showing it.
                        Application.Run(new CineFrameCatcher(test, theLang, baseDir));
                    }
                    catch (Exception e1)
                    {
                        string st = e1.Source.ToString();
                        theMessage = "Program execution terminated or failed. " + st + ", ex = " + e1.ToString();
                        return;
                    }

                } // close mutex

            }
            catch (Exception ex)
            {
                // Includes the values that parsing has produced so far, so the box shows which
                // argument was read as what.
                theMessage = ex.ToString() + "\r\nProgram execution failed.\r\nProbably number of parameters is not 3 or no image provided  \r\nby the microscope (NullException or InvalidOperationException)\r\nExecutable Path = " + Application.ExecutablePath + ", active module = " + actModule +
                    "\r\nCheck if all 3 invocation parameters are provided!\r\ntest: 1 or 0 actual:" + test + ", lang = EN or DE actual:" + theLang + ", base directory e.g. C:/BaseDir actual: " + baseDir;
                Console.WriteLine("Program 172 ExecutablePath=" + Application.ExecutablePath);
                CineFrameCatcher.ShowMessageBox(theMessage, "Information - PGM");
            }
        }
    
        /// <summary>
        /// Returns the downloaded version when it sorts after the running version, an empty string
        /// when it does not, and 'not available' when the download or parsing throws. theMessage is
        /// set in each case.
        /// </summary>
        public static string TestForUpdateToolStripMenuItem()
        {
            char NewLine = '\u000A';
            System.Net.WebClient wc = new System.Net.WebClient();
            // The address comes from the setting "updateURL" of INIFile.txt; the default is stored there when it is missing.
            string url = CineFrameCatcher.theINIParms.GetINIParmS("updateURL");
            if (url.Length < 1) { url = @" https://updates.example//home//produkte//Version.txt "; }
            CineFrameCatcher.theINIParms.SetINIParmS("updateURL", url.Trim());
            int keyWordStarts, keyWordEnds;
            string verionID = "";
            try
            {
                string response = "";
                // DownloadString blocks the calling thread until the whole response arrives or an
                // exception is raised.
                response = wc.DownloadString(url);

                // 17 is the length of "CineFrameCatcher:". For the line "CineFrameCatcher:1.4\r\n"
                // at offset 0, the start is 17 and the '\n' is at 21, so the text is "1.4\r".
                keyWordStarts = response.IndexOf(@"CineFrameCatcher:") + 17;
                keyWordEnds = response.IndexOf(NewLine, keyWordStarts);
                // When the marker's line is the last one and has no line feed, the text runs to
                // the end of the response.
                if (keyWordEnds < 0) { keyWordEnds = response.Length; }

                // The '\r' before '\n' is dropped, if there is one.
                verionID = response.Substring(keyWordStarts, keyWordEnds - keyWordStarts).TrimEnd('\r');

                // String.CompareTo compares the two texts under the current culture. For '1.5'
                // against a running '1.4' the result is positive, so the newer-version message is
                // set and '1.5' is returned.
                if (verionID.Trim().CompareTo(CineFrameCatcher.theVersion.Trim()) > 0)
                {
                    theMessage = @"A new version of CineFrameCatcher is available in the internet " + NewLine +
                          "( Version is "+ verionID+" )";
                }
                else
                {
                    theMessage = "CineFrameCatcher Actual Version is " + verionID + ".";
                    // Cleared so the caller can tell 'no newer version' apart from a newer one.
                    verionID = "";
                }
            }
            catch (Exception exc)
            {
                theMessage = " No response from the internet - test if the connection to the Internet is broken? ";
                // A marker the caller can tell apart from both a version and an empty result.
                verionID = "not available";
            }

            return verionID;
        }
    }
}
