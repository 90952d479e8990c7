/*
 * Starts the application. A named mutex admits only one running instance, and up to three
 * command-line parameters set the test flag, the language code and the base directory before the
 * main CineFrameCatcher form runs with them. Any exception that escapes startup is shown in a
 * message box together with the current settings. A separate method downloads a version text,
 * compares its CineFrameCatcher entry with CineFrameCatcher.theVersion, and leaves a message for
 * the user in theMessage.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Solid.Arduino;
using System.Net;

namespace CineFrameCatcher
{
    static class Program
    {
        public static string test = "1";
        public static string theLang = "EN";
        public static string baseDir = "";
        public static bool newVersionAvailable = false;
        private const string dQ = "\"";
        public static bool doLogging = false;
        public static string theMessage = "";
        /// <summary>
        /// When it is above zero at startup, Main shows theMessage before the form opens.
        /// </summary>
        public static int invocationCount = 0;
        /// <summary>
        /// Named in the startup error message to show which module was active.
        /// </summary>
        public static string actModule ="Main";
        private const string CRLF = "\r\n";
        /// <summary>
        /// The name of the mutex that keeps a second process from starting while one holds it.
        /// </summary>
        private const string mutexName = "CineFrameCatcher";
        private const char NewLine = '\n';
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// 
        /// </summary>
        [STAThread]
        static void Main(string[] parms)
        {
            try
            {
                // WaitOne waits up to two seconds for the named mutex. If another process holds
                // it, the wait times out and only the information box appears. The using block
                // disposes the mutex handle when Main leaves.
                using (Mutex mutex = new Mutex(false, mutexName))
                {
                    Console.WriteLine("Program 36 ExecutablePath=" + Application.ExecutablePath);
                    if (!mutex.WaitOne(TimeSpan.FromSeconds(2), false))
                    {
                        CineFrameCatcher.ShowMessageBox("CineFrameCatcher can only be invoked once. A program instance is already active." + CRLF + "Executable Path = " + Application.ExecutablePath,"Information");
                    }
                    else
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        int totParms;

                        if (parms != null)
                        {
                            totParms = parms.Length;
                        }
                        else
                        {
                            totParms = 0;
                        }

                        // set defaults

                        test = "0";
                        // These defaults stand for any value no parameter sets. With more than
                        // three parameters none of the branches below matches, so all of them
                        // stand.
                        theLang = "EN";
                        baseDir = "C:/";
                        doLogging = false;

                        if (totParms == 0)
                        {
                            // defaults already set
                            // use defaults
                        }

                        // Each parameter is sorted by its trimmed length: one character sets test,
                        // two set the language, and three or more set the base directory. In this
                        // branch test is stored as given, not upper-cased.
                        if (totParms == 1)
                        {
                            if (parms[0].Trim().Length == 1)
                            {
                                test = parms[0].Trim();
                            }
                            else if (parms[0].Trim().Length == 2)
                            {
                                theLang = parms[0].Trim().ToUpper();
                            }
                            if (!(parms[0].Trim().Length < 3))
                            {
                                baseDir = parms[0].Trim();
                            }
                        }
                        // The same length rule applies to each parameter, so order does not
                        // matter, and when two parameters fall in the same class the later one
                        // wins. For example, "C:/Data" "de" gives baseDir "C:/Data" and theLang
                        // "DE", while test stays "0".
                        if (totParms == 2)
                        {
                            // test to which parameter the transferred value is applicable
                            if (parms[0].Trim().Length == 1)
                            {
                                test = parms[0].Trim().ToUpper();
                            }

                            if (parms[0].Trim().Length == 2)
                            {
                                theLang = parms[0].Trim().ToUpper();
                            }
                            if (!(parms[0].Trim().Length < 3))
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
                            if (!(parms[1].Trim().Length < 3))
                            {
                                baseDir = parms[1].Trim();
                            }

                        }
                        // Three parameters follow the same rule. For example, "1" "EN" "D:/Films"
                        // sets test "1", theLang "EN" and baseDir "D:/Films", and any order of
                        // them gives the same result.
                        if (totParms == 3)
                        {
                            if (parms[0].Trim().Length == 1)
                            {
                                test = parms[0].Trim().ToUpper();
                            }

                            if (parms[0].Trim().Length == 2)
                            {
                                theLang = parms[0].Trim().ToUpper();
                            }
                            if (!(parms[0].Trim().Length < 3))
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
                            if (!(parms[1].Trim().Length < 3))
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
                            if (!(parms[2].Trim().Length < 3))
                            {
                                baseDir = parms[2].Trim();
                            }
                        }
                        if (invocationCount > 0)
                        {
                            CineFrameCatcher.ShowMessageBox(theMessage, "Information - PGM");
                        }
                        // Application.Run blocks until the main form closes, and the mutex stays
                        // held for that whole time.
                        Application.Run(new CineFrameCatcher(test, theLang, baseDir));
                    }
                }
            }
            catch (Exception e) 
            {
                // The message carries the current test, theLang and actModule values, which show
                // how far startup got.
                theMessage = e.ToString() + CRLF + "Program execution failed." + CRLF + "Probably number of parameters is not 3 or no image provided  " + CRLF + "by the microscope (NullException or InvalidOperationException)" + CRLF + "Executable Path = " + Application.ExecutablePath + ", active module = " + actModule + CRLF + "Check if all 3 invocation parameters are provided!" + CRLF + "test: 1 or 0 actual:"+test+ ", lang = EN or DE actual:"+theLang+ ", base directory e.g. C:/BaseDir ";
                CineFrameCatcher.ShowMessageBox(theMessage, "Information - PGM");
            }
        }
        /// <summary>
        /// Returns the published version when it is newer than CineFrameCatcher.theVersion, an
        /// empty string when it is not, or "not available" when the download or the parsing throws.
        /// In each case theMessage holds the text to show the user.
        /// </summary>
        public static string TestForUpdateToolStripMenuItem()
        {
            char NewLine = '\n';
            WebClient client = new WebClient();
            string theVersionPath = " https://updates.example//home//produkte//Version.txt ";
            string response;
            int actInx; 
            int nextInx;
            string theActVersion = "";

            try
            {
                response = client.DownloadString(theVersionPath);
                // 17 is the length of the "CineFrameCatcher:" marker, so actInx points at the
                // first character of the version.
                actInx = response.IndexOf("CineFrameCatcher:") + 17;
                nextInx = response.IndexOf(NewLine, actInx);
                // With no newline after the entry, the version runs to the end of the response.
                if (nextInx < 0)
                {
                    nextInx = response.Length;
                }
                // The carriage return of a CRLF line is dropped. For example,
                // "CineFrameCatcher:2.1\r\n" yields "2.1".
                theActVersion = response.Substring(actInx, nextInx - actInx).TrimEnd('\r');
                // The versions are compared as strings, not as numbers. For example, "2.1" against
                // "2.0" differs at the last character, gives a positive result, and sets the
                // newer-version message.
                if (theActVersion.Trim().CompareTo(CineFrameCatcher.theVersion.Trim()) > 0)
                {
                    theMessage = "A new version of CineFrameCatcher is available in the internet " + NewLine + "( Version is " + theActVersion + " )";
                }
                else
                {
                    theMessage = "CineFrameCatcher Actual Version is " + theActVersion + ".";
                    theActVersion = "";
                }

            }
            catch (Exception)
            {
                // Any exception from the download or from the string handling lands here.
                theMessage = " No response from the internet - test if the connection to the Internet is broken? ";
                theActVersion = "not available";
            }
            return theActVersion;
        }
    }
}
