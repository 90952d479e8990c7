/*
 * Runs a frame-by-frame film capture from a small control window. A BackgroundWorker loop takes
 * each frame from CineFilmFrame, rotates and trims it, hands it to CineFilmFrame.PrepareImage on a
 * task, and advances the film by one frame at the same time. The film is moved either by a stepper
 * board driven through SendTMCMCommand or by a board that receives text move commands; both the
 * image task and the move finish before the next frame starts. The text on the main button selects
 * a state code that sets the start, end and pause numbers and starts the worker, and
 * RunWorkerCompleted turns the outcome back into button text and status. Much of the state is
 * static and shared with CineFrameCatcher, CineFilmFrame and FrameDefiner: the current instance,
 * the pause flag, the end numbers and the stabilisation rectangles. An empty target URL selects
 * transport-only mode, which moves film without saving images.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Accord.Imaging.Filters;

namespace CineFrameCatcher
{
    public class FrameCatcher : Form, IDisposable
    {
        #region Instance variables
        /// <summary>
        /// Points to the most recently constructed window; the constructor and static helpers reach
        /// the controls through it, so a second instance replaces the first for all of them.
        /// </summary>
        public static FrameCatcher actInstance;
        /// <summary>
        /// A value above zero makes the worker show message M(102) after each frame instead of the
        /// end-of-range message M(88).
        /// </summary>
        public static int actError = 0;
        /// <summary>
        /// Reset to 0 when a start click launches the worker, and counted up when a start click
        /// finds the worker still busy.
        /// </summary>
        public static int aCount = 0;
        /// <summary>
        /// Screen position passed to FrameDefiner.SetVisibility on pause and resume. The
        /// constructor overwrites it twice, and the last value places it 900 pixels left of the
        /// primary screen's right edge.
        /// </summary>
        public static Point defLocation = new Point(0, 0);
        public static int maxShiftX = 0;                   //  only in apropriate range, in X- and Y-dir possible extract shift is allowed
        public static int maxShiftY = 0;                   //  corrections higher than that will be blocked
        /// <summary>
        /// Holds the code of the language text the button matched ("147", "148", "149" or "160").
        /// If no text matches on a click, the previous code stays and its case runs again.
        /// </summary>
        public static string buttonStatus = "";
        public static FrameDefiner theFrameDefiner;
        /// <summary>
        /// Set once the worker sees a cancel request; while it is true, the per-frame recording of
        /// the restart frame is skipped.
        /// </summary>
        public static bool cancellationPending = false;
        /// <summary>
        /// Mirrors the shutdown checkbox and is read once, when DoWork ends.
        /// </summary>
        public static bool shutdownSet = false;
        public static bool doDarkTesting = false;
        public static bool useColorMapping = false;
        public static RotateBicubic rotateFilter;
        public static bool saveComplete;
        public static bool disposeComplete;
        /// <summary>
        /// Per-frame image task; reset to null each frame so that the WaitAll call only waits for
        /// tasks that were actually started.
        /// </summary>
        public static Task workOnImage = null;
        /// <summary>
        /// Per-frame move task, used only for the text-command board; it stays null when the
        /// stepper board moves synchronously.
        /// </summary>
        public static Task doMove = null;
        public static int actImage;
        public static string actImgType;
        /// <summary>
        /// Set by a pause click on the UI thread and read once per frame by the worker, which then
        /// ends the loop after the current frame.
        /// </summary>
        public static bool pauseRequest = false;
        /// <summary>
        /// Copy of the end number that survives a pause; TerminateCatching restores theEndNo from
        /// it, and the worker compares currImgNo against it.
        /// </summary>
        public static int currEndNo;
        public static int currImgNo;
        public static Rectangle rectLastFrame;
        /// <summary>
        /// Last accepted stabilisation rectangle; a frame whose extraction jumps too far from it
        /// reuses this one instead.
        /// </summary>
        public static Rectangle previousExtraction = CineFilmFrame.stabilisationRect;
        /// <summary>
        /// History of the last ten horizontal offsets, with the newest at index 0. It is static, so
        /// it carries over between runs and instances.
        /// </summary>
        public static int[] last10XDiff = new int[10];
        /// <summary>
        /// Full client area of the picture box, passed to PrepareImage and UpdateImgBox as the
        /// drawing target.
        /// </summary>
        public static Rectangle picBoxRect;
        public static Graphics picBoxGraphics;

        bool disposed = false;
        public Language languages = CineFrameCatcher.langValues;
        public Rectangle destinationRect;
        public Rectangle actSprocketHole;
        public int actHoleHeight = 0;
        public int bmWidth = 0;
        public int bmHeight = 0;

        public int maxDeltaX = 0;
        public int maxDeltaY = 0;
        /// <summary>
        /// First frame number of the current run; the loop processes theStartNo up to, but not
        /// including, theEndNo.
        /// </summary>
        public int theStartNo;
        public int theEndNo;
        /// <summary>
        /// End number kept for resuming after a pause, while theEndNo itself is cut down to the
        /// pause frame.
        /// </summary>
        public int theOrgEndNo;
        /// <summary>
        /// Frame number at which a resumed run starts.
        /// </summary>
        public int thePausePos;
        public int theFrameCount;
        public int theTransportCount;
        /// <summary>
        /// Frame count for the next resumed block; case "148" compares it with the configured count
        /// to decide between finishing the original range and starting a fresh block.
        /// </summary>
        public int remainingFrames;
        public double noFramesToProcess;
        public int imageNoI;
        public string imageNoS;
        public string theImgType;

        private string theStartUrl;
        private string imageID;
        private bool transportOnly = false;
        private BackgroundWorker bwFC = null;
        private DateTime startTime;
        private DateTime actTime;
        private DateTime estEndTime;
        /// <summary>
        /// Defaults that DoWork keeps when the configured speed or acceleration exceeds 2047.
        /// </summary>
        private int stepperSpeed = 2000;
        private int acceleration = 500;
        private bool openState = false;
        private string exceptionType = "";
        private bool result = true;
        /// <summary>
        /// Initialised once from the main window's transport delay when the form is created.
        /// </summary>
        private int waitMilliSec = CineFrameCatcher.transDelayI;
        private long actualTicks = 0;
        private long startTicks = 0;
        private long waitTicks = 0;
        public SerialCOMPorts theSerialCOMPorts = CineFrameCatcher.theSerialCOMPorts;
        private int targetMotorPosition = 0;
        private int actMotorPosition = 0;
        private bool motorRunning = false;
        private System.Drawing.Imaging.ImageFormat theImgFmt;
        /// <summary>
        /// True on every freqGCI-th saved frame and passed to PrepareImage with that frame.
        /// </summary>
        private bool doGC = false;
	    private double theRotation = Convert.ToDouble(CineFrameCatcher.actrotation) ;
        public int lastCorrY = 0;
        public int lastCorrX = 0;
        public int lastCorrR = 0;
        /// <summary>
        /// Counts saved frames over the whole life of the form, not per run; it drives the doGC
        /// cycle.
        /// </summary>
        int getterCount = 0;
        public string aMsg = "";
        public string moveCommand = "";
        /// <summary>
        /// Horizontal offset of the current frame against the start frame, after smoothing; yDiff
        /// below is not smoothed.
        /// </summary>
        public int xDiff = 0;
        public int yDiff = 0;

        /// <summary>
        /// The image shown when the window opens; it is taken from CineFilmFrame.targetBMP and also
        /// supplies bmWidth and bmHeight.
        /// </summary>
        private Bitmap aBitmap = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        public FrameCatcher(string aStartUrl, Size targetSize, int startNo, int frameCount, string imgType)
        {
            // Set before the rest of the constructor, because the lines below read the picture box
            // through the static reference.
            actInstance = this;
            // CineFilmFrame.targetBMP must already hold a bitmap, because its Width and Height are
            // read a few lines below.
            aBitmap = CineFilmFrame.targetBMP;
            theFrameDefiner = FrameDefiner.actInstance;
            
            InitializeComponent();
            // Runs while transportOnly still has its default of false, so here the labels always
            // take the grabbing branch.
            SetLables();
            GetImageValues();
            PBXGrabbedImage.SizeMode =  PictureBoxSizeMode.Zoom;
            PBXGrabbedImage.Image = aBitmap;
            picBoxRect = new Rectangle(0, 0, actInstance.PBXGrabbedImage.Width, actInstance.PBXGrabbedImage.Height);

            actImgType = imgType;
            defLocation = new Point((Location.X + actInstance.PBXGrabbedImage.Width), Location.Y);
            bmWidth = aBitmap.Width;
            bmHeight = aBitmap.Height;
            // Initial limits on the per-frame extraction shift: a width of 1200 gives 1200/60+1 =
            // 21. DoWork replaces both limits on the first frame of a run.
            maxShiftX = bmWidth / 60 +1;
            // Film type "95" allows 1/60 of the height and other types 1/20; with a height of 900
            // that is 16 versus 46 pixels.
            if (CineFrameCatcher.movieType == "95")
            {
                maxShiftY = bmHeight / 60 + 1;
            }
            else
            {
                maxShiftY = bmHeight / 20 + 1;
            }

            var newXY = CineFrameCatcher.actInstance.Location;
            // Places this window 5 pixels to the right of the main window, at the same height.
            this.Location = new Point((newXY.X + CineFrameCatcher.actInstance.Width+5),newXY.Y);
            this.BringToFront();
            // An empty URL means transport only: the film is moved but no images are saved. A null
            // URL would throw here.
            if (aStartUrl.Length == 0)
            {
                transportOnly = true;
                theStartUrl = "";
            }
            else
            {
                transportOnly = false;
                theStartUrl = aStartUrl;
            }

            theStartNo = startNo;
            thePausePos = theStartNo;
            theFrameCount = frameCount;
            remainingFrames = theFrameCount;
            // The end is exclusive: start 100 and count 500 give 600, so frames 100 to 599 are
            // processed.
            theEndNo = theStartNo + remainingFrames;
            theOrgEndNo = theEndNo;
            currEndNo = theEndNo;
            // Upper-cased because the first letter picks the image format and the whole string
            // becomes the file extension.
            theImgType = imgType.ToUpper();
            if (bwFC == null)
            {
                bwFC = new BackgroundWorker();
            }
            // The handlers are attached once per window; each new window gets its own worker,
            // because bwFC starts out null.
            bwFC.DoWork += new DoWorkEventHandler(bwFC_DoWork);
            bwFC.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwFC_RunWorkerCompleted);
            bwFC.WorkerReportsProgress = true;
            bwFC.WorkerSupportsCancellation = true;

            //    set image format
            CineFilmFrame.theImgFmt = System.Drawing.Imaging.ImageFormat.Jpeg;
            // JPEG is set first, so any type whose first letter is not J, B or P stays JPEG; "png"
            // is upper-cased to "PNG" and gives Png. This sets CineFilmFrame's format, while
            // SetFrameGrabberValues sets this form's own field.
            if (theImgType.StartsWith("J"))
            {
                CineFilmFrame.theImgFmt = System.Drawing.Imaging.ImageFormat.Jpeg;
            }
            if (theImgType.StartsWith("B"))
            {
                CineFilmFrame.theImgFmt = System.Drawing.Imaging.ImageFormat.Bmp;
            }
            if (theImgType.StartsWith("P"))
            {
                CineFilmFrame.theImgFmt = System.Drawing.Imaging.ImageFormat.Png;
            }
            // In transport-only mode the film starts moving at once: the button gets the 160 text
            // and the click handler is called directly, which runs case "160".
            if (transportOnly)
            {
                EventArgs e = new EventArgs();
                BTNControlGrabbing.Text = languages.GetC(160);
                BTNControlGrabbing_Click(this, e);
            }
            else
            {
                BTNControlGrabbing.Text = languages.GetC(149);
            }
            
            // Any failure while setting the label text is ignored, so the constructor always
            // continues.
            try
            {
                TheTargetDir.Text = theStartUrl;
            }
            catch (Exception)
            {
            }
            SetFrameGrabberValues(aStartUrl, targetSize, theStartNo, frameCount, imgType);
            Show();
            UpdateImgBox(aBitmap, picBoxRect);
            this.BringToFront();
            CineFilmFrame.gammaS = CineFrameCatcher.theProjParms.GetProjParmS("gammaCorr");
            // A comma is turned into a point and the text is parsed with the invariant culture, so
            // both "1,2" and "1.2" give 1.2f.
            CineFilmFrame.gammaF = (float)double.Parse(CineFilmFrame.gammaS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            TBXGammaCor.Text = CineFrameCatcher.theProjParms.GetProjParmS("gammaCorr");

            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // The final default position of FrameDefiner: on a screen 1920 pixels wide it is left
            // = 1020.
            int newLeft = screenWidth - 900;
            defLocation = new Point(newLeft, Location.Y);

            this.Validate();
        }
        #endregion

        #region Public methods ***************************************************************
        /// <summary>
        /// Reloads all correction values from the project parameters. Each value must be numeric
        /// text; otherwise a FormatException is thrown, and the fields read before it stay updated.
        /// Scaling: brightness 50 gives 0.5; rotValue, shRadius and shStrength are read as the
        /// settings window shows them ("-2,5", "3.0", "0,55"), into the fields FinalTest uses.
        /// </summary>
        public static void GetImageValues()
        {
            CineFilmFrame.rotangleS = CineFrameCatcher.theProjParms.GetProjParmS("rotValue").Trim();
            CineFilmFrame.rotangle = double.Parse(CineFilmFrame.rotangleS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.deltaRedS = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed").Trim();
            // Convert.ToInt32 on text throws FormatException for non-integer text such as "1.5";
            // the fields already read keep their new values.
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS);
            CineFilmFrame.deltaGreenS = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen").Trim();
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS);
            CineFilmFrame.deltaBlueS = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue").Trim();
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS);
            CineFilmFrame.brightnessS = CineFrameCatcher.theProjParms.GetProjParmS("brightness").Trim();
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS);
            // Dividing by 100D keeps the fraction: a brightness of 75 gives 0.75f, not 0.
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100D);
            CineFilmFrame.contrastS = CineFrameCatcher.theProjParms.GetProjParmS("deltaContr").Trim();
            CineFilmFrame.contrastI = Convert.ToInt32(CineFilmFrame.contrastS);
            CineFilmFrame.gammaS = CineFrameCatcher.theProjParms.GetProjParmS("gammaCorr").Trim();
            // This one value is parsed with the current culture's number format, unlike the
            // comma-to-point invariant parses around it.
            CineFilmFrame.gammaF = (float)Convert.ToDouble(CineFilmFrame.gammaS);
            CineFilmFrame.radiusS = CineFrameCatcher.theProjParms.GetProjParmS("shRadius").Trim();
            CineFilmFrame.radius = (float)double.Parse(CineFilmFrame.radiusS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.strengthS = CineFrameCatcher.theProjParms.GetProjParmS("shStrength").Trim();
            CineFilmFrame.strengthF = (float)double.Parse(CineFilmFrame.strengthS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.thresholdS = CineFrameCatcher.theProjParms.GetProjParmS("shTreshold").Trim();
            CineFilmFrame.threshold = Convert.ToInt32(CineFilmFrame.thresholdS);
        }

        #region IDisposable and object cleaning methods

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Terminate repeats the same three
        /// steps.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                Dispose(true);                  //Invoke the private Dispose method
                GC.SuppressFinalize(this);      //Mark this object as cleaned up
                disposed = true;                //Avoids double dispose
            }
        }

        /// <summary>
        /// Finalizer path: Dispose(false) skips the designer container and only runs the base
        /// cleanup.
        /// </summary>
        ~FrameCatcher()                            // destructor
        {
            Dispose(false);
        }

        /// <summary>
        /// Performs the same steps as Dispose; BtnTerminate_Click clears disposed first, so the
        /// steps run even if they already ran once.
        /// </summary>
        public void Terminate()
        {
            if (!disposed)
            {
                Dispose(true);                  //Invoke the private Dispose method
                GC.SuppressFinalize(this);      //Mark this object as cleaned up
                disposed = true;                //Avoids double dispose
            }
        }

        /// <summary>
        /// The designer container is released only on an explicit dispose; the base Form then
        /// releases the window handle and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
       
        /// <summary>
        /// Called from the worker thread as well as the UI thread. Invoke blocks the worker until
        /// the UI thread has set the text, and errors from setting the text are ignored.
        /// </summary>
        public void SetStatusLbl(string msgText)
        {
            if (lblStatus.InvokeRequired)
            {
                SetLblStatusDelegate aDelegate = new SetLblStatusDelegate(SetStatusLbl);
                this.Invoke(aDelegate, new object[] { msgText });
            }
            else
            {
                try
                {
                    lblStatus.Text = msgText;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// The worker is started from UI click handlers, so this handler runs on the UI thread. The
        /// start text is set first and may be replaced by the branches below.
        /// </summary>
        private void bwFC_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Exception error = e.Error;
            bool canceled = e.Cancelled;
            BTNControlGrabbing.Text = languages.GetC(149);
            // A cancellation takes priority over an error: the error is dropped and only the
            // stopped status is shown.
            if (canceled)
            {
                SetStatusLbl(languages.GetC(150));
                error = null;
            }

            if (error != null)
            {
                if (actImage == theEndNo)
                {
                    SetStatusLbl(languages.GetC(152));
                    CineFrameCatcher.actInstance.BtnFindStartFrame_Click(CineFrameCatcher.actInstance, null);
                }
                else
                {
                    // The error message goes to the main window, thePausePos takes the last frame
                    // number reached, and the button shows the resume text, so the next click
                    // continues from that frame.
                    SetStatusLbl(languages.GetC(164));
                    CineFrameCatcher.actInstance.SetText(languages.GetC(164) + "  -  " + e.Error.Message + languages.GetC(183));
                    thePausePos = imageNoI;
                    BTNControlGrabbing.Text = languages.GetC(148);
                }
            }
            else
            {
                if (transportOnly)
                {
                    TerminateCatching();
                }
                else
                {
                    // After a pause the worker has set theEndNo to the frame being processed,
                    // which equals imageNoI, so this branch shows the resume text. A run that ends
                    // normally leaves imageNoI at theEndNo-1 and takes the else branch.
                    if (imageNoI >= theEndNo)
                    {
                        SetStatusLbl(languages.GetC(150));
                        BTNControlGrabbing.Text = languages.GetC(148);
                    }
                    else
                    {
                        SetStatusLbl(languages.GetC(152));
                        BTNControlGrabbing.Text = languages.GetC(149);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the end number saved before any pause, waits one second on the calling thread,
        /// returns focus to the main window, and then disposes this window.
        /// </summary>
        public void TerminateCatching()
        {
            theEndNo = currEndNo;
            Thread.Sleep(1000);
            CineFrameCatcher.actInstance.BringToFront();       
            this.Dispose();
        }

        /// <summary>
        /// Applies new run values to an existing window. The format chosen here goes to this form's
        /// theImgFmt, not to CineFilmFrame.theImgFmt.
        /// </summary>
        public void SetFrameGrabberValues(string aStartUrl, Size targetSize, int startNo, int frameCount, string imgType)
        {
            theFrameCount = frameCount;
            theImgType = imgType.ToUpper();
            if (aStartUrl.Length == 0)
            {
                transportOnly = true;
                theStartUrl = "";
            }
            else
            {
                transportOnly = false;
                theStartUrl = aStartUrl;
            }
            //    set image format
            theImgFmt = System.Drawing.Imaging.ImageFormat.Jpeg;
            if (theImgType.StartsWith("J"))
            {
                theImgFmt = System.Drawing.Imaging.ImageFormat.Jpeg;
            }
            if (theImgType.StartsWith("B"))
            {
                theImgFmt = System.Drawing.Imaging.ImageFormat.Bmp;
            }
            if (theImgType.StartsWith("P"))
            {
                theImgFmt = System.Drawing.Imaging.ImageFormat.Png;
            }
            // In transport-only mode the handler is invoked with null arguments; the handler reads
            // only the button text.
            if (transportOnly)
            {
                BTNControlGrabbing.Text = languages.GetC(160);
                BTNControlGrabbing_Click(this, null);
            }
            TheTargetDir.Text = theStartUrl;
        }

        /// <summary>
        /// All texts come from the language table by number. The colour label shows the three
        /// stored deltas as "r , g , b", for example "2 , 0 , -1".
        /// </summary>
        public void SetLables()
        {
            this.Text = languages.GetC(142);
            BtnTerminate.Text = languages.GetC(215);
            BTNUp.Text = languages.GetL(63);
            BTNDown.Text = languages.GetL(64);
            BtnToDefiner.Text = languages.GetC(224);
            LBLRGBVals.Text = languages.GetC(250);
            // Reads the CineFilmFrame delta strings, so GetImageValues or a delta button must
            // already have set them.
            LBLColCorVals.Text = CineFilmFrame.deltaRedS.Trim() + " , " + CineFilmFrame.deltaGreenS.Trim()
                +" , " + CineFilmFrame.deltaBlueS.Trim();
            LBLTargetDir.Text = languages.GetC(143);
            TheTargetDir.Text = "";
            LBLActImageNumber.Text = languages.GetC(144);
            LBLGammaCor.Text = languages.GetL(62);
            TBXGammaCor.Text = CineFilmFrame.gammaS;
            theImageNumber.Text = "";
            LBLLastImgNo.Text = languages.GetC(157);
            LBLAdjustBorders.Text = languages.GetC(244);
            CBXShutdown.Text = languages.GetC(225);
            BtnTerminate.Enabled = true;
            if (!transportOnly)
            {
                SetStatusLbl(languages.GetC(150));
                BTNControlGrabbing.Text = languages.GetC(149);
            }
            else
            {
                SetStatusLbl(languages.GetC(160));
                BTNControlGrabbing.Text = languages.GetC(160);
            }
        }

        /// <summary>
        /// The text goes to lblPperCent while InvokeRequired is tested on theImageNumber; both
        /// belong to this form, so the answer is the same. The outer catch also absorbs failures of
        /// Invoke itself.
        /// </summary>
        public void SetLastImg(string lastImg)
        {
            try
            {
                if (theImageNumber.InvokeRequired)
                {
                    SetLastImgNo aDelegate = new SetLastImgNo(SetLastImg);
                    this.Invoke(aDelegate, new object[] { lastImg });
                }
                else
                {
                    try
                    {
                        lblPperCent.Text = lastImg;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Marshals to the UI thread like SetStatusLbl; the worker calls it once or twice per
        /// frame.
        /// </summary>
        public void SetImgNo(string msgText)
        {
            if (theImageNumber.InvokeRequired)
            {
                SetImageNumber aDelegate = new SetImageNumber(SetImgNo);
                this.Invoke(aDelegate, new object[] { msgText });
            }
            else
            {
                try
                {
                    theImageNumber.Text = msgText;
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        #region  event handlers ***************************************************************
        /// <summary>
        /// The button text acts as the state: start (149) leads to 147, a click on 147 requests a
        /// pause and shows 148, a click on 148 resumes and shows 147 again, and 160 starts
        /// transport and shows 147.
        /// </summary>
        private void BTNControlGrabbing_Click(object sender, EventArgs e)
        {
            bool result=false;
            // The checks run in order and the last match wins, so the exact-match checks below
            // override this Contains test when both apply.
            if (BTNControlGrabbing.Text.Contains(languages.GetC(149)))      //  start grabbing
            {
                buttonStatus = "149";
                BtnToDefiner.Enabled = false;
                BtnTerminate.Enabled = true;
            }
            if (BTNControlGrabbing.Text == languages.GetC(147))         //  continue grabbing (first click)
            {
                buttonStatus = "147";
                BtnToDefiner.Enabled = true;
            }
            if (BTNControlGrabbing.Text == languages.GetC(148))         // pause request (second click)
            {
                buttonStatus = "148";
            }
            if (BTNControlGrabbing.Text == languages.GetC(149))         // start request (first click)
            {
                buttonStatus = "149";
            }
            if (BTNControlGrabbing.Text == languages.GetC(160))         //  Fwd/run 700   (60) first click
            {
                buttonStatus = "160";
            }
            switch (buttonStatus)
            {
                // Only raises the flag: the worker finishes the frame it is on and then sets
                // thePausePos to the next frame, which replaces the value stored here. Any
                // exception in this block is ignored.
                case "147":     //  continue grabbing (first click)
                    try
                    {
                        FrameDefiner.actInstance.SetVisibility(true, defLocation);
                        thePausePos = imageNoI;
                        FrameCatcher.pauseRequest = true;
                        CineFrameCatcher.actInstance.SetTransportStatus(true);
                        SetStatusLbl(languages.GetC(150));
                        BTNControlGrabbing.Text = languages.GetC(148);
                        CineFrameCatcher.actInstance.SetText("");
                        CineFrameCatcher.actInstance.BringToFront();
                        BtnToDefiner.Enabled = true;
                        BtnToDefiner.Select();
                    }
                    catch (Exception)
                    {
                    }
                    break;
                // Resumes from thePausePos. If remainingFrames still equals the configured count,
                // the run continues to the original end: start 100, count 500 and a pause at 250
                // resume at 251 and give 349 more frames, ending at 600. Otherwise a fresh block of frameCountI
                // frames starts at the pause position.
                case "148":     //  pause grabbing (second click)
                    FrameCatcher.pauseRequest = false;
                    BtnToDefiner.Enabled = false;
                    FrameDefiner.actInstance.SetVisibility(false, defLocation);
                    BTNControlGrabbing.Text = languages.GetC(147);
                    theStartNo = thePausePos;
                    if (remainingFrames == CineFrameCatcher.frameCountI)
                    {
                        remainingFrames = theOrgEndNo - thePausePos;
                        theEndNo = theOrgEndNo;
                        currEndNo = theEndNo;
                    }
                    else
                    {
                        remainingFrames = CineFrameCatcher.frameCountI;
                        theEndNo = thePausePos + remainingFrames;
                        currEndNo = theEndNo;
                    }
                    this.BringToFront();
                    // Nothing is started when no frames remain, for example when the pause
                    // happened at the original end; the button then returns to the start text.
                    if (remainingFrames > 0)
                    {
                        CineFrameCatcher.actInstance.SetTransportStatus(false);
                        SetStatusLbl(languages.GetC(153));
                        // The port is opened only if it is closed and a port name has been chosen;
                        // otherwise the worker starts with the port as it is.
                        result = theSerialCOMPorts.GetOpenState();
                        if (!result)
                        {
                            if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                            {
                                theSerialCOMPorts.OpenPort();
                            }
                        }
                        startTime = DateTime.Now;
                        // If the worker is still finishing the paused frame, this click updates
                        // the numbers but starts no new run.
                        if (!bwFC.IsBusy)
                        {
                            bwFC.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        SetStatusLbl(languages.GetC(152));
                        BTNControlGrabbing.Text = languages.GetC(149);
                    }
                    break;
                // BtnFindStartFrame_Click runs on the main window first, and startFrameI and
                // frameCountI are read only after it; swapping these steps would use stale values.
                // Example: start 100 and count 500 give end 600.
                case "149":     //  start/continue grabbing (first click)
                    FrameCatcher.pauseRequest = false;
                    BtnToDefiner.Enabled = false;
                    FrameDefiner.actInstance.SetVisibility(false, defLocation);
                    BTNControlGrabbing.Text = languages.GetC(147);
                    CineFrameCatcher.actInstance.BtnFindStartFrame_Click(CineFrameCatcher.actInstance, null);
                    theStartNo = CineFrameCatcher.startFrameI;
                    theFrameCount = CineFrameCatcher.frameCountI;
                    theEndNo = theStartNo + theFrameCount;
                    currEndNo = theEndNo;
                    remainingFrames = theFrameCount;
                    SetStatusLbl(languages.GetC(153));
                    result = theSerialCOMPorts.GetOpenState();
                    if (!result)
                    {
                        if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                        {
                            theSerialCOMPorts.OpenPort();
                        }
                    }
                    // The main window's transport buttons are disabled so that no manual transport
                    // runs while frames are being grabbed.
                    CineFrameCatcher.actInstance.BtnStopTransport.Enabled = false;
                    CineFrameCatcher.actInstance.BtnStartTransport.Enabled = false;
                    startTime = DateTime.Now;
                    if (!bwFC.IsBusy)
                    {
                        aCount = 0;
                        try
                        {
                            bwFC.RunWorkerAsync();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    else
                    {
                        aCount++;
                    }
                    break;
                // The end set here is not final: in transport-only mode DoWork replaces theEndNo
                // with the main window's move count.
                case "160":     //  Fwd/run 700   (60) first click
                    FrameCatcher.pauseRequest = false;
                    BTNControlGrabbing.Text = languages.GetC(147);
                    theEndNo =theStartNo+ theTransportCount;
                    SetStatusLbl(languages.GetC(153));
                    result = theSerialCOMPorts.GetOpenState();
                    if (!result)
                    {
                        if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                        {
                            theSerialCOMPorts.OpenPort();
                        }
                    }
                    // The window is shrunk to 2×2 pixels at the top-left corner for the whole
                    // transport run.
                    this.Size = new Size(2, 2);
                    this.Location = new Point(0, 0);
                    startTime = DateTime.Now;
                    if (!bwFC.IsBusy)
                    {
                        bwFC.RunWorkerAsync();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The worker reads the request only at its per-frame check in the normal frame branch, and
        /// then sets e.Cancel.
        /// </summary>
        public void CancelGrabbing()
        {
            bwFC.CancelAsync();
        }

        /// <summary>
        /// Calculates the estimated end
        /// </summary>
        /// <param name="performedFrames">Processed frames</param>
        /// <param name="toDoFrames">Frames to do</param>
        private void CalculateEstEnd(int performedFrames, int toDoFrames)
        {
            long actDiff;
            long averageTicks;
            long restCol;
            long restO;
            // The number of DateTime ticks in one minute (10,000,000 ticks per second × 60);
            // dividing it by the average ticks per frame gives frames per minute.
            long framesPerMinute = 600000000;
            actDiff = actTime.Ticks - startTime.Ticks;
            // The estimate is made only after more than one frame. Example: 20 frames in 40 s give
            // 20,000,000 ticks per frame and 30 frames per minute; with 80 frames left,
            // 400,000,000 + 1,600,000,000 ticks = 200 s after the start time.
            if (performedFrames > 1)
            {
                averageTicks = actDiff / performedFrames;
                framesPerMinute = Math.Abs(framesPerMinute / averageTicks);

                restCol = averageTicks * toDoFrames;
                restO = actDiff + restCol;
                TimeSpan restHour = new TimeSpan(restO);
                estEndTime = startTime.Add(restHour);

                CineFrameCatcher.actInstance.SetText(languages.GetM(44) + estEndTime.ToString() + languages.GetM(54) + Convert.ToInt32(framesPerMinute).ToString());
            }
        }

        /// <summary>
        /// Smooths the horizontal offset over the last ten frames and rejects jumps. The loop moves
        /// entries 8..0 to 9..1, which drops the oldest, and sums the nine kept values. Both
        /// averages use integer division and round toward zero.
        /// </summary>
        public static int getSmoothedXDiff(int lastXDiff)
        {
            int zz,k =0;
            int lastSmoothedValue=0;
            int sumRest2 = 0;
            int theNextVal = 0;
            int sumRest = 0;

            sumRest2 =0;
            for (zz =0; zz <9; zz++)
            {
                k = 8-zz;
                last10XDiff[k + 1] = last10XDiff[k];
                sumRest2+=last10XDiff[k + 1];
            }
            lastSmoothedValue = sumRest2/9;
            last10XDiff[0] = lastXDiff;
            //  build the sum which we want to scan
            sumRest = sumRest2 + lastXDiff;
            theNextVal = sumRest / 10 ;
            // Example starting from all zeros: a new offset of 30 gives 30/10 = 3, which is within
            // 5 of 0 and is returned; an offset of 70 gives 7, which is more than 5 away, so the
            // previous average of 0 is returned. The raw value is stored either way.
            if (Math.Abs(theNextVal - lastSmoothedValue) > 5)
            {
                theNextVal = lastSmoothedValue;
            }
            return theNextVal;
        }

        private void bwFC_DoWork(object sender, DoWorkEventArgs e)
        {
            string imageName ="";

            if (Program.doLogging)
            {
                LogFile.WriteLogRecordSpace();
                LogFile.WriteLogRecord(languages.GetL(36).Replace("&1", Convert.ToString(remainingFrames)));
                LogFile.WriteLogRecordSpace();
            }
            // Only the double form of the frame count is kept here.
            noFramesToProcess = Convert.ToDouble(theFrameCount);
            stepperSpeed = Convert.ToInt32(CineFrameCatcher.transSpeed);
            // Values above 2047 fall back to the defaults: a configured speed of 3000 becomes
            // 2000.
            if (stepperSpeed > 2047)
            {
                stepperSpeed = 2000;
            }
            acceleration = Convert.ToInt32(CineFrameCatcher.transAcceleration);
            if (acceleration > 2047)
            {
                acceleration = 500;
            }

            // Stepper board: the port is opened if needed and speed and acceleration are sent
            // first; acceleration is sent only if the speed command succeeded.
            if (CineFrameCatcher.boardType.StartsWith("S"))
            {
                openState = theSerialCOMPorts.GetOpenState();
                if (!openState)
                {
                    if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                    {
                        theSerialCOMPorts.OpenPort();
                        openState = true;
                    }
                    else
                    {
                        openState = false;
                    }
                }
                if (openState)
                {
                    exceptionType = "";
                    result = theSerialCOMPorts.SendTMCMCommand(1, 5, 4, 0, stepperSpeed, 100, out exceptionType);
                    if (result)
                    {
                        exceptionType = "";
                        result = theSerialCOMPorts.SendTMCMCommand(1, 5, 5, 0, acceleration, 100, out exceptionType);
                        actualTicks = DateTime.Now.Ticks;
                        startTicks = actualTicks + waitTicks;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            // Text-command board: a move command is built only when no individual command is
            // configured, and it is shown in the main window.
            if (CineFrameCatcher.boardType.StartsWith("A"))
            {
                openState = theSerialCOMPorts.GetOpenState();
                if (!openState)
                {
                    if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                    {
                        theSerialCOMPorts.OpenPort();
                        openState = true;
                    }
                    else
                    {
                        openState = false;
                    }
                }
                if (openState)
                {
                    exceptionType = "";
                    LogFile.WriteLogRecord("646 indMovCmd A = " + CineFrameCatcher.individualMoveCommand);
                    if (CineFrameCatcher.individualMoveCommand.Trim().Length < 1)
                    {
                        moveCommand = CineFrameCatcher.CreateMoveCommand("");
                    }
                    aMsg = languages.GetM(52) + moveCommand;
                    CineFrameCatcher.actInstance.SetText(aMsg);
                    result = true;
                }
            }
   
            //  Transport only
            if (transportOnly)
            {
                // The transport count comes from the main window, and theStartNo is the loop's
                // first value.
                theEndNo = CineFrameCatcher.actInstance.GetMoveCount();
                //  take care of board 1
                if (CineFrameCatcher.boardType.StartsWith("S"))
                {
                    for (int k = theStartNo; k < theEndNo; k++)
                    {

                        exceptionType = " ";
                        // Each step sends a move of fixed size -51200 and keeps the answer as the
                        // target position, then polls with a second command until the reported
                        // position equals it. A stop request sets theEndNo to k, so the loop ends
                        // after this move.
                        result = theSerialCOMPorts.SendTMCMCommand(1, 4, 1, 0, -51200, 100, out exceptionType);
                        if (result)
                        {
                            targetMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                            motorRunning = true;
                        }
                        if (CineFrameCatcher.stopRequested)
                        {
                            theEndNo = k;
                        }
                        while (motorRunning)
                        {
                            exceptionType = "";
                            result = theSerialCOMPorts.SendTMCMCommand(1, 6, 1, 0, 0, 100, out exceptionType);
                            if (result)
                            {
                                actMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                                if (actMotorPosition == targetMotorPosition)
                                {
                                    motorRunning = false;
                                }
                            }
                        }
                    }
                }
                if (CineFrameCatcher.boardType.StartsWith("A"))
                {
                    // Each transport step waits for its command and the configured delay before
                    // the next one starts.
                    for (int k = theStartNo; k < theEndNo; k++)
                    {
                        MoveOneFrameArduino(k);
                    }
                }

            }
            else
            {
                // The last image name is shown before the loop: end 600 gives "000000599", whose
                // last six characters are "000599", followed by "." and the type, for example
                // "JPG".
                string imageNumber = "000000" + Convert.ToString(theEndNo - 1).Trim();
                imageNumber = imageNumber.Substring(imageNumber.Length - 6, 6);
                imageName = CineFrameCatcher.projId + CineFrameCatcher.subDir + imageNumber + "." + theImgType;
                SetLastImg(imageName);

                if (Program.doLogging)
                {
                    LogFile.WriteLogRecord(CineFrameCatcher.langValues.GetL(42));         //"extraction process started."
                    LogFile.WriteLogRecordSpace();
                }

                //   loop over the number of frames
                for (int doPos = theStartNo; doPos < theEndNo; doPos++)
                {
                    // Images from the previous frame are released before the next one is fetched.
                    disposeComplete = CineFilmFrame.DisposeImages();
                    Bitmap aRotBitmap = null;
                    ImgRetParm aParmI;
                    aParmI = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
                    int aDarkVal = aParmI.GetDarkVal();
                    aRotBitmap = aParmI.GetBitmap();
                    imageNoI = doPos;
                    // Zero-padded to six digits: frame 42 gives "000042".
                    imageNoS = "000000" + Convert.ToString(imageNoI).Trim();
                    imageNoS = imageNoS.Substring(imageNoS.Length - 6, 6);
                    imageName = CineFrameCatcher.projId + CineFrameCatcher.subDir + imageNoS + "." + theImgType;
                    // The target URL and the name are joined as they are, with no separator added
                    // between them.
                    imageID = theStartUrl + imageName;
                    //  Exchange frame detected
                    if (CineFilmFrame.isDark != 0)
                    {
                        // Dark branch: the frame is trimmed to the stored extraction rectangle
                        // without rotation or stabilisation, saved, and the film moved. A null
                        // frame cancels the run instead.
                        doMove = null;
                        workOnImage = null;
                        Rectangle darkRect;
                        darkRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
                        if (aRotBitmap == null)
                        {
                            saveComplete = true;
                            actInstance.CancelGrabbing();
                        }
                        else
                        {
                            AuxiliaryFunctions.SetBitmap(null);
                            aRotBitmap = AuxiliaryFunctions.TrimBitmap(aRotBitmap, darkRect);
                            // The task reads imageID and imageName when it runs; the WaitAll below
                            // keeps the next iteration from changing them first.
                            workOnImage = Task.Run(() => CineFilmFrame.PrepareImage(aRotBitmap, imageID, imageName, picBoxRect, doGC));
                        }
                        //  move one sprocketsHole after rotation
                        if (CineFrameCatcher.boardType.StartsWith("S"))
                        {
                            // The stepper move runs on the worker thread while the image task runs
                            // in parallel. The other board's move runs on its own task.
                            MoveOneFrameSteprocker(imageNoI);
                        }
                        if (CineFrameCatcher.boardType.StartsWith("A"))
                        {
                            try
                            {
                                // The lambda reads the field imageNoI when the task runs, which is
                                // safe because the loop waits for this task before changing it.
                                doMove = Task.Run(() => MoveOneFrameArduino(imageNoI));
                            }
                            catch (Exception ex)
                            {
                                LogFile.WriteLogRecord("Move Exception ex = " + ex.ToString());
                            }

                        }
                        Thread.Sleep(20);
                        if (!cancellationPending)
                        {
                            // While the camera is active, the frame just processed is recorded as
                            // the saved start frame; Convert.ToInt32("000042") gives 42.
                            if (CineFrameCatcher.cameraStatus)
                            {
                                CineFrameCatcher.savedStartFrameS = imageNoS;
                                CineFrameCatcher.savedStartFrameI = Convert.ToInt32(imageNoS);
                                SetImgNo(imageName);
                            }
                        }
                        //  wait for preparing and moving frame to be finished before returning and allow disposing images
                        Task.WaitAll(new Task[] { workOnImage, doMove }.Where(aTask => aTask != null).ToArray());
                        // The short waits before and after the WaitAll are fixed at 20 ms each.
                        Thread.Sleep(20);
                        if (Program.doLogging)
                        {
                            LogFile.WriteLogRecord(CineFrameCatcher.langValues.GetL(65) + imageID);
                        }
                    }
                    else
                    {
                        //  set up the initial values for correction
                        if (doPos == theStartNo)
                        {
                            // The first frame of a run sets the reference rectangle and the shift
                            // limits. A width of 1200 gives maxShiftX 20. For the vertical limit,
                            // film type "95" with the "A" board uses height/20 and every other
                            // case height/60: 900 gives 45 or 15.
                            rectLastFrame = CineFilmFrame.orgExtractRect;
                            maxShiftX = CineFilmFrame.orgExtractRect.Width / 60;
                            if (CineFilmFrame.filmType == "95")
                            {
                                if (CineFrameCatcher.boardType.StartsWith("A"))
                                {
                                    maxShiftY = CineFilmFrame.orgExtractRect.Height / 20;
                                }
                                else
                                {
                                    maxShiftY = CineFilmFrame.orgExtractRect.Height / 60; ;
                                }
                            }
                            else
                            {
                                maxShiftY = CineFilmFrame.orgExtractRect.Height / 60; ;
                            }
                            CineFilmFrame.stabilisationRect = CineFilmFrame.orgExtractRect;
                            previousExtraction = CineFilmFrame.stabilisationRect;
                        }
                        else
                        {
                            // Each later frame starts from the original extraction rectangle, so
                            // the corrections never accumulate. Film type "95" measures drift at
                            // the image centre, other types at the left border.
                            CineFilmFrame.stabilisationRect = CineFilmFrame.orgExtractRect;
                            if (CineFrameCatcher.movieType == "95")
                            {
                                xDiff = CineFilmFrame.xImageCenter - CineFilmFrame.xImageCenterStart;
                            }
                            else
                            {
                                xDiff = CineFilmFrame.xLeftBorder - CineFilmFrame.xLeftBorderStart;
                            }
                            xDiff = getSmoothedXDiff(xDiff);

                            yDiff = CineFilmFrame.yImageCenter - CineFilmFrame.yImageCenterStart;
                            if (CineFilmFrame.filmType == "95")
                            {
                                // Offsets of 5 pixels or less are ignored. An xDiff of 8 moves the
                                // rectangle 8 pixels left, the opposite of the measured drift; the
                                // "95" branch logs the position before and after.
                                if (Math.Abs(xDiff) > 5)
                                {

                                    if (Program.doLogging)
                                    {
                                        LogFile.WriteLogRecord("top right corner: X=" + CineFilmFrame.stabilisationRect.X.ToString()
                                        + ", Y=" + CineFilmFrame.stabilisationRect.Y.ToString());
                                    }
                                    CineFilmFrame.stabilisationRect.X = CineFilmFrame.stabilisationRect.X - xDiff;
                                    if (Program.doLogging)
                                    {
                                        LogFile.WriteLogRecord("new top right corner: X=" + CineFilmFrame.stabilisationRect.X.ToString()
                                        + ", Y=" + CineFilmFrame.stabilisationRect.Y.ToString());
                                    }
                                }
                                if (Math.Abs(yDiff) > 5)
                                {
                                    if (Program.doLogging)
                                    {
                                        LogFile.WriteLogRecord("top right corner: x=" + CineFilmFrame.stabilisationRect.X.ToString()
                                        + ", Y=" + CineFilmFrame.stabilisationRect.Y.ToString());
                                    }
                                    CineFilmFrame.stabilisationRect.Y = CineFilmFrame.stabilisationRect.Y - yDiff;
                                    if (Program.doLogging)
                                    {
                                        LogFile.WriteLogRecord("new top right corner: X=" + CineFilmFrame.stabilisationRect.X.ToString()
                                        + ", Y=" + CineFilmFrame.stabilisationRect.Y.ToString());
                                    }
                                }
                            }
                            else
                            {
                                // Same correction as the "95" branch, without logging.
                                if (Math.Abs(xDiff) > 5)
                                {
                                    CineFilmFrame.stabilisationRect.X = CineFilmFrame.stabilisationRect.X - xDiff;
                                }
                                if (Math.Abs(yDiff) > 5)
                                {
                                    CineFilmFrame.stabilisationRect.Y = CineFilmFrame.stabilisationRect.Y - yDiff;
                                }
                            }
                            //  avoid too large or to small extraction
                            if ((Math.Abs(CineFilmFrame.orgExtractRect.X - previousExtraction.X) > maxShiftX)
                                || (Math.Abs(CineFilmFrame.orgExtractRect.Y - previousExtraction.Y) > maxShiftY))
                            {
                                // The jump test compares the original extraction rectangle, not
                                // the corrected one, with the last accepted rectangle. With
                                // maxShiftX 20, an X of 130 against a previous 100 differs by 30,
                                // so the previous rectangle is reused.
                                CineFilmFrame.stabilisationRect = previousExtraction;
                            }
                            else
                            {
                                // An accepted rectangle becomes the new reference for the next
                                // frame's jump test.
                                previousExtraction = CineFilmFrame.stabilisationRect;
                                rectLastFrame = CineFilmFrame.stabilisationRect;
                            }
                        }
                        SetStatusLbl(languages.GetC(153));

                        actTime = DateTime.Now;
                        // At frame 120 of a run from 100 to 600, this passes 20 frames done and
                        // 480 to go.
                        CalculateEstEnd(doPos - theStartNo, theEndNo - doPos);
                        // theEndNo becomes the current position, so this frame is still captured
                        // and saved and then the loop ends; resuming starts at the next frame.
                        // theOrgEndNo keeps the end for resuming.
                        if (FrameCatcher.pauseRequest)
                        {
                            thePausePos = doPos + 1;
                            theOrgEndNo = theEndNo;
                            theEndNo = doPos;
                            currEndNo = theEndNo;
                            // Shows the resume text from the worker thread through Invoke.
                            SetButtonText(languages.GetC(148));
                        }
                        // This is checked before the frame is prepared, so the current frame is
                        // not saved, and savedStartFrameI records it as the next start. e.Cancel
                        // makes RunWorkerCompleted see Cancelled.
                        if (bwFC.CancellationPending)
                        {
                            cancellationPending = true;
                            //  further clean up is done in frameCatcher event handler
                            CineFrameCatcher.savedStartFrameI = doPos;
                            e.Cancel = true;
                            SetButtonText(languages.GetC(214));
                            // Setting doPos has no further effect, because the break leaves the
                            // loop directly.
                            doPos = theEndNo;
                            SetStatusLbl(languages.GetC(214));
                            CineFrameCatcher.actInstance.SetText(languages.GetM(100));
                            break;
                        }
                        SetImgNo(imageName);
                        SetTargetDir(theStartUrl);
                        //  garbage collection
                        getterCount++;
                        // With freqGCI 10, the 10th, 20th, 30th and later saved frames of the
                        // window's life get doGC true. A freqGCI of zero throws
                        // DivideByZeroException.
                        if ((getterCount % CineFrameCatcher.freqGCI) == 0)
                        {
                            doGC = true;
                        }
                        else
                        {
                            doGC = false;
                        }
                        // The image path is written to the log on every frame, whether or not
                        // Program.doLogging is set.
                        LogFile.WriteLogRecord(imageID);

                        //  next block runs parallel to motion
                        doMove = null;
                        workOnImage = null;
                        // Rotation by rotangle, with an optional flip, comes before trimming. The
                        // extraction rectangle is read again on every frame, so a change to the
                        // project parameters applies from the next frame.
                        aRotBitmap = AuxiliaryFunctions.RotateImage(aRotBitmap, CineFilmFrame.rotangle, CineFrameCatcher.flipImg);
                        Rectangle extrRect;
                        extrRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
                        //  solve shifting to right problem
                        AuxiliaryFunctions.SetBitmap(aRotBitmap);
                        aRotBitmap = AuxiliaryFunctions.TrimBitmap(aRotBitmap, extrRect);
                        workOnImage = Task.Run(() => CineFilmFrame.PrepareImage(aRotBitmap, imageID, imageName, picBoxRect, doGC));
                        if (CineFrameCatcher.boardType.StartsWith("S"))
                        {
                            MoveOneFrameSteprocker(imageNoI);
                        }
                        if (CineFrameCatcher.boardType.StartsWith("A"))
                        {
                            try
                            {
                                doMove = Task.Run(() => MoveOneFrameArduino(imageNoI));
                            }
                            catch (Exception ex)
                            {
                                LogFile.WriteLogRecord("Move Exception ex = " + ex.ToString());
                            }

                        }
                        Thread.Sleep(20);
                        if (!cancellationPending)
                        {
                            if (CineFrameCatcher.cameraStatus)
                            {
                                CineFrameCatcher.savedStartFrameS = imageNoS;
                                CineFrameCatcher.savedStartFrameI = Convert.ToInt32(imageNoS);
                                SetImgNo(imageName);
                            }
                        }
                        //  wait for preparing and moving frame to be finished before returning and allow disposing images
                        Task.WaitAll(new Task[] { workOnImage, doMove }.Where(aTask => aTask != null).ToArray());
                        Thread.Sleep(20);
                        exceptionType = "";
                        // The stepper board is sent the acceleration again after every frame, and
                        // the result overwrites the shared result field.
                        if (CineFrameCatcher.boardType.StartsWith("S"))
                        {
                            result = theSerialCOMPorts.SendTMCMCommand(1, 5, 5, 0, acceleration, 100, out exceptionType);
                        }
                        actualTicks = DateTime.Now.Ticks;
                        startTicks = actualTicks + waitTicks;
                        // Only frames of the normal branch update currImgNo; dark frames leave it
                        // as it was.
                        currImgNo = doPos;
                        if (Program.doLogging)
                        {
                            LogFile.WriteLogRecord(CineFrameCatcher.langValues.GetL(39) + imageID);             //"... image saved ->  : " + imageID);
                        }
                    }
                    if( currImgNo >= theEndNo)
                    {

                    }
                    else
                    {
                        // After a pause theEndNo equals currImgNo, so the empty branch above
                        // applies and no message is shown; otherwise an error message takes
                        // priority over the end message.
                        if( actError >0 )
                        {
                            CineFrameCatcher.actInstance.SetText(languages.GetM(102));
                        }
                        else
                        { 
                            if (currImgNo >= currEndNo)
                            {
                                CineFrameCatcher.actInstance.SetText(languages.GetM(88));
                            }
                        }
                    }
                }
            }
            //  handle shutdown checking, not after a pause or a stop
            //  it will wait again 5 secs before shut down 
            if (shutdownSet && !FrameCatcher.pauseRequest && !e.Cancel)
            {
                // Runs Windows' shutdown command, which powers off after 5 seconds. This is
                // skipped after a pause or a cancellation, because pauseRequest stays set and
                // e.Cancel is true.
                LogFile.WriteLogRecord(" Shutdown of computer requested !");
                Process.Start("shutdown", "/s /t 5");
            }
        }

        /// <summary>
        /// Lets the worker set the button text, which later drives the click handler's state.
        /// </summary>
        public void SetButtonText(string aText)
        {
            if (BTNControlGrabbing.InvokeRequired)
            {
                SetButtonText_Delegate aDelegate = new SetButtonText_Delegate(SetButtonText);
                this.Invoke(aDelegate, new object[] { aText });
            }
            else
            {
                BTNControlGrabbing.Text = aText;
            }
        }

        /// <summary>
        /// Marshals the target directory text to the UI thread, like the other setters.
        /// </summary>
        public void SetTargetDir(string aText)
        {
            if (TheTargetDir.InvokeRequired)
            {
                SetTargetDir_Delegate aDelegate = new SetTargetDir_Delegate(SetTargetDir);
                this.Invoke(aDelegate, new object[] { aText });
            }
            else
            {
                TheTargetDir.Text = aText;
            }
        }

        //  needed, otherwise start frame and frame count is not applied
        public void ReshowCatcher(string aStartUrl, Size actTargetSize, int startFrameI, int frameCountI, string imgType)
        {
            if (aStartUrl.Length == 0)
            {
                transportOnly = true;
                theStartUrl = "";
            }
            else
            {
                transportOnly = false;
                theStartUrl = aStartUrl;
            }
            // Only thePausePos takes the new start frame; theEndNo is still counted from
            // theStartNo. Example: theStartNo 100, start frame 250 and count 300 give a pause
            // position of 250 and an end of 400.
            thePausePos = theStartNo;
            if (thePausePos != startFrameI)
            {
                thePausePos = startFrameI;
            }
            theFrameCount = frameCountI;
            remainingFrames = theFrameCount;
            theEndNo = theStartNo + remainingFrames;
            theOrgEndNo = theEndNo;
            currEndNo = theEndNo;
            theImgType = imgType.ToUpper();
            this.BringToFront();
        }

        /// <summary>
        /// Returns the step distance for frame moveCount. The index uses the static sprocket count,
        /// and the 12-entry patterns require it to be 12. Each pattern entry of 1 adds one step to
        /// the average per frame.
        /// </summary>
        public static int setStepCorrectionS(int moveCount, int noSprocketsI)
        {
            Int32 i = 0;
            Int32 wait = 0;
            int stepsRevOverSocNo = CineFrameCatcher.stepsRevolutionI % noSprocketsI;
            int stepsOnAvg = CineFrameCatcher.stepsRevolutionI / noSprocketsI;
            int normalDist = stepsOnAvg * CineFrameCatcher.msPerFI;
            int fineTuneDist = (stepsOnAvg + 1) * CineFrameCatcher.msPerFI;
            int[] normalSeq = { 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0, 1 };
            int[] fineTuneSeq = { 1, 1, 0, 1, 1, 0, 1, 1, 0, 1, 1, 0 };
            i = moveCount % CineFrameCatcher.noSprocketsI;
            // A remainder of 4 lengthens 4 of the 12 frames, and any other remainder lengthens 8.
            // Example: 200 steps per revolution give an average of 16 and a remainder of 8, so
            // 8×17 + 4×16 = 200. Frame 14 gives index 2 and the normal distance of 16×msPerFI.
            if (stepsRevOverSocNo == 4)
            {
                if (normalSeq[i] == 0)
                {
 	                wait = normalDist;
                }
                else
                {
	                wait = fineTuneDist;
                }
            }
            else
            {
                if (fineTuneSeq[i] == 0)
                {
 	                wait = normalDist;
                }
                else
                {
	                wait = fineTuneDist;
                }
            }
            return wait;
        }

        /// <summary>
        /// Chooses between two configured command strings with the same 12-step pattern. Frame 23
        /// gives index 11; with a remainder of 4 that is a pattern 1, so the C12 command is used.
        /// </summary>
        public string setStepCorrectionA(int imgNumber)
        {
            string moveCmd = "";
            Int32 i = 0;
            int[] normalSeqA = { 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0, 1 };
            int[] fineTuneSeqA = { 1, 1, 0, 1, 1, 0, 1, 1, 0, 1, 1, 0 };
            int stepsRevOverSocNo = CineFrameCatcher.stepsRevolutionI % CineFrameCatcher.noSprocketsI;
            i = imgNumber % CineFrameCatcher.noSprocketsI;
            if (stepsRevOverSocNo == 4)
            {
                if (normalSeqA[i] == 0)
                {
 	                moveCmd = CineFrameCatcher.individualMoveCommand;
                }
                else
                {
	                moveCmd = CineFrameCatcher.individualMoveCommandC12;
                }
            }
            else
            {
                if (fineTuneSeqA[i] == 0)
                {
 	                moveCmd = CineFrameCatcher.individualMoveCommand;
                }
                else
                {
	                moveCmd = CineFrameCatcher.individualMoveCommandC12;
                }
            }
            return moveCmd;
        }
        
        public void MoveOneFrameSteprocker(int i)
        {
            exceptionType = " ";
            Int32 aMoveDistance = 0;
            // Without 12 sprockets the distance is one plain division: 200×16/8 = 400 steps, with
            // the fraction dropped.
            if(CineFrameCatcher.noSprocketsI == 12)
            {
                aMoveDistance = setStepCorrectionS(i, CineFrameCatcher.noSprocketsI);
                Console.WriteLine("FC i=" + i.ToString() + ", distance = " + aMoveDistance.ToString());

            }
            else
            {
                aMoveDistance = (CineFrameCatcher.stepsRevolutionI
                * CineFrameCatcher.msPerFI) / CineFrameCatcher.noSprocketsI;
            }
            Int32 aMotorID = 1;
            // issue target position
            if (CineFrameCatcher.moveType.StartsWith("b"))
            {
                aMoveDistance = -aMoveDistance;
            }
            // The target is taken from the move command's answer. The poll loop has no pause
            // between queries and returns only once a reported position equals that target; failed
            // queries are simply repeated.
            motorRunning = false;
            result = theSerialCOMPorts.SendTMCMCommand(1, 4, aMotorID, 0, aMoveDistance, 100, out exceptionType);
            if (result)
            {
                targetMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                motorRunning = true;
            }
            // wait for target position reached
            while (motorRunning)
            {
                exceptionType = "";
                result = theSerialCOMPorts.SendTMCMCommand(1, 6, 1, 0, 0, 100, out exceptionType);
                if (result)
                {
                    actMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                    if (actMotorPosition == targetMotorPosition)
                    {
                        motorRunning = false; ;
                    }
                }
            }
        }

        /// <summary>
        /// Sends one frame's command and, on success, waits transDelayI milliseconds, so a caller's
        /// WaitAll includes that delay. Exceptions are caught and stored in exceptionType, so the
        /// move task still completes normally.
        /// </summary>
        public void MoveOneFrameArduino(int imgNumber)
        {
            string moveCmd = "";

            try
            {
                exceptionType = " ";
                // With 12 sprockets the command follows the correction pattern for this frame
                // number; otherwise the single configured command is used.
                if (CineFrameCatcher.noSprocketsI == 12)
                {
                    moveCmd = setStepCorrectionA(imgNumber);
                }
                else
                {
                    moveCmd = CineFrameCatcher.individualMoveCommand;
                }
                result = CineFrameCatcher.theSerialCOMPorts.WriteCommandReadResponse(moveCmd);
                if (CineFrameCatcher.loggingEnabled)
                {
                    LogFile.WriteLogRecord("1121 Command = " + moveCmd + ", Result value triggered by sent command =" + result.ToString());
                }
                if (result == false)
                {
                    CineFrameCatcher.actInstance.SetText("ARDUINO: " + languages.GetM(51));
                }
                else
                {
                    Thread.Sleep(CineFrameCatcher.transDelayI);
                }
            }
            catch (Exception ex)
            {
                exceptionType = ex.GetType().ToString();
            }
        }

        private void CBxShutdown_CheckedChanged(object sender, EventArgs e)
        {
            shutdownSet = CBXShutdown.Checked;
        }

        /// <summary>
        /// Re-enables frame definition on the main window and resets theEndNo to the start.
        /// Clearing disposed makes Terminate run the dispose steps even if they already ran.
        /// </summary>
        private void BtnTerminate_Click(object sender, EventArgs e)
        {
            if (CineFrameCatcher.theFrameDefiner != null)
            {
                CineFrameCatcher.actInstance.BtnDefineFrame.Enabled = true;
            }
            CineFrameCatcher.actInstance.BringToFront();
            CineFrameCatcher.actInstance.BtnDefineFrame.Select();
            disposed = false;
            theEndNo = theStartNo;
            Terminate();
        }

        /// <summary>
        /// The button is disabled until the next pause click enables it again.
        /// </summary>
        private void BtnToDefiner_Click(object sender, EventArgs e)
        {
            BtnToDefiner.Enabled = false;
            FrameDefiner.actInstance.Show();
        }

        /// <summary>
        /// Draws directly onto the picture box's surface, so the next repaint of the box, which
        /// shows its Image zoomed, can cover the drawing.
        /// </summary>
        public void UpdateImgBox(Bitmap aBitmap, Rectangle aRect)
        {
            if (PBXGrabbedImage.InvokeRequired)
            {
                UpdateImgBoxDelegate aDelegate = new UpdateImgBoxDelegate(UpdateImgBox);
                this.Invoke(aDelegate, new object[] { aBitmap, aRect });
            }
            else
            {
                using (Graphics gfx = PBXGrabbedImage.CreateGraphics())
                {
                    gfx.DrawImage(aBitmap, aRect.X, aRect.Y, aRect.Width, aRect.Height);
                }
            }
        }
        #endregion

        #region Image shifting methods ***************************************************************
        /// <summary>
        /// Each click shifts the vertical image correction by 3 pixels, upward here and downward
        /// below.
        /// </summary>
        private void BTNBorderUp_Click(object sender, EventArgs e)
        {
            CineFilmFrame.yImageCorrection = CineFilmFrame.yImageCorrection-3;
        }

        private void BTNBorderDown_Click(object sender, EventArgs e)
        {
            CineFilmFrame.yImageCorrection = CineFilmFrame.yImageCorrection+3;
        }
        #endregion

        #region ColorCorrection update and store
        /// <summary>
        /// The value is taken from the text box rather than the stored field, so a value typed by
        /// hand is the base for the step. Text that does not parse throws FormatException. The new
        /// gamma is stored and saved at once.
        /// </summary>
        private void BTNP1_Click(object sender, EventArgs e)
        {
            string aGammaS = TBXGammaCor.Text.Trim();
            CineFilmFrame.gammaF = (float)double.Parse(aGammaS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.gammaF = CineFilmFrame.gammaF + 0.05F;
            // Convert.ToString uses the current culture, which can produce a comma; that is why
            // every parse replaces a comma with a point.
            CineFilmFrame.gammaS = Convert.ToString(CineFilmFrame.gammaF).Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("gammaCorr", CineFilmFrame.gammaS);
            TBXGammaCor.Text = CineFilmFrame.gammaS.Trim();
            CineFrameCatcher.theProjParms.SaveProjParms();
            this.Validate();
        }

        /// <summary>
        /// Mirror of the plus button: 1.0 becomes 0.95. Nothing stops the value from reaching zero
        /// or going below it.
        /// </summary>
        private void BTNM1_Click(object sender, EventArgs e)
        {
            string aGammaS = TBXGammaCor.Text.Trim();
            CineFilmFrame.gammaF = (float)double.Parse(aGammaS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.gammaF = CineFilmFrame.gammaF - 0.05F;
            CineFilmFrame.gammaS = Convert.ToString(CineFilmFrame.gammaF).Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("gammaCorr", CineFilmFrame.gammaS);
            TBXGammaCor.Text = CineFilmFrame.gammaS.Trim();
            CineFrameCatcher.theProjParms.SaveProjParms();
            this.Validate();
        }

        private void BTNRP_Click(object sender, EventArgs e)
        {
            ChangeDeltaRed(1);
        }

        private void BTNRM_Click(object sender, EventArgs e)
        {
            ChangeDeltaRed(-1);
        }

        /// <summary>
        /// Starts from the stored text, not from CineFilmFrame.deltaRedI, and leaves deltaRedI
        /// unchanged until GetImageValues runs again. Unlike the gamma buttons, this does not call
        /// SaveProjParms.
        /// </summary>
        private void ChangeDeltaRed(int corr)
        {
            string aDeltaRedS = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed");
            int deltaRedI = Convert.ToInt32(aDeltaRedS) + corr;
            CineFilmFrame.deltaRedS = Convert.ToString(deltaRedI).Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaRed", CineFilmFrame.deltaRedS);
            LBLColCorVals.Text = CineFilmFrame.deltaRedS.Trim() + " , " + CineFilmFrame.deltaGreenS.Trim() + " , " + CineFilmFrame.deltaBlueS.Trim();
        }

        private void BTNGP_Click(object sender, EventArgs e)
        {
            ChangeDeltaGreen(1);
        }

        private void BTNGM_Click(object sender, EventArgs e)
        {
            ChangeDeltaGreen(-1);
        }

        /// <summary>
        /// Same steps as ChangeDeltaRed, applied to the green delta.
        /// </summary>
        private void ChangeDeltaGreen(int corr)
        {
            string aDeltaGreenS = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen");
            int deltaGreenI = Convert.ToInt32(aDeltaGreenS) + corr;
            CineFilmFrame.deltaGreenS = Convert.ToString(deltaGreenI).Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaGreen", CineFilmFrame.deltaGreenS);
            LBLColCorVals.Text = CineFilmFrame.deltaRedS.Trim() + " , " + CineFilmFrame.deltaGreenS.Trim() + " , " + CineFilmFrame.deltaBlueS.Trim();
        }

        private void BTNBP_Click(object sender, EventArgs e)
        {
            ChangeDeltaBlue(1);
        }

        private void BTNBM_Click(object sender, EventArgs e)
        {
            ChangeDeltaBlue(-1);
        }

        /// <summary>
        /// Same steps as ChangeDeltaRed, applied to the blue delta.
        /// </summary>
        private void ChangeDeltaBlue(int corr)
        {
            string aDeltaBlueS = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue");
            int deltaBlueI = Convert.ToInt32(aDeltaBlueS) + corr;
            CineFilmFrame.deltaBlueS = Convert.ToString(deltaBlueI).Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaBlue", CineFilmFrame.deltaBlueS);
            LBLColCorVals.Text = CineFilmFrame.deltaRedS.Trim() + " , " + CineFilmFrame.deltaGreenS.Trim() + " , " + CineFilmFrame.deltaBlueS.Trim();
        }

        #endregion

        #region Instance variables ***************************************************
        private System.Windows.Forms.PictureBox PBXGrabbedImage;
        private System.Windows.Forms.Label LBLActImageNumber;
        private System.Windows.Forms.Label LBLTargetDir;
        private System.Windows.Forms.Label TheTargetDir;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label LBLLastImgNo;
        private System.Windows.Forms.Label lblActStatus;
        private System.Windows.Forms.Label theImageNumber;
        /// <summary>
        /// Shows the last image name of the run, which SetLastImg sets.
        /// </summary>
        private System.Windows.Forms.Label lblPperCent;
        private System.Windows.Forms.CheckBox CBXShutdown;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button BtnTerminate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.Label LBLPreStabilize;
        private System.Windows.Forms.Button BtnToDefiner;
        private System.Windows.Forms.Label LBLAdjustBorders;
        private System.Windows.Forms.Button BTNDown;
        private System.Windows.Forms.Button BTNUp;
        public System.Windows.Forms.Button BTNControlGrabbing;
        private System.Windows.Forms.Label LBLGammaCor;
        private System.Windows.Forms.TextBox TBXGammaCor;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Button BTNP1;
        private System.Windows.Forms.Button BTNM1;
        private System.Windows.Forms.Label LBLRot;
        private System.Windows.Forms.Button BTNRM;
        private System.Windows.Forms.Button BTNRP;
        private System.Windows.Forms.Button BTNGM;
        private System.Windows.Forms.Button BTNGP;
        private System.Windows.Forms.Button BTNBM;
        private System.Windows.Forms.Button BTNBP;
        private System.Windows.Forms.Label LBLGreen;
        private System.Windows.Forms.Label LBLBlue;
        private System.Windows.Forms.Label LBLRGBVals;
        private System.Windows.Forms.Label LBLColCorVals;

        #endregion


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameCatcher));
            this.BTNControlGrabbing = new System.Windows.Forms.Button();
            this.LBLActImageNumber = new System.Windows.Forms.Label();
            this.LBLTargetDir = new System.Windows.Forms.Label();
            this.TheTargetDir = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.LBLLastImgNo = new System.Windows.Forms.Label();
            this.lblActStatus = new System.Windows.Forms.Label();
            this.theImageNumber = new System.Windows.Forms.Label();
            this.lblPperCent = new System.Windows.Forms.Label();
            this.CBXShutdown = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnTerminate = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LBLPreStabilize = new System.Windows.Forms.Label();
            this.BtnToDefiner = new System.Windows.Forms.Button();
            this.LBLAdjustBorders = new System.Windows.Forms.Label();
            this.BTNDown = new System.Windows.Forms.Button();
            this.PBXGrabbedImage = new System.Windows.Forms.PictureBox();
            this.BTNUp = new System.Windows.Forms.Button();
            this.LBLGammaCor = new System.Windows.Forms.Label();
            this.TBXGammaCor = new System.Windows.Forms.TextBox();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.BTNP1 = new System.Windows.Forms.Button();
            this.BTNM1 = new System.Windows.Forms.Button();
            this.LBLRot = new System.Windows.Forms.Label();
            this.BTNRM = new System.Windows.Forms.Button();
            this.BTNRP = new System.Windows.Forms.Button();
            this.BTNGM = new System.Windows.Forms.Button();
            this.BTNGP = new System.Windows.Forms.Button();
            this.BTNBM = new System.Windows.Forms.Button();
            this.BTNBP = new System.Windows.Forms.Button();
            this.LBLGreen = new System.Windows.Forms.Label();
            this.LBLBlue = new System.Windows.Forms.Label();
            this.LBLRGBVals = new System.Windows.Forms.Label();
            this.LBLColCorVals = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PBXGrabbedImage)).BeginInit();
            this.SuspendLayout();
            // 
            // BTNControlGrabbing
            // 
            this.BTNControlGrabbing.Location = new System.Drawing.Point(11, 421);
            this.BTNControlGrabbing.Name = "BTNControlGrabbing";
            this.BTNControlGrabbing.Size = new System.Drawing.Size(133, 48);
            this.BTNControlGrabbing.TabIndex = 1;
            this.BTNControlGrabbing.Text = "p a u s e";
            this.BTNControlGrabbing.UseVisualStyleBackColor = true;
            this.BTNControlGrabbing.Click += new System.EventHandler(this.BTNControlGrabbing_Click);
            // 
            // LBLActImageNumber
            // 
            this.LBLActImageNumber.AutoSize = true;
            this.LBLActImageNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLActImageNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLActImageNumber.Location = new System.Drawing.Point(8, 323);
            this.LBLActImageNumber.Name = "LBLActImageNumber";
            this.LBLActImageNumber.Size = new System.Drawing.Size(97, 16);
            this.LBLActImageNumber.TabIndex = 2;
            this.LBLActImageNumber.Text = "image number:";
            // 
            // LBLTargetDir
            // 
            this.LBLTargetDir.AutoSize = true;
            this.LBLTargetDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLTargetDir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLTargetDir.Location = new System.Drawing.Point(8, 303);
            this.LBLTargetDir.Name = "LBLTargetDir";
            this.LBLTargetDir.Size = new System.Drawing.Size(100, 16);
            this.LBLTargetDir.TabIndex = 8;
            this.LBLTargetDir.Text = "target directory:";
            // 
            // TheTargetDir
            // 
            this.TheTargetDir.AutoSize = true;
            this.TheTargetDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TheTargetDir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.TheTargetDir.Location = new System.Drawing.Point(126, 305);
            this.TheTargetDir.Name = "TheTargetDir";
            this.TheTargetDir.Size = new System.Drawing.Size(91, 13);
            this.TheTargetDir.TabIndex = 9;
            this.TheTargetDir.Text = "no directory so far";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblStatus.Location = new System.Drawing.Point(323, 323);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(58, 16);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.Text = "running";
            // 
            // LBLLastImgNo
            // 
            this.LBLLastImgNo.AutoSize = true;
            this.LBLLastImgNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLLastImgNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLLastImgNo.Location = new System.Drawing.Point(8, 344);
            this.LBLLastImgNo.Name = "LBLLastImgNo";
            this.LBLLastImgNo.Size = new System.Drawing.Size(91, 16);
            this.LBLLastImgNo.TabIndex = 11;
            this.LBLLastImgNo.Text = "last image no:";
            // 
            // lblActStatus
            // 
            this.lblActStatus.AutoSize = true;
            this.lblActStatus.BackColor = System.Drawing.SystemColors.Menu;
            this.lblActStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblActStatus.Location = new System.Drawing.Point(271, 323);
            this.lblActStatus.Name = "lblActStatus";
            this.lblActStatus.Size = new System.Drawing.Size(55, 16);
            this.lblActStatus.TabIndex = 12;
            this.lblActStatus.Text = "Status:";
            // 
            // theImageNumber
            // 
            this.theImageNumber.AutoSize = true;
            this.theImageNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.theImageNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.theImageNumber.Location = new System.Drawing.Point(127, 323);
            this.theImageNumber.Name = "theImageNumber";
            this.theImageNumber.Size = new System.Drawing.Size(0, 16);
            this.theImageNumber.TabIndex = 3;
            // 
            // lblPperCent
            // 
            this.lblPperCent.AutoSize = true;
            this.lblPperCent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPperCent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblPperCent.Location = new System.Drawing.Point(127, 344);
            this.lblPperCent.Name = "lblPperCent";
            this.lblPperCent.Size = new System.Drawing.Size(0, 16);
            this.lblPperCent.TabIndex = 13;
            // 
            // CBXShutdown
            // 
            this.CBXShutdown.AutoSize = true;
            this.CBXShutdown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.CBXShutdown.Location = new System.Drawing.Point(271, 345);
            this.CBXShutdown.Name = "CBXShutdown";
            this.CBXShutdown.Size = new System.Drawing.Size(145, 17);
            this.CBXShutdown.TabIndex = 49;
            this.CBXShutdown.Text = "Shutdown wenn beendet";
            this.CBXShutdown.UseVisualStyleBackColor = true;
            this.CBXShutdown.CheckedChanged += new System.EventHandler(this.CBxShutdown_CheckedChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // BtnTerminate
            // 
            this.BtnTerminate.Location = new System.Drawing.Point(148, 423);
            this.BtnTerminate.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.BtnTerminate.Name = "BtnTerminate";
            this.BtnTerminate.Size = new System.Drawing.Size(124, 21);
            this.BtnTerminate.TabIndex = 53;
            this.BtnTerminate.Text = "-> main window (exit)";
            this.BtnTerminate.UseVisualStyleBackColor = true;
            this.BtnTerminate.Click += new System.EventHandler(this.BtnTerminate_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(61, 4);
            // 
            // LBLPreStabilize
            // 
            this.LBLPreStabilize.AutoSize = true;
            this.LBLPreStabilize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLPreStabilize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLPreStabilize.Location = new System.Drawing.Point(298, 365);
            this.LBLPreStabilize.Name = "LBLPreStabilize";
            this.LBLPreStabilize.Size = new System.Drawing.Size(12, 16);
            this.LBLPreStabilize.TabIndex = 54;
            this.LBLPreStabilize.Text = " ";
            // 
            // BtnToDefiner
            // 
            this.BtnToDefiner.Location = new System.Drawing.Point(148, 446);
            this.BtnToDefiner.Name = "BtnToDefiner";
            this.BtnToDefiner.Size = new System.Drawing.Size(123, 23);
            this.BtnToDefiner.TabIndex = 56;
            this.BtnToDefiner.Text = "to define window";
            this.BtnToDefiner.UseVisualStyleBackColor = true;
            this.BtnToDefiner.Click += new System.EventHandler(this.BtnToDefiner_Click);
            // 
            // LBLAdjustBorders
            // 
            this.LBLAdjustBorders.AutoSize = true;
            this.LBLAdjustBorders.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLAdjustBorders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLAdjustBorders.Location = new System.Drawing.Point(293, 426);
            this.LBLAdjustBorders.Name = "LBLAdjustBorders";
            this.LBLAdjustBorders.Size = new System.Drawing.Size(96, 16);
            this.LBLAdjustBorders.TabIndex = 57;
            this.LBLAdjustBorders.Text = "image borders";
            this.LBLAdjustBorders.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BTNDown
            // 
            this.BTNDown.Location = new System.Drawing.Point(343, 449);
            this.BTNDown.Name = "BTNDown";
            this.BTNDown.Size = new System.Drawing.Size(50, 20);
            this.BTNDown.TabIndex = 63;
            this.BTNDown.Text = "down";
            this.BTNDown.UseVisualStyleBackColor = true;
            this.BTNDown.Click += new System.EventHandler(this.BTNBorderDown_Click);
            // 
            // PBXGrabbedImage
            // 
            this.PBXGrabbedImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PBXGrabbedImage.Location = new System.Drawing.Point(7, 3);
            this.PBXGrabbedImage.Name = "PBXGrabbedImage";
            this.PBXGrabbedImage.Size = new System.Drawing.Size(400, 300);
            this.PBXGrabbedImage.TabIndex = 0;
            this.PBXGrabbedImage.TabStop = false;
            // 
            // BTNUp
            // 
            this.BTNUp.Location = new System.Drawing.Point(287, 449);
            this.BTNUp.Name = "BTNUp";
            this.BTNUp.Size = new System.Drawing.Size(50, 20);
            this.BTNUp.TabIndex = 64;
            this.BTNUp.Text = "up";
            this.BTNUp.UseVisualStyleBackColor = true;
            this.BTNUp.Click += new System.EventHandler(this.BTNBorderUp_Click);
            // 
            // LBLGammaCor
            // 
            this.LBLGammaCor.AutoSize = true;
            this.LBLGammaCor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLGammaCor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLGammaCor.Location = new System.Drawing.Point(8, 364);
            this.LBLGammaCor.Name = "LBLGammaCor";
            this.LBLGammaCor.Size = new System.Drawing.Size(83, 16);
            this.LBLGammaCor.TabIndex = 65;
            this.LBLGammaCor.Text = "gamma corr.";
            this.LBLGammaCor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBXGammaCor
            // 
            this.TBXGammaCor.Location = new System.Drawing.Point(118, 362);
            this.TBXGammaCor.Name = "TBXGammaCor";
            this.TBXGammaCor.Size = new System.Drawing.Size(37, 20);
            this.TBXGammaCor.TabIndex = 67;
            this.TBXGammaCor.Text = "1.0";
            this.TBXGammaCor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BTNP1
            // 
            this.BTNP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNP1.Location = new System.Drawing.Point(160, 361);
            this.BTNP1.Margin = new System.Windows.Forms.Padding(0);
            this.BTNP1.Name = "BTNP1";
            this.BTNP1.Size = new System.Drawing.Size(23, 23);
            this.BTNP1.TabIndex = 68;
            this.BTNP1.Text = "+";
            this.BTNP1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BTNP1.UseVisualStyleBackColor = true;
            this.BTNP1.Click += new System.EventHandler(this.BTNP1_Click);
            // 
            // BTNM1
            // 
            this.BTNM1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNM1.Location = new System.Drawing.Point(187, 361);
            this.BTNM1.Margin = new System.Windows.Forms.Padding(0);
            this.BTNM1.Name = "BTNM1";
            this.BTNM1.Size = new System.Drawing.Size(23, 23);
            this.BTNM1.TabIndex = 69;
            this.BTNM1.Text = "-";
            this.BTNM1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTNM1.UseVisualStyleBackColor = true;
            this.BTNM1.Click += new System.EventHandler(this.BTNM1_Click);
            // 
            // LBLRot
            // 
            this.LBLRot.AutoSize = true;
            this.LBLRot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLRot.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLRot.Location = new System.Drawing.Point(192, 392);
            this.LBLRot.Name = "LBLRot";
            this.LBLRot.Size = new System.Drawing.Size(18, 16);
            this.LBLRot.TabIndex = 70;
            this.LBLRot.Text = "R";
            this.LBLRot.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BTNRM
            // 
            this.BTNRM.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNRM.Location = new System.Drawing.Point(241, 389);
            this.BTNRM.Margin = new System.Windows.Forms.Padding(0);
            this.BTNRM.Name = "BTNRM";
            this.BTNRM.Size = new System.Drawing.Size(23, 23);
            this.BTNRM.TabIndex = 72;
            this.BTNRM.Text = "-";
            this.BTNRM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTNRM.UseVisualStyleBackColor = true;
            this.BTNRM.Click += new System.EventHandler(this.BTNRM_Click);
            // 
            // BTNRP
            // 
            this.BTNRP.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNRP.Location = new System.Drawing.Point(212, 389);
            this.BTNRP.Margin = new System.Windows.Forms.Padding(0);
            this.BTNRP.Name = "BTNRP";
            this.BTNRP.Size = new System.Drawing.Size(26, 23);
            this.BTNRP.TabIndex = 71;
            this.BTNRP.Text = "+";
            this.BTNRP.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BTNRP.UseVisualStyleBackColor = true;
            this.BTNRP.Click += new System.EventHandler(this.BTNRP_Click);
            // 
            // BTNGM
            // 
            this.BTNGM.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNGM.Location = new System.Drawing.Point(313, 387);
            this.BTNGM.Margin = new System.Windows.Forms.Padding(0);
            this.BTNGM.Name = "BTNGM";
            this.BTNGM.Size = new System.Drawing.Size(23, 23);
            this.BTNGM.TabIndex = 74;
            this.BTNGM.Text = "-";
            this.BTNGM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTNGM.UseVisualStyleBackColor = true;
            this.BTNGM.Click += new System.EventHandler(this.BTNGM_Click);
            // 
            // BTNGP
            // 
            this.BTNGP.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNGP.Location = new System.Drawing.Point(287, 387);
            this.BTNGP.Margin = new System.Windows.Forms.Padding(0);
            this.BTNGP.Name = "BTNGP";
            this.BTNGP.Size = new System.Drawing.Size(23, 23);
            this.BTNGP.TabIndex = 73;
            this.BTNGP.Text = "+";
            this.BTNGP.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BTNGP.UseVisualStyleBackColor = true;
            this.BTNGP.Click += new System.EventHandler(this.BTNGP_Click);
            // 
            // BTNBM
            // 
            this.BTNBM.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNBM.Location = new System.Drawing.Point(384, 387);
            this.BTNBM.Margin = new System.Windows.Forms.Padding(0);
            this.BTNBM.Name = "BTNBM";
            this.BTNBM.Size = new System.Drawing.Size(23, 23);
            this.BTNBM.TabIndex = 76;
            this.BTNBM.Text = "-";
            this.BTNBM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTNBM.UseVisualStyleBackColor = true;
            this.BTNBM.Click += new System.EventHandler(this.BTNBM_Click);
            // 
            // BTNBP
            // 
            this.BTNBP.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTNBP.Location = new System.Drawing.Point(358, 387);
            this.BTNBP.Margin = new System.Windows.Forms.Padding(0);
            this.BTNBP.Name = "BTNBP";
            this.BTNBP.Size = new System.Drawing.Size(23, 23);
            this.BTNBP.TabIndex = 75;
            this.BTNBP.Text = "+";
            this.BTNBP.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BTNBP.UseVisualStyleBackColor = true;
            this.BTNBP.Click += new System.EventHandler(this.BTNBP_Click);
            // 
            // LBLGreen
            // 
            this.LBLGreen.AutoSize = true;
            this.LBLGreen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLGreen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLGreen.Location = new System.Drawing.Point(266, 390);
            this.LBLGreen.Name = "LBLGreen";
            this.LBLGreen.Size = new System.Drawing.Size(18, 16);
            this.LBLGreen.TabIndex = 77;
            this.LBLGreen.Text = "G";
            this.LBLGreen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBLBlue
            // 
            this.LBLBlue.AutoSize = true;
            this.LBLBlue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLBlue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLBlue.Location = new System.Drawing.Point(340, 391);
            this.LBLBlue.Name = "LBLBlue";
            this.LBLBlue.Size = new System.Drawing.Size(17, 16);
            this.LBLBlue.TabIndex = 78;
            this.LBLBlue.Text = "B";
            this.LBLBlue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBLRGBVals
            // 
            this.LBLRGBVals.AutoSize = true;
            this.LBLRGBVals.BackColor = System.Drawing.SystemColors.Menu;
            this.LBLRGBVals.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLRGBVals.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLRGBVals.Location = new System.Drawing.Point(8, 392);
            this.LBLRGBVals.Name = "LBLRGBVals";
            this.LBLRGBVals.Size = new System.Drawing.Size(100, 16);
            this.LBLRGBVals.TabIndex = 79;
            this.LBLRGBVals.Text = "color correction";
            // 
            // LBLColCorVals
            // 
            this.LBLColCorVals.AutoSize = true;
            this.LBLColCorVals.BackColor = System.Drawing.SystemColors.Menu;
            this.LBLColCorVals.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLColCorVals.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LBLColCorVals.Location = new System.Drawing.Point(115, 392);
            this.LBLColCorVals.Name = "LBLColCorVals";
            this.LBLColCorVals.Size = new System.Drawing.Size(76, 16);
            this.LBLColCorVals.TabIndex = 80;
            this.LBLColCorVals.Text = "rrr/ggg/bbb";
            // 
            // FrameCatcher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 476);
            this.Controls.Add(this.LBLColCorVals);
            this.Controls.Add(this.LBLRGBVals);
            this.Controls.Add(this.LBLBlue);
            this.Controls.Add(this.LBLGreen);
            this.Controls.Add(this.BTNBM);
            this.Controls.Add(this.BTNBP);
            this.Controls.Add(this.BTNGM);
            this.Controls.Add(this.BTNGP);
            this.Controls.Add(this.BTNRM);
            this.Controls.Add(this.BTNRP);
            this.Controls.Add(this.LBLRot);
            this.Controls.Add(this.BTNM1);
            this.Controls.Add(this.BTNP1);
            this.Controls.Add(this.TBXGammaCor);
            this.Controls.Add(this.LBLGammaCor);
            this.Controls.Add(this.BTNUp);
            this.Controls.Add(this.BTNDown);
            this.Controls.Add(this.LBLAdjustBorders);
            this.Controls.Add(this.BtnToDefiner);
            this.Controls.Add(this.LBLPreStabilize);
            this.Controls.Add(this.BtnTerminate);
            this.Controls.Add(this.CBXShutdown);
            this.Controls.Add(this.lblPperCent);
            this.Controls.Add(this.lblActStatus);
            this.Controls.Add(this.LBLLastImgNo);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.TheTargetDir);
            this.Controls.Add(this.LBLTargetDir);
            this.Controls.Add(this.theImageNumber);
            this.Controls.Add(this.LBLActImageNumber);
            this.Controls.Add(this.BTNControlGrabbing);
            this.Controls.Add(this.PBXGrabbedImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrameCatcher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Frame grabbing controller";
            ((System.ComponentModel.ISupportInitialize)(this.PBXGrabbedImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Delegates  
        /// <summary>
        /// These delegate types let the setters pass themselves to Invoke when called from the
        /// worker thread.
        /// </summary>
        public delegate void SetLblStatusDelegate(string msgText);
        public delegate void SetButtonText_Delegate(string aText);
        public delegate void SetTargetDir_Delegate(string aText);
        public delegate void SetLastImgNo(string lastImg);
        public delegate void SetImageNumber(string aText);
        public delegate void UpdateImgBoxDelegate(Bitmap aBitmap, Rectangle aRect);
        #endregion
    }
}
