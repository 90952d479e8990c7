/*
 * Keeps the capture form's settings and run state as static fields initialised in declaration
 * order, so each value is one per process and shared by every instance of the form rather than
 * held per window. It also declares delegate types whose signatures take a message string, a label
 * string or a transport flag, plus one shaped like a click handler.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Accord.Imaging;
using Accord.Imaging.Filters;


namespace CineFrameCatcher
{
	public partial class CineFrameCatcher : Form
	{
        public static Process helpProcess = null;

        public static int resSizeLen = 0;
        /// <summary>
        /// Holds 62 characters: the 26 lowercase letters, then the ten digits, then the 26
        /// uppercase letters.
        /// </summary>
        public static string alphabet = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static bool isClosing = false;
        public static bool cameraStatus = false;
        public static string theVersion = "V 2.7 - 2020-11-08";
        public static bool versionChanged = false;

        /// <summary>
        /// Backslash, double quote and CR LF kept as ready strings for building paths, quoted text
        /// and line breaks.
        /// </summary>
        public static string bSl = "\\";
        public static string dQ = "\"";
        public static string CRLF = "\r\n";

        public static string selLang = "DE";

        public static bool loggingEnabled = true;
        public static string deviceMoniker = "";

        /// <summary>
        /// Parallel to targetSize: entry i of this label list names the size at index i, so both
        /// arrays must keep five entries in the same order.
        /// </summary>
        public static string[] targetRes = { " 640 x  480 NTSC", " 768 x  576 PAL SD", " 960 x  720 720P", "1440 x 1080 Full HD", "2880 x 2160 4 K " };
        public static System.Drawing.Size[] targetSize = new System.Drawing.Size[] {
                new Size(640, 480),
                new Size(768, 576),
                new Size(960, 720),
                new Size(1440, 1080),
                new Size(2880, 2160) 
            };
        public static System.Drawing.Size captureSize = new Size(1280, 960);
        /// <summary>
        /// Covers the whole captureSize area from origin (0, 0), so its width and height must
        /// change together with captureSize.
        /// </summary>
        public static System.Drawing.Rectangle captureRect = new Rectangle(0, 0, 1280, 960);
        /// <summary>
        /// Matches the text Size.ToString() produces for captureSize, so comparing it with a size's
        /// string form tells whether the capture size is still 1280 by 960.
        /// </summary>
        public static string actCaptureSizeS = "{Width=1280, Height=960}";

        public static bool transportCanceled = false;

        public static int relTransporNumber = 0;
        public static bool stabilizeImg = false;

        public static bool stopRequested = false;

        public static bool videoGrabberStarted = false;

        public static Size picBoxSize = new Size(800, 600);

        /// <summary>
        /// Accepted codes; an entry is matched as whole text, so "S8" matches but "s8" or "S 8"
        /// does not.
        /// </summary>
        public static string[] validMovieTypes = { "N8", "S8", "95", "16" };
        public static string[] validImgTypes = { "JPG", "PNG" };
        public static string actImgType = "";
        public static string movieType = "";
        public static bool noBaseDir = false;
        public static string projId = "";
        public static string subDir = "";
        public static string startURL = "";
        public static int actBrightnessThreshold = 200;
        /// <summary>
        /// String and integer forms of the same width, and likewise height below, kept as separate
        /// fields that must be updated together.
        /// </summary>
        public static string actImgWidthS = "960";
        public static int actImgWidthI = 960;
        public static string actImgHeightS = "720";
        public static int actImgHeightI = 720;
        /// <summary>
        /// Decimal literals keep these shift and rotation amounts exact in base ten.
        /// </summary>
        public static decimal actshiftX = 0.27M;
        public static decimal actshiftY = 2.03M;
        public static decimal actrotation = 0.00M;
        public static string actHolepos = "l";
        public static string freqGCS = "10";
        public static int freqGCI = 120;
        public static SerialCOMPorts theSerialCOMPorts = null;
        public static bool flipImg = false;
        public static bool rotateImg = false;
        public static bool imgToPos = false;
        public static string posType = "F";
        public static string individualMoveCommand = "";
        public static string individualMoveCommandC12 = "";
        public static string moveCommand = " ";
        public static string moveCommandC12 = " ";
        public static string torque = "1";
        public static string driveLetter = "K";
        public static bool driveExists = false;

        private delegate void BtnStopTransport_Click_Del(object sender, EventArgs e);
        public delegate void SetTextDelegate(string aMsgText);
        public delegate void SetLabelStabilDelegate(string aLBLText);
        public delegate void SetTransportStatusDelegate(bool aTransStatus);
    }
}
