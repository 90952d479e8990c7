using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Accord.Video;
using Accord.Video.DirectShow;
using Accord.Imaging.Filters;
using Solid.Arduino;
using Solid.Arduino.Firmata;

namespace CineFrameCatcher
{
    public partial class CineFrameCatcher : System.Windows.Forms.Form
    {
        public static string alphabet = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public static bool isClosing = false;
        public static bool cameraStatus = false;
        public static string theVersion = "V 2.0 - 2020-06-13";
        // Verändernde Parameter
        public static string bSl = @"\";
        public static string dQ = "\"";
        public static string CRLF = "\r\n";
        /// <summary>
        /// Characters stripped from the ends of a value, such as leading zeros and a sign.
        /// </summary>
        public static char[] trimChars = new Char[] { '0', '+', '-' };
        // Language Text
        public static string selLang = "DE";
        public static Boolean loggingEnabled = true;
        public static string deviceMoniker = "";
        /// <summary>
        /// Labels are padded so the "x" lines up in a list; the number of entries must equal
        /// targetSize.
        /// </summary>
        public static string[] targetRes = { " 640 x  480 NTSC", " 768 x  576 PAL SD", " 960 x  720 720P", "1440 x 1080 Full HD", "2880 x 2160 4 K " };
        /// <summary>
        /// Indexed in parallel with targetRes: entry i here is the pixel size for label i there, so
        /// both arrays must keep the same order and length.
        /// </summary>
        public static Size[] targetSize =
        {
            new Size( 640,  480),
            new Size( 768,  576),
            new Size( 960,  720),
            new Size(1440, 1080),
            new Size(2880, 2160)
        };
        public static Bitmap targetBMP = null;
        public static Size captureSize = new Size(1280, 960);         // Default (sollte immer wirksam sein)
        /// <summary>
        /// Built from captureSize when the type initialises; assigning a new captureSize later
        /// leaves this rectangle unchanged, so both must be updated together.
        /// </summary>
        public static Rectangle captureRect = new Rectangle(0, 0, captureSize.Width, captureSize.Height);
        /// <summary>
        /// Text form of captureSize in the format Size.ToString() produces; keep it matching
        /// captureSize when either changes.
        /// </summary>
        public static string actCaptureSizeS = "{Width=1280, Height=960}";
        public static bool transportCancelled = false;          // Transport gecancelled
        public static int relTransporNumber = 0;                // TransportNummer
        public static bool stabilizeImg = false;                // Stabilisierung Flag
        public static bool grabbingActive = false;         // Grabben aktiv
        public static bool stopRequested = false;          // Stop vom Nutzer angefordert
        public static bool noDarknessCheck = false;             // Kein Dunkeltest...
        public static bool fdVisible = true;
        public static Size picBoxSize = new Size(800, 600);
        public static string[] validMovieTypes = { "N8", "S8", "95", "16" };
        public static string[] validImgTypes = { "JPG", "PNG" };
        public static string actImgType = "";                          // Typ des aktuellen Bildes
        public static string movieType = "";                          // Art des verwendeten Films
        public static bool noBaseDir = false;                  // Flag, noBaseDir und movieID (ohne subDir) eingegebben
        public static string selFilePath = "";                         // Lokal gewählter Pfad
        public static string projId = "";                              // ProjektIdentifikation
        public static string subDir = "";                              // Im Nutzerdir anzulegendes Unterverzeichnis (i.A. gleich wie projektID)
        public static string startURL = "";                            // Start URL (i.A. aus Parameter-File)

        //Arbeitsparameter
        public static int actBrightnessThreshold = 200;               // Welche Schwelle (kleinster Wert) gilt noch als "Hell" bzw "Dunkel" wenn Schwelle 255 = Binärbild
        /// <summary>
        /// A fraction between 0 and 1; 0.9 means at least 90% of a row's pixels must reach the
        /// threshold.
        /// </summary>
        public static double actBrightThresholdRow = 0.9;  // Wieviel Anteil muss Zeilenbreite ausfüllen um als aktive Zeile zu gelten
        /// <summary>
        /// String and numeric forms of the region width are kept separately; actImgWidthI must hold
        /// the parsed value of this string.
        /// </summary>
        public static string actImgWidthS = "960";                    // Breite von "interessantem Bereich"
        public static int actImgWidthI = 960;                    // Breite von "interessantem Bereich" numerisch
        /// <summary>
        /// Same pairing as the width: actImgHeightI must hold the parsed value of this string.
        /// </summary>
        public static string actImgHeightS = "720";                   // Höhe
        public static int actImgHeightI = 720;                   // Höhe numerisch
        public static Point actURPoint = new Point(0, 0);         // Eigentliche URPoint
        public static decimal actshiftX = 0.27m;                  // Aktuelle Verschiebung in X
        public static decimal actshiftY = 2.03m;                  // Aktuelle Verschiebung in Y
        public static decimal actrotation = 0.00m;                  // Aktuelle Rotation
        public static string actHolepos = "l";                       // Aktuelle Position des Perforationslochs
        // Real Counter (nur Bilder mit Inhalt)
        public static bool retrievalStatus = false;            // Wurde Retrieval erfolgreich durchgeführt? (true). Parameter -a
        public static int grabbedPicNo = 0;						// Anzahl der bisher "grabbed"-Bilder
        // Vorlauf-Korrektur / Verbesserung Zeitschaltverhalten
        public static string freqGCS = "10";                         // Zeitfrequenz prüfen (max aller 10 ms darf ein Bild "gegrabbed" werden - einfacher)
        /// <summary>
        /// With the 50% margin, 120 gives a wait of 180 ms after the last grab.
        /// </summary>
        public static int freqGCI = 120;                        // diese Zelt + 50% warten nachdem die letzte Grabbing-Aktion erfolgt ist...
        public static SerialCOMPorts theSerialCOMPorts = null;
        public static bool parmsOK = false;
        public static bool flipImg = false;

        // transportCount, Anzahl der für der den Transport erforderlichen Perf-Takte
        public static int transportCount = 0;                  // Anzahl der Benötigten Perftakte..

        // Verbesserung Schwarzbild-Abgleich
        public static int[,] kernel = { {-2, -1, 0}, {-1, 1, 1}, {0, 1, 2} };
        /// <summary>
        /// The kernel is not a Gaussian despite the field name: its weights sum to 1
        /// (−2−1−1+1+1+1+2), so overall brightness is kept while the diagonal offsets give an
        /// emboss-like edge emphasis. The filter is built once from kernel at type initialisation,
        /// so later changes to kernel do not reach it.
        /// </summary>
        public static Convolution gaussianFilter = new Convolution(kernel);   // Standard-Kernel
        public static bool gaussianSharp = false;
        public static string individualMoveCommand = "";
        public static string moveCommand = " ";

        // Delegates
        private delegate void BtnStopTransport_Click_Del(object sender, EventArgs e);
        /// <summary>
        /// Delegates for marshalling label, status and text updates onto the UI thread via Invoke
        /// from capture or transport threads.
        /// </summary>
        public delegate void SetLabelStabilDelegate(string aLBLText);
        public delegate void SetTransportStatusDelegate(Boolean aTransStatus);
        public delegate void SetTextDelegate(string aMsgText);
    }
}
