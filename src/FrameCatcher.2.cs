/*
 * Runs the frame-grabbing window. It shows the latest grabbed image and drives a BackgroundWorker
 * that grabs and saves frames or, when the target directory is empty, only moves the film. Each
 * click on the grab button is dispatched on the button's current text, so its label also holds the
 * state of a start, pause and restart cycle. The worker loop frees the previous images and polls
 * VideoFrames until a frame is ready; it keeps the extraction rectangle stable, saves the image
 * through VideoFrames.PrepareImage and advances the film one frame with a TMCM steprocker or an
 * Arduino board, chosen by the first letter of CineFrameCatcher.boardType. The UI thread and the
 * worker share the frame counters and static flags such as pauseRequest, which the worker checks
 * once per frame, and every label update from the worker goes through Invoke. When the worker
 * ends, the completion handler sets the button text and status according to whether the run was
 * cancelled, failed, paused or finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

//  Purpose: extraction of video frames and frame sequences from Super8 and 9.5 mm films

namespace CineFrameCatcher
{  
    /// <summary>
    /// The constructor stores each new window in the static actInstance, and many members below are
    /// static, so their values are shared with the rest of the program and outlive a single run.
    /// </summary>
    public class FrameCatcher : Form, IDisposable
    {
        //instance variables
        public static FrameCatcher actInstance;

        public static FrameDefiner theFrameDefiner;
        public static Bitmap tempBMP;
        public static Bitmap resizedTempBMP;
        public static Accord.Imaging.Filters.RotateBicubic rotateFilter;

        /// <summary>
        /// Read after each frame: a positive value makes the loop post text 102 instead of the
        /// end-of-grab text 88.
        /// </summary>
        public static int actError = 0;
        public static int aCount = 0;
        /// <summary>
        /// Largest change of the extraction rectangle's X (and, on the next field, Y) between
        /// frames that the grab loop still accepts. The constructor first sets both from the bitmap
        /// size, and the first frame of each run sets them again from its extracted rectangle.
        /// </summary>
        public static int maxShiftX = 0;
        public static int maxShiftY = 0;

        //sprocket-hole position
        public Rectangle destinationRect;  //target rectangle
        public Rectangle actSprocketHole; //actual extracted sprocket hole
        public int actHoleHeight;         //distance between two sprocket-holes

        public int bmWidth;               //width of extracted video frame
        public int bmHeight;

        public int maxDeltaX;
        public int maxDeltaY;

        // convert image
        public static bool saveComplete;

        //dispose image memory
        public static bool disposeComplete;

        public static int actImage;
        public static string actImgType;
        /// <summary>
        /// Kept equal to theEndNo whenever a run is set up or paused. TerminateCatching copies it
        /// back into theEndNo, and the loop compares it with currImgNo to post the end message.
        /// </summary>
        public static int currEndNo;

        // frame counter
        public static int currImgNo;

        // frame grabber state variables
        public static string buttonStatus = "";
        /// <summary>
        /// Set by the worker when it sees a cancellation. While it is true, the camera step after
        /// each save is skipped.
        /// </summary>
        public static bool cancellationPending = false;
        public static bool shutdownSet = false;
        /// <summary>
        /// While true, every grab-button click takes the 147 case, whatever the button shows.
        /// </summary>
        public static bool restartDefiner = false;
        public static bool doDarkTesting = false;
        public static bool useColorMapping = false;

        //frame grab control
        public int theStartNo;        // frame no. of first frame 
        /// <summary>
        /// Exclusive upper bound of the grab loop: frames theStartNo to theEndNo - 1 are grabbed,
        /// so a start of 10 and a count of 100 give 110 and a last frame numbered 109. Lowering it
        /// to the current frame number ends the loop after that frame.
        /// </summary>
        public int theEndNo;          // frame no. of last frame
        /// <summary>
        /// Saved end number, so that a restart after a pause can compute how many frames remain up
        /// to it.
        /// </summary>
        public int theOrgEndNo;       // frame no of last frame  -- original value
        /// <summary>
        /// Frame number at which a restart continues. When the worker sees a pause request, it sets
        /// this to the frame after the one in hand.
        /// </summary>
        public int thePausePos;       // frame no at pause
        public int theFrameCount;     // number of frames to grab
        public int theTransportCount; // number of transport operations to perform
        public int remainingFrames;   // number of frames remaining to be grabbed
        /// <summary>
        /// True when the target directory is empty. The worker then only moves the film and saves
        /// nothing, and the completion handler closes this window.
        /// </summary>
        private bool transportOnly = false;
        /// <summary>
        /// Set on the UI thread by a click in the 147 case and read by the worker once per frame.
        /// The 148, 149 and 160 cases clear it.
        /// </summary>
        public static bool pauseRequest = false;

        //measureing time and estimated end of grabbing 
        public double noFramesToProcess;   // actual number of frames to be grabbed
        private DateTime startTime;
        private DateTime actTime;
        private DateTime estEndTime;
        
        // frame grabber parameter
        private bool flipImage = false;

        /// <summary>
        /// Chosen from the first letter of the image type in SetFrameGrabberValues. The constructor
        /// sets VideoFrames.theImgFmt by the same rule.
        /// </summary>
        private ImageFormat theImgFmt;                        // image type selected for grabbed frameS

        /// <summary>
        /// Number of the frame in hand, set by the worker before it names the file. The pause case
        /// and the completion handler use it to tell a paused run from a finished one.
        /// </summary>
        public int imageNoI = 0;

        public string imageNoS;                               // number of last grabbed frame
        public string theImgType;                             // image type requested
        private string theStartUrl;                           // start directory

        private string imageID;  // image name

        public Language languages = CineFrameCatcher.langValues;

        // bw frame Grabber

        private System.ComponentModel.BackgroundWorker bwFC = null;

        // serial port

        private int stepperSpeed = 2000;
        /// <summary>
        /// stepperSpeed and acceleration are reloaded from the main window's settings at every run.
        /// Values above 2047 fall back to 2000 and 500.
        /// </summary>
        private int acceleration = 500;

        /// <summary>
        /// Port state used by the worker; the grab-button handler declares a local variable of the
        /// same name, which hides this field there.
        /// </summary>
        private bool openState = false;
        private string exceptionType = "";

        private bool result = true;

        // frame extraction parameter
        public static Rectangle rectLastFrame;

        // image stabilization
        public static Rectangle previousExtraction = VideoFrames.stabilisationRect;

        // picture box parameter and Graphics object 
        public static Rectangle picBoxRect;
        public static Graphics picBoxGraphics;

        //delegates
        public delegate void SetButtonText_Delegate(string aText);
        /// <summary>
        /// These delegate types let the Set... and UpdateImgBox methods call themselves again on
        /// the UI thread when the worker calls them.
        /// </summary>
        public delegate void SetTargetDir_Delegate(string aText);
        public delegate void SetImageNumber(string aText);
        public delegate void SetLastImgNo(string lastImg);

        public delegate void SetLblStatusDelegate(string msgText);
        public delegate void UpdateImgBoxDelegate(Bitmap aBitmap, Rectangle aRect);

        //timing control
        private int waitMilliSec = CineFrameCatcher.transDelayI;    //delay after movement
        private long actualTicks = 0;
        private long startTicks = 0;
        private long waitTicks = 0;

        //communication
        public SerialCOMPorts theSerialCOMPorts = CineFrameCatcher.theSerialCOMPorts;
        /// <summary>
        /// Position returned by the controller after a move command. The wait loops poll the actual
        /// position until it equals this value.
        /// </summary>
        private int targetMotorPosition = 0;
        private int actMotorPosition = 0;
        private bool motorRunning = false;
        /// <summary>
        /// Passed to VideoFrames.PrepareImage; it is true on every freqGCI-th frame as counted by
        /// getterCount.
        /// </summary>
        private bool doGC = false;               /* GC collection request */
        private double theRotation = Convert.ToDouble(CineFrameCatcher.actrotation);

        // align image stabilization X/Y
        public int lastCorrY = 0;
        public int lastCorrX = 0;
        public int lastCorrR = 0;

        // COUNTS CALLS FOR GETTING VIDEO FRAME
        private int getterCount = 0;


        // ARDUINO CONTROL ELEMENTS --------------------------------------------------

        // ---------------------------------------------------------------------------
        private string aMsg = "";
        /// <summary>
        /// Built by CineFrameCatcher.CreateMoveCommand only when no individual move command is set,
        /// and then only shown in the status text. MoveOneFrameArduino sends
        /// CineFrameCatcher.individualMoveCommand instead.
        /// </summary>
        private string moveCommand = "";

        //----------------------------------------------------------------------------
        public FrameCatcher(bool flipImg, string aStartUrl, Size targetSize,
          int startNo, int frameCount, string imgType, ref Bitmap aBitmap)
        {
            // Stored first, so the lines below, including the picBoxRect setup, can already reach
            // this window through actInstance.
            actInstance = this;

            Program.actModule = "FrameCatcher 98";

            theFrameDefiner = FrameDefiner.actInstance;

            // Creates the controls; SetLables and the picture box size read on the next lines need
            // them to exist.
            InitializeComponent();

            // Runs before transportOnly is assigned further down, so here it always takes the
            // grabbing branch; for transport-only runs, the click later in the constructor
            // replaces those texts. Checking the colour box in SetLables also fires its
            // CheckedChanged handler, which turns colour mapping on.
            SetLables();

            // The preview size is taken from the picture box, 400 by 300 in the designer, and
            // UpdateImgBox scales every preview to it.
            picBoxRect = new Rectangle(0, 0,
              actInstance.picBoxGrabbedImage.Width, actInstance.picBoxGrabbedImage.Height);

            actImgType = imgType;
            bmWidth = aBitmap.Width;
            bmHeight = aBitmap.Height;

            // Example: a 1200 by 900 bitmap gives maxShiftX 21, and maxShiftY 46 for film types
            // other than "95" or 16 for "95". The +1 keeps each limit at least 1 for images
            // narrower or lower than 60 pixels.
            maxShiftX = bmWidth / 60 + 1;
            if (VideoFrames.filmType == "95")
            {
                maxShiftY = bmHeight / 60 + 1;
            }
            else
            {
                maxShiftY = bmHeight / 20 + 1;  //give more degree of freedom in vertical direction if perforation on 8mm film
            }

            // place Message Box right of Catcher Box
            Point formOrigin = CineFrameCatcher.actInstance.Location;
            // Places this window 5 pixels right of the main window, with the top edges aligned.
            Point locationPoint = new Point(formOrigin.X + CineFrameCatcher.actInstance.Width + 5, formOrigin.Y);
            Location = locationPoint;
            BringToFront();

            //-------------------------------------------------------------------
            // initialisation of the worker
            //-------------------------------------------------------------------

            if (aStartUrl.Length == 0)
            {
                // An empty start directory switches the window to transport-only mode.
                transportOnly = true;
                theStartUrl = "";
            }
            else
            {
                transportOnly = false;
                theStartUrl = aStartUrl;
            }

            flipImage = flipImg;

            theStartNo = startNo;
            // Until a pause moves it, a restart begins at the start frame.
            thePausePos = theStartNo;
            theFrameCount = frameCount;
            remainingFrames = theFrameCount;
            // Example: start 10 and count 100 give end 110.
            theEndNo = theStartNo + remainingFrames;
            theOrgEndNo = theEndNo;
            currEndNo = theEndNo;

            theImgType = imgType.ToUpper();

            if (bwFC == null)
            {
                bwFC = new BackgroundWorker();
            }

            // The loop checks for cancellation through bwFC.CancellationPending, which needs
            // WorkerSupportsCancellation set here.
            bwFC.DoWork += BwFC_DoWork;
            bwFC.RunWorkerCompleted += BwFC_RunWorkerCompleted;
            bwFC.WorkerReportsProgress = true;
            bwFC.WorkerSupportsCancellation = true;

            // image type
            VideoFrames.theImgFmt = ImageFormat.Jpeg;

            // Only the first letter of the upper-cased type decides: "JPG" gives Jpeg, "BMP" gives
            // Bmp and "PNG" gives Png, while any other type, such as "TIF", keeps the Jpeg default
            // set above.
            if (theImgType.StartsWith("J"))
            {
                VideoFrames.theImgFmt = ImageFormat.Jpeg;
            }

            if (theImgType.StartsWith("B"))
            {
                VideoFrames.theImgFmt = ImageFormat.Bmp;
            }

            if (theImgType.StartsWith("P"))
            {
                VideoFrames.theImgFmt = ImageFormat.Png;
            }

            // initial call to FrameCatcher
            lblTypeAbr.Text = "V";

            // For transport only, the button gets text 160 and is clicked at once, so the film
            // starts moving while the window is still being built.
            if (transportOnly)
            {
                EventArgs e = new EventArgs();
                BtnControlGrabbing.Text = languages.GetC(160);
                BtnControlGrabbing_Click(this, e);
            }
            else
            {
                BtnControlGrabbing.Text = languages.GetC(149);
            }

            try
            {
                TheTargetDir.Text = theStartUrl;

            }
            catch (Exception) { }

            // Repeats the settings already made above and, for transport only, clicks the button a
            // second time; the IsBusy check in the 160 case keeps a second worker from starting
            // while the first is running.
            SetFrameGrabberValues(flipImg, aStartUrl, targetSize,
              theStartNo, frameCount, imgType);

            Show();

            // Shows the passed bitmap, scaled to the picture box, as the first preview.
            UpdateImgBox(aBitmap, picBoxRect);
            BringToFront();
        }           // end FrameCatcher 'Constructor'

        //--------------------------- IDISPOSABLE ----------------------------------------

        private bool disposed = false;   // Used to determine if the Dispose method was already called

        /// <summary>
        /// The disposed flag turns repeated calls into no-ops; Dispose(true) runs the designer
        /// override, which frees the components container and then the form.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                this.disposed = true; 
            }
        } 
        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~FrameCatcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// Has the same effect as Dispose: the inner call already sets disposed, so the next two
        /// steps repeat what it did.
        /// </summary>
        public void Terminate()
        {
            if (!this.disposed)
            {
                Dispose();
                //-- frees unmanaged resources
                GC.SuppressFinalize(this);
                this.disposed = true;
            }
        }


        // methods used by VideoFrames.cs Main.cs, FrameCatcher.cs 

        //  - declared as delegate to work with background thread
        public void SetStatusLbl(string msgText)
        {
            // Invoke is synchronous, so a worker calling this waits until the UI thread has set
            // the text.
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
                catch (Exception) { }
            }
        }

        //** ------------------ * - * -------------------------------------------------
        // Background Worker and its control
        //   user controls
        //    - var  transportOnly   from parameter fetched in constructor !
        // ***** ------------------- * - * -----------------------------------------------


        private void BwFC_RunWorkerCompleted(object sender,
          RunWorkerCompletedEventArgs e)
        {
            Exception error = e.Error;
            bool cancelled = e.Cancelled;

            // Sets the default label first; the branches below replace it where a different next
            // action applies.
            BtnControlGrabbing.Text = languages.GetC(149);  // restart

            // A cancellation clears the error, so a cancelled run never reaches the error branch.
            if (cancelled)
            {
                SetStatusLbl(languages.GetC(150));    // grabbing stopped
                error = null;
            }

            if (error != null)
            {
                // An error while actImage equals theEndNo is reported as a completed run and runs
                // the main window's find-start-frame action. Any other error records imageNoI as
                // the pause position and offers a restart.
                if (actImage == theEndNo)
                {
                    SetStatusLbl(languages.GetC(152));   // grabbing completed
                    CineFrameCatcher.actInstance.BtnFindStartFrame_Click(CineFrameCatcher.actInstance, null);
                }
                else
                {
                    SetStatusLbl(languages.GetC(164));    // error !
                    CineFrameCatcher.actInstance.SetText(languages.GetC(164) + "  -  " + e.Error.Message + languages.GetC(183));
                    thePausePos = imageNoI;
                    BtnControlGrabbing.Text = languages.GetC(148);
                }
            }
            else
            {
                // A finished transport-only run closes this window through TerminateCatching.
                if (transportOnly)
                {
                    TerminateCatching();
                }
                else
                {
                    // After a pause, the worker sets theEndNo to the current frame, so imageNoI
                    // equals it and the restart label is shown. A normal finish leaves imageNoI at
                    // theEndNo - 1, which posts the completed text and label 149. Example: end 110
                    // and a pause at frame 50 make both 50.
                    if (imageNoI >= theEndNo)
                    {
                        SetStatusLbl(languages.GetC(150));
                        BtnControlGrabbing.Text = languages.GetC(148);
                    }
                    else
                    {
                        SetStatusLbl(languages.GetC(152));
                        BtnControlGrabbing.Text = languages.GetC(149);
                    }
                }
            }
        }        // end grab service is terminated

        public void TerminateCatching()
        {
            // Aligns the loop end with the current end.
            theEndNo = currEndNo;   //hasten termination of grabbing 
            // Called from the completion handler, this runs on the UI thread, so the one-second
            // sleep holds the interface before the window is disposed.
            Thread.Sleep(1000);
            CineFrameCatcher.actInstance.BringToFront();
            Dispose();
        }

        // settings for frame grabbing required for 'PC camera' implementaion
        //  parameter: all values which are in general not passed by parameter
        public  void SetFrameGrabberValues(bool flipImg,
          string aStartUrl, System.Drawing.Size targetSize,
          int startNo, int frameCount, string imgType)
        {
            flipImage = flipImg;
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

            // image type
            theImgFmt = ImageFormat.Jpeg;

            // Same first-letter rule as the constructor, but here it sets this window's theImgFmt
            // field, not VideoFrames.theImgFmt.
            if (theImgType.StartsWith("J"))
            {
                theImgFmt = ImageFormat.Jpeg;
            }
            if (theImgType.StartsWith("B"))
            {
                theImgFmt = ImageFormat.Bmp;
            }
            if (theImgType.StartsWith("P"))
            {
                theImgFmt = ImageFormat.Png;
            }

            // Clicks the button with a null event argument, which the handler never reads.
            if (transportOnly)
            {
                BtnControlGrabbing.Text = languages.GetC(160);
                BtnControlGrabbing_Click(this, null);
            }

            TheTargetDir.Text = theStartUrl;
        }

        public void SetLables()
        {
            Text = languages.GetC(142);

            BtnTerminate.Text = languages.GetC(215);
            
            BtnToDefiner.Text = languages.GetC(224);

            lblTargetDir.Text = languages.GetC(143);
            TheTargetDir.Text = "";
            lblActImageNumber.Text = languages.GetC(144);
            theImageNumber.Text = "";
            lblLastImgNo.Text = languages.GetC(157);
            CBXColorAdjustment.Text = languages.GetC(223);
            // Fires CBXColorAdjustment_CheckedChanged if the box was unchecked before. That
            // handler sets useColorMapping and posts a text to the main window.
            CBXColorAdjustment.Checked = true;
            CBXShutdown.Text = languages.GetC(225);

            BtnTerminate.Enabled = true;


            if (!transportOnly)
            {
                SetStatusLbl(languages.GetC(150));  //termination message

                BtnControlGrabbing.Text = languages.GetC(149);
            }
            else
            {
                SetStatusLbl(languages.GetC(160));  //termination message

                BtnControlGrabbing.Text = languages.GetC(160);
            }


        }

        //=== update frame grabbing status ========================================

        // --- frame counter management ------------------

        public void SetLastImg(string lastImg)
        {
            try
            {
                // Writes to the lblPperCent label; the worker calls this once per run with the
                // name of the last frame. The outer try also swallows exceptions raised by Invoke
                // itself.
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
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }      // end SetLastImg

        public void SetImgNo(string msgText)
        {
            // The worker calls this for every frame with the current file name.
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
                { };
            }

        }        // end SetImgNo

        // ----- gragging Control -------------------------------------

        // BtnControlGrabbing pressed - different reaction depending on button text
        private void BtnControlGrabbing_Click(object sender, EventArgs e)
        {
            
            bool openState = false;

            // The checks run in order, and a later match overwrites an earlier one. If the text
            // matches none of them, buttonStatus keeps the value of the previous click, because
            // the field is static.
            if (BtnControlGrabbing.Text.Contains(languages.GetC(149)))  //pause
            {
                buttonStatus = "149";
                BtnToDefiner.Enabled = false;    // to definer-method
                BtnTerminate.Enabled = true;
            }
            if (BtnControlGrabbing.Text == languages.GetC(147))   // start
            {
                buttonStatus = "147";
            }
            if (BtnControlGrabbing.Text == languages.GetC(148))   // restart
            {
                buttonStatus = "148";
            }
            if (BtnControlGrabbing.Text == languages.GetC(149))   // pause
            {
                buttonStatus = "149";
            }
            if (BtnControlGrabbing.Text == languages.GetC(160))   // transport only
            {
                buttonStatus = "160";
            }
            // A pending definer restart forces the 147 case, whatever the text says.
            if (restartDefiner)
            {
                buttonStatus = "147";
            }

            // The button text cycles through the cases: 149 starts a run and sets text 147, 147
            // pauses and sets 148, and 148 resumes. 160 starts a transport-only run and also sets
            // 147.
            switch (buttonStatus)
            {
                case "147":  //  keep in mind : select start grabbing-button to avoid multiple presses

                    {
                        try
                        {
                            // Pauses the run. The worker sees pauseRequest at its next check and
                            // finishes the frame in hand; it then replaces the position saved here
                            // with the following frame number.
                            thePausePos = imageNoI;       // remember position for restart
                            pauseRequest = true;
                            
                            CineFrameCatcher.actInstance.SetTransportStatus(true);

                            SetStatusLbl(languages.GetC(150));     //pause
                            BtnControlGrabbing.Text = languages.GetC(148);   // restart

                            CineFrameCatcher.actInstance.SetText("");  // imageID

                            CineFrameCatcher.actInstance.BringToFront();

                            BtnToDefiner.Enabled = true; // to define after restart posible
                            BtnToDefiner.Select();
                        }
                        catch (Exception) { };

                        break;
                    }

                case "148":  // restart

                    {
                        pauseRequest = false;
                        theStartNo = thePausePos;         // continue at image with breaking position

                        // If the main window's frame count differs from remainingFrames, that
                        // count is taken as a new request from the pause position; otherwise the
                        // run continues to the saved end. Example: saved end 200 and pause
                        // position 120 leave 80 frames.
                        if (remainingFrames != CineFrameCatcher.frameCountI)
                        {
                            remainingFrames = CineFrameCatcher.frameCountI;
                            theEndNo = thePausePos + remainingFrames;
                            currEndNo = theEndNo;
                        }
                        else
                        {
                            remainingFrames = (theOrgEndNo) - (thePausePos);
                            theEndNo = theOrgEndNo;
                            currEndNo = theEndNo;
                        }

                        BringToFront();

                        // With zero or fewer frames left, the run is reported complete and the
                        // worker is not started.
                        if (remainingFrames > 0)
                        {
                            CineFrameCatcher.actInstance.SetTransportStatus(false);

                            SetStatusLbl(languages.GetC(153));   // grab request
                            // Opens the port only when it is closed and a port name has been
                            // selected.
                            openState = theSerialCOMPorts.GetOpenState();

                            if (!openState)
                            {
                                if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                                {
                                    theSerialCOMPorts.OpenPort();
                                }
                            }

                            startTime = DateTime.Now;
                            // RunWorkerAsync throws while the worker is running, so it is only
                            // called when the worker is idle.
                            if (!bwFC.IsBusy)
                            {
                                bwFC.RunWorkerAsync();
                            }
                        }
                        else
                        {
                            SetStatusLbl(languages.GetC(152));    //grabbing completed 
                            BtnControlGrabbing.Text = languages.GetC(149);
                        }

                        break;
                    }

                case "149":

                    {
                        pauseRequest = false;
                        BtnControlGrabbing.Text = languages.GetC(147);

                        // The start number and count on the next lines are read only after this
                        // call to the main window returns.
                        CineFrameCatcher.actInstance.BtnFindStartFrame_Click(CineFrameCatcher.actInstance, null);

                        theStartNo = CineFrameCatcher.startFrameI;      // start at first image 
                        theFrameCount = CineFrameCatcher.frameCountI;    // request count of frames
                        // Example: start 0 and count 25 give end 25, with 24 as the last frame.
                        theEndNo = theStartNo + theFrameCount;
                        currEndNo = theEndNo;
                        remainingFrames = theFrameCount;

                        SetStatusLbl(languages.GetC(153));  // request to grab

                        openState = theSerialCOMPorts.GetOpenState();
                        if (!openState)
                        {
                            if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                            {
                                theSerialCOMPorts.OpenPort();
                            }

                        }

                        // Disables the main window's transport buttons for the grab run.
                        CineFrameCatcher.actInstance.BtnStopTransport.Enabled = false;
                        CineFrameCatcher.actInstance.BtnStartTransport.Enabled = false;

                        startTime = DateTime.Now;

                        if (!bwFC.IsBusy)
                        {
                            // aCount counts clicks that arrive while the worker is still busy and
                            // is reset when a new run starts.
                            aCount = 0;
                            try
                            {
                                bwFC.RunWorkerAsync();
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            aCount = aCount + 1;
                        }

                        break;
                    }

                case "160":   // transport only

                    {
                        pauseRequest = false;
                        BtnControlGrabbing.Text = languages.GetC(147);

                        // The worker replaces this end with the main window's move count, so
                        // theTransportCount does not limit the run.
                        theEndNo = theStartNo + theTransportCount;

                        SetStatusLbl(languages.GetC(153));  // request to grab

                        openState = theSerialCOMPorts.GetOpenState();
                        if (!openState)
                        {
                            if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                            {
                                theSerialCOMPorts.OpenPort();
                            }
                        }

                        // Shrinks this window to 2 by 2 pixels at the screen origin for the
                        // transport-only run.
                        Size = new Size(2, 2);
                        Location = new Point(0, 0);

                        startTime = DateTime.Now;
                        if (!bwFC.IsBusy)
                        {
                            bwFC.RunWorkerAsync();
                        }

                        break;
                    }
            }          // end switch
        } // end of BtnControlGrabbing_Click


        // estimated end of frame grabbing 
        private void CalculateEstEnd(int performedFrames, int toDoFrames)
        {
            // One tick is 100 ns, so 600000000 ticks is one minute. Example: 10 frames in 50 s
            // give averageTicks 50000000 (5 s). framesPerMinute is then 12. With
            // 90 frames left the end is start + 50 s + 450 s.
            long passedTicks, averageTicks, predictedTicks, endTicks, framesPerMinute;
            long MINUTES_IN_TICKS = 600000000;

            passedTicks = actTime.Ticks - startTime.Ticks;

            // Estimation starts only from the third frame: with performedFrames at 0 or 1, the
            // text is left unchanged.
            if (performedFrames > 1)
            {
                averageTicks = passedTicks / performedFrames;
                framesPerMinute = Math.Abs(MINUTES_IN_TICKS / averageTicks);

                predictedTicks = averageTicks * toDoFrames;
                endTicks = passedTicks + predictedTicks;

                TimeSpan t = new TimeSpan(endTicks);

                estEndTime = startTime.Add(t);

                // Posts the estimated end time and the frames per minute to the main window's text
                // output.
                CineFrameCatcher.actInstance.SetText(languages.GetM(44) + estEndTime.ToString()
                    + languages.GetM(54) + Convert.ToInt32(framesPerMinute).ToString());
            }
        }      // end calculateEstEnd

        //---------------- BW-Worker -------------------------

        // Grab-Loop -------- on BackgroundWorker Thread   section 1  <<<--------------

        private void BwFC_DoWork(object sender, DoWorkEventArgs e)
        {
            Program.actModule = "FrameCatcher_BWFC_DoWork 563";

            string imageName = "";


            if (Program.doLogging) LogFile.WriteLogRecordSpace();

            // The log template's "&1" placeholder is replaced by the number of frames still to
            // grab.
            if (Program.doLogging) LogFile.WriteLogRecord(languages.GetL(36).Replace("&1", Convert.ToString(remainingFrames)));

            if (Program.doLogging) LogFile.WriteLogRecordSpace();


            noFramesToProcess = Convert.ToDouble(theFrameCount);

            // Only the upper limit is checked: a speed setting of 3000 becomes 2000, while lower
            // values pass unchanged.
            stepperSpeed = Convert.ToInt32(CineFrameCatcher.transSpeed);
            if (stepperSpeed > 2047)
            {
                stepperSpeed = 2000;
            }

            acceleration = Convert.ToInt32(CineFrameCatcher.transAcceleration);
            if (acceleration > 2047)
            {
                acceleration = 500;
            }

            //set speed mode for frame advance
            if (CineFrameCatcher.boardType.StartsWith("S"))
            {
                // For the steprocker board, the port is opened when a name is selected, and
                // openState is then taken as true without asking the port again.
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
                    // set maximum speed
                    exceptionType = "";
                    // The acceleration command is sent only when the speed command succeeded.
                    result = theSerialCOMPorts.SendTMCMCommand(1, 5, 4, 0, stepperSpeed, 100, out exceptionType);
                    if (result)
                    {
                        // restricted acceleration
                        exceptionType = "";
                        result = theSerialCOMPorts.SendTMCMCommand(1, 5, 5, 0, acceleration, 100, out exceptionType);
                        actualTicks = System.DateTime.Now.Ticks;
                        startTicks = actualTicks + waitTicks;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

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
                    // When no individual command is set, a default command is built and shown; it
                    // is not stored back into individualMoveCommand here.
                    if (CineFrameCatcher.individualMoveCommand.Trim().Length < 1)
                    {
                        moveCommand = CineFrameCatcher.CreateMoveCommand("");
                    }
                    aMsg = CineFrameCatcher.langValues.GetM(52) + moveCommand;

                    CineFrameCatcher.actInstance.SetText(aMsg);
                    result = true;
                }
            }

            // transport or trasport/grab
            if (transportOnly)
            {
                // In transport-only mode, the end is the main window's move count, and the loop
                // runs from theStartNo up to it.
                theEndNo = CineFrameCatcher.actInstance.GetMoveCount();

                // steprocker controller
                if (CineFrameCatcher.boardType.StartsWith("S"))
                {
                    // Each pass sends a relative move of -51200 and then waits for it to finish.
                    for (int i = theStartNo; i < theEndNo; i++)
                    {
                        exceptionType = " ";
                        result = theSerialCOMPorts.SendTMCMCommand(1, 4, 1, 0, -(51200), 100, out exceptionType);
                        if (result)
                        {
                            targetMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                            motorRunning = true;
                        }

                        // stop requested
                        if (CineFrameCatcher.stopRequested) theEndNo = i;

                        // The wait polls without pause and ends only when the polled position
                        // equals the target. A stop request, checked just above, has already set
                        // theEndNo to i, so the loop ends once this move is done.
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

                // ardunio controller
                if (CineFrameCatcher.boardType.StartsWith("A"))
                {
                    // arduino stepper motor board
                    for (int i = theStartNo; i < theEndNo; i++)
                    {
                        // Each Arduino move sends the individual command and, after a successful
                        // reply, waits transDelayI milliseconds.
                        MoveOneFrameArduino();
                    }
                }

            }
            else
            {

                // Name of the last frame, theEndNo - 1, padded to six digits: end 110 gives
                // "000109".
                string imageNumber = ("000000" + Convert.ToString(theEndNo - 1).Trim());
                imageNumber = imageNumber.Substring(imageNumber.Length - 6, 6);

                // The file name joins the project id, the sub-directory text, the six-digit number
                // and the upper-cased type, so type "JPG" gives the extension ".JPG".
                imageName = CineFrameCatcher.projId + CineFrameCatcher.subDir + imageNumber + "." + theImgType;

                SetLastImg(imageName);

                if (Program.doLogging) LogFile.WriteLogRecord(CineFrameCatcher.langValues.GetL(42));
                if (Program.doLogging) LogFile.WriteLogRecordSpace();


                // -----  FRAME GRAB Loop -------     i = frame number

                for (int i = theStartNo; i < theEndNo; i++)
                {
                    Program.actModule = "FrameCatcher 714 Extraction Loop";
                    Console.WriteLine("715 i =" + i.ToString());

                    // Waits in 10 ms steps until VideoFrames reports the previous frame's images
                    // released, before a new frame is fetched.
                    disposeComplete = false;
                    while (disposeComplete == false)
                    {
                        System.Threading.Thread.Sleep(10);
                        disposeComplete = VideoFrames.DisposeImages();
                    }

                    // -------------------------------------------------
                    // pick a video frame and extract a sub image         <<<- -----
                    // -------------------------------------------------

                    VideoFrames.success = -1;

                    // Polls in 10 ms steps until a frame has been extracted; the loop has no retry
                    // limit.
                    while (VideoFrames.success < 1)
                    {
                        System.Threading.Thread.Sleep(10);
                        VideoFrames.GetVideoFrame(CineFrameCatcher.movieType,true);
                    }  // end while

                    //--------------------------------------------------

                    if (i == theStartNo)
                    {
                        // On the first frame of a run, its extraction rectangle becomes the
                        // stabilisation reference and sets the shift limits. Example: a 600 by 450
                        // rectangle gives maxShiftX 10 and maxShiftY 7, or 22 for film "95" on an
                        // Arduino board.
                        rectLastFrame = VideoFrames.orgExtractRect;

                        maxShiftX = VideoFrames.orgExtractRect.Width / 60;
                        if (VideoFrames.filmType == "95")
                        {

                            if (CineFrameCatcher.boardType.StartsWith("A"))
                            {
                                maxShiftY = VideoFrames.orgExtractRect.Height / 20;
                            }
                            else
                            {
                                maxShiftY = VideoFrames.orgExtractRect.Height / 60;
                            }

                        }
                        else
                        {
                            maxShiftY = VideoFrames.orgExtractRect.Height / 60;
                        }

                        VideoFrames.stabilisationRect = VideoFrames.orgExtractRect;
                        previousExtraction = VideoFrames.stabilisationRect;
                    }
                    else
                    {
                        // ********* keep X-pos of extraction rectangle ********

                        if (VideoFrames.filmType == "95")
                        {
                            // For film "95", the frame centre is compared with its position at the
                            // start, and a drift of more than 5 pixels moves the rectangle back by
                            // that amount. Example: a centre X of 310 against a start of 300 gives
                            // xDiff 10 and moves X 10 pixels left.
                            int xDiff = VideoFrames.xImageCenter - VideoFrames.xImageCenterStart;
                            int yDiff = VideoFrames.yImageCenter - VideoFrames.yImageCenterStart;

                            if (System.Math.Abs(xDiff) > 5)
                            {
                                if (Program.doLogging) LogFile.WriteLogRecord("top right corner: X=" + VideoFrames.stabilisationRect.X.ToString()
                                  + ", Y=" + VideoFrames.stabilisationRect.Y.ToString());
                                VideoFrames.stabilisationRect.X = VideoFrames.stabilisationRect.X - xDiff;
                                if (Program.doLogging) LogFile.WriteLogRecord("new top right corner: X=" + VideoFrames.stabilisationRect.X.ToString()
                                   + ", Y=" + VideoFrames.stabilisationRect.Y.ToString());
                            }
                            if (System.Math.Abs(yDiff) > 5)
                            {
                                if (Program.doLogging) LogFile.WriteLogRecord("top right corner: x=" + VideoFrames.stabilisationRect.X.ToString()
                                   + ", Y=" + VideoFrames.stabilisationRect.Y.ToString());
                                VideoFrames.stabilisationRect.Y = VideoFrames.stabilisationRect.Y - yDiff;
                                if (Program.doLogging) LogFile.WriteLogRecord("new top right corner: X=" + VideoFrames.stabilisationRect.X.ToString()
                                    + ", Y=" + VideoFrames.stabilisationRect.Y.ToString());
                            }
                        }
                        else
                        {
                            // Other films use the left border instead, and only the X position is
                            // corrected.
                            int xDiff = VideoFrames.xLeftBorder - VideoFrames.xLeftBorderStart;
                            if (System.Math.Abs(xDiff) > 5)
                            {
                                VideoFrames.stabilisationRect.X = VideoFrames.stabilisationRect.X - xDiff;
                            }
                        }
                        // A rectangle that moved further than maxShiftX or maxShiftY from the last
                        // accepted extraction is not accepted. The previous rectangle is reused
                        // and the reference stays put, so the next frame is compared with the same
                        // reference.
                        if ((System.Math.Abs(VideoFrames.orgExtractRect.X - previousExtraction.X) > maxShiftX) ||
                          (System.Math.Abs(VideoFrames.orgExtractRect.Y - previousExtraction.Y) > maxShiftY))
                        {
                            VideoFrames.stabilisationRect = previousExtraction;
                        }
                        else
                        {
                            previousExtraction = VideoFrames.stabilisationRect;
                            rectLastFrame = VideoFrames.stabilisationRect;

                        }
                    }

                    SetStatusLbl(languages.GetC(153));  // request to grab

                    actTime = DateTime.Now;
                    // Passes the number of frames done and frames left; from the third frame on,
                    // this updates the estimated end.
                    CalculateEstEnd(i - theStartNo, theEndNo - i);

                    // 2)  ********** check for stop requests from main -window ******

                    // 2.1) stop performed on actual position -- continue possible
                    if (pauseRequest)
                    {
                        // Restart resumes at the next number, as this frame is still saved.
                        thePausePos = i + 1;
                        theOrgEndNo = theEndNo;
                        // With the end set to i, the loop condition fails after i++, so the run
                        // stops after this frame. theOrgEndNo keeps the old end for a restart.
                        theEndNo = i;  //hasten termination of grabbing 
                        currEndNo = theEndNo;
                        SetButtonText(languages.GetC(148));
                    }

                    // 2.2) termination of the image grabbing service
                    if ((bwFC.CancellationPending == true))
                    {
                        // Cancellation stops the loop before the current frame is named or saved,
                        // and its number is stored in the main window's savedStartFrameI.
                        cancellationPending = true;
                        CineFrameCatcher.savedStartFrameI = i;
                        e.Cancel = true;
                        SetButtonText(languages.GetC(214));
                        i = theEndNo;   //hasten termination of grabbing 

                        SetStatusLbl(languages.GetC(214) );     // grabbing terminated
                        CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(100)); // stopped at image

                        break;
                    }

                    // --------------------------------------------------------------
                    // set up image name
                    // --------------------------------------------------------------
                    imageNoI = i;
                    // Keeps the last six characters: 42 becomes "000042" and 1234567 becomes
                    // "234567".
                    imageNoS = "000000" + Convert.ToString(imageNoI).Trim();
                    imageNoS = imageNoS.Substring(imageNoS.Length - 6, 6);

                    imageName = CineFrameCatcher.projId + CineFrameCatcher.subDir + imageNoS + "." + theImgType;
                    SetImgNo(imageName);

                    // This is plain concatenation, so theStartUrl must already end with a
                    // directory separator for the file to go inside that directory.
                    imageID = theStartUrl + imageName;

                    SetTargetDir(theStartUrl);


                    // count calls for engaging GC.COLLECT
                    getterCount++;
                    // With freqGCI at 50, every 50th frame asks PrepareImage for a garbage
                    // collection; getterCount counts over the window's whole lifetime and is not
                    // reset between runs.
                    if (getterCount % CineFrameCatcher.freqGCI == 0)
                    {
                        doGC = true;
                    }
                    else
                    {
                        doGC = false;
                    }

                    if (VideoFrames.success < 1)
                    {
                        CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(43));
                        /* no real break but new try */
                    }
                    else
                    {
                        // 3) operationg on bitmap
                        //  - a) save image file
                        //  - b) move image
                        //  - c) reaction on camera settings

                        if (Program.doLogging) LogFile.WriteLogRecord(imageID);

                        if (VideoFrames.originalBitmap != null)
                        {
                            // save image to specified file
                            saveComplete = VideoFrames.PrepareImage(imageID, imageName,
                              picBoxRect, doGC);

                            // The film is moved only after PrepareImage reports the image saved.
                            // After a failed save the film stays in place, and the loop goes on
                            // with the next number.
                            if (saveComplete)
                            {
                                // (b)  move image output-point

                                if (CineFrameCatcher.boardType.StartsWith("S"))
                                {
                                    MoveOneFrameSteprocker();
                                }

                                if (CineFrameCatcher.boardType.StartsWith("A"))
                                {
                                    ArduinoCommunication acm = new ArduinoCommunication();
                                    try
                                    {
                                        MoveOneFrameArduino();
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFile.WriteLogRecord("Move Exception ex = " + ex);
                                    }
                                }

                                Thread.Sleep(50);  //display time for picturebox

                                // Skipped once a cancellation has been seen.
                                if (!cancellationPending)
                                {
                                    // (c) do camera action
                                    if ( CineFrameCatcher.cameraStatus )
                                    {
                                        CineFrameCatcher.savedStartFrameS = imageNoS;
                                        // Parses the padded number back, so "000042" gives 42.
                                        CineFrameCatcher.savedStartFrameI = Convert.ToInt32( imageNoS);
                                        // remember next frame count for restart

                                        SetImgNo(imageName);
                                        // color mapping is centralized in VideoFrames.PrepareImage(...)
                                    }

                                }
                            }

                        }

                        // ******* set time - speed - control with software request ***********

                        exceptionType = "";
                        // The acceleration command is sent after every frame, whatever the board
                        // type.
                        result = theSerialCOMPorts.SendTMCMCommand(1, 5, 5, 0, acceleration, 100, out exceptionType);
                        actualTicks = System.DateTime.Now.Ticks;
                        startTicks = actualTicks + waitTicks;

                        currImgNo = i;

                    }    // end frame processing

                    if (Program.doLogging) LogFile.WriteLogRecord(CineFrameCatcher.langValues.GetL(39) + imageID);

                    // End message: text 102 when actError is positive, otherwise text 88 once
                    // currImgNo has reached currEndNo.
                    if (currImgNo < theEndNo)
                    {
                        if (actError > 0 )
                        {
                            CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(102)); // end of grabbing
                        }
                        else
                        {
                            if (currImgNo >= currEndNo)
                            {
                                CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(88)); // end of grabbing
                            }
                        }
                    }

                }       // loop 'for (int i=...)' 

            }

            // Runs whenever DoWork returns, but not after a pause or cancel. Windows shuts down
            // after 5 seconds.
            if (shutdownSet && !pauseRequest && !e.Cancel)
            {
                LogFile.WriteLogRecord(" Shutdown of computer requested !");

                System.Diagnostics.Process.Start("shutdown", "/s /t 5");
            }

        }        // end Grab Bitmaps -- loop

        // ---------------------- support methods ------------------------

        public void SetButtonText(string aText)    // used as delegate for background thread
        {
            // The worker calls this on pause and on cancel; Invoke waits for the UI thread.
            if (BtnControlGrabbing.InvokeRequired)
            {
                SetButtonText_Delegate aDelegate = new SetButtonText_Delegate(SetButtonText);
                this.Invoke(aDelegate, new object[] { aText });
            }
            else
            {
                BtnControlGrabbing.Text = aText;
            }
        }

        public void SetTargetDir(string aText)    // used as delegate for background thread
        {
            // The worker calls this for every frame with the target directory.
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

        public void ReshowCatcher(bool flipImg, string aStartUrl, Size actTargetSize,
          int startFrameI, int frameCountI, string imgType, ref Bitmap aBitmap)
        {
            // Reuses this window for a new request, with the same empty-directory rule as the
            // constructor.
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

            flipImage = flipImg;

            // The new run starts at the old pause position, and thePausePos becomes the requested
            // start frame when the two differ. Example: pause position 120, requested start 150
            // and count 50 give theStartNo 120, thePausePos 150 and end 170.
            theStartNo = thePausePos;
            thePausePos = theStartNo;

            if (! (thePausePos == startFrameI))
            {
                thePausePos = startFrameI;
            }

            theFrameCount = frameCountI;
            remainingFrames = theFrameCount;
            theEndNo = theStartNo + remainingFrames;
            theOrgEndNo = theEndNo;
            currEndNo = theEndNo;

            theImgType = imgType.ToUpper();

            BringToFront();

        }

        // perform one steprocker TMCM movement
        public void MoveOneFrameSteprocker()
        {
            exceptionType = " ";
            // Integer division: with noSprocketsI 4, each move is 12800 steps; with 3, it is 17066
            // and the remainder is dropped.
            int motorMoveSize = 51200 / CineFrameCatcher.noSprocketsI;

            int target = motorMoveSize;
            int axis = 1;
            // Forward is the default, and a moveType starting with "b" reverses the direction.
            // Only lower-case first letters are tested.
            if (CineFrameCatcher.moveType.StartsWith("f"))
            {
                target = motorMoveSize;
            }
            if (CineFrameCatcher.moveType.StartsWith("b"))
            {
                target = -motorMoveSize;
            }

            // Cleared first, so a failed move command skips the wait loop.
            motorRunning = false;

            // select axis = '1'
            result = theSerialCOMPorts.SendTMCMCommand(axis, 4, 1, 0, target, 100, out exceptionType);
            if (result)
            {
                targetMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();
                motorRunning = true;
            }

            // Polls the axis position without delay until it equals the target the controller
            // returned.
            while (motorRunning)
            {
                exceptionType = "";

                // read actual position
                result = theSerialCOMPorts.SendTMCMCommand(axis, 6, 1, 0, 0, 100, out exceptionType);
                if (result)
                {

                    actMotorPosition = CineFrameCatcher.theSerialCOMPorts.GetAnswerValue();

                    if (actMotorPosition == targetMotorPosition)
                    {
                        motorRunning = false;
                    }

                }

            }  // end while
        }

        // perform one move of the ARDUINO  controller
        public void MoveOneFrameArduino()
        {
            try
            {
                exceptionType = " ";
                // A failed reply only posts text 51 to the main window, and any exception is
                // swallowed, so the grab loop carries on either way.
                result = CineFrameCatcher.theSerialCOMPorts.WriteCommandReadResponse(CineFrameCatcher.individualMoveCommand);
                if (!result)
                {
                    CineFrameCatcher.actInstance.SetText("ARDUINO: " + CineFrameCatcher.langValues.GetM(51));
                }
                else
                {
                    Thread.Sleep(CineFrameCatcher.transDelayI);
                }

            }
            catch (Exception) { };

        }        // end Move_One_Frame_Arduino

        private void CBxShutdown_CheckedChanged(object sender, EventArgs e)
        {
            // The worker reads this after its loop.
            shutdownSet = CBXShutdown.Checked;
        }

        private void BtnTerminate_Click(object sender, EventArgs e)
        {
            // Re-enables the main window's define button only when a definer exists, then brings
            // the main window forward; this window stays open.
            if (CineFrameCatcher.theFrameDefiner != null)
            {
                CineFrameCatcher.actInstance.BtnDefineFrame.Enabled = true;
            }

            CineFrameCatcher.actInstance.BringToFront();
            CineFrameCatcher.actInstance.BtnDefineFrame.Select();
        }

        private void CBXColorAdjustment_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the flag read by the colour handling and posts text 110 or 111 to the main
            // window.
            if (CBXColorAdjustment.Checked)
            {
                useColorMapping = true;
                CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(110));
            }
            else
            {
                CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(111));
                useColorMapping = false;
            }
        }

        private void BtnToDefiner_Click(object sender, EventArgs e)
        {
            BtnToDefiner.Enabled = false;
        }

        public void UpdateImgBox(Bitmap aBitmap, Rectangle aRect)
        {
            if (picBoxGrabbedImage.InvokeRequired)
            {
                UpdateImgBoxDelegate aDelegate = new UpdateImgBoxDelegate(UpdateImgBox);
                this.Invoke(aDelegate, new object[] { aBitmap, aRect });
            }
            else
            {
                // Draws the frame scaled into a new bitmap of aRect's size, so a 1600 by 1200
                // frame appears at 400 by 300. The picture box gets this copy, not aBitmap.
                Bitmap bitmap = new Bitmap(aRect.Width, aRect.Height);

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.DrawImage(aBitmap, 0, 0, bitmap.Width, bitmap.Height);
                }

                picBoxGrabbedImage.Image = bitmap;
            }
        }
        

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox picBoxGrabbedImage;
        private System.Windows.Forms.Button BtnControlGrabbing;
        private System.Windows.Forms.Label lblActImageNumber;
        private System.Windows.Forms.Label lblTargetDir;
        private System.Windows.Forms.Label TheTargetDir;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblLastImgNo;
        private System.Windows.Forms.Label lblActStatus;
        private System.Windows.Forms.Label theImageNumber;
        private System.Windows.Forms.Label lblPperCent;
        private System.Windows.Forms.CheckBox CBXShutdown;
        private System.Windows.Forms.Label lblImgSorce;
        private System.Windows.Forms.Label lblTypeAbr;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button BtnTerminate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.Label LBLPreStabilize;
        private System.Windows.Forms.Button BtnToDefiner;
        public System.Windows.Forms.CheckBox CBXColorAdjustment;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that holds the context menus, then the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, places them in a 404 by 429 client area and wires
        /// the Click and CheckedChanged handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameCatcher));
            this.BtnControlGrabbing = new System.Windows.Forms.Button();
            this.lblActImageNumber = new System.Windows.Forms.Label();
            this.lblTargetDir = new System.Windows.Forms.Label();
            this.TheTargetDir = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblLastImgNo = new System.Windows.Forms.Label();
            this.lblActStatus = new System.Windows.Forms.Label();
            this.theImageNumber = new System.Windows.Forms.Label();
            this.lblPperCent = new System.Windows.Forms.Label();
            this.CBXShutdown = new System.Windows.Forms.CheckBox();
            this.lblImgSorce = new System.Windows.Forms.Label();
            this.lblTypeAbr = new System.Windows.Forms.Label();
            this.picBoxGrabbedImage = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnTerminate = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LBLPreStabilize = new System.Windows.Forms.Label();
            this.CBXColorAdjustment = new System.Windows.Forms.CheckBox();
            this.BtnToDefiner = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrabbedImage)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnControlGrabbing
            // 
            this.BtnControlGrabbing.Location = new System.Drawing.Point(10, 369);
            this.BtnControlGrabbing.Name = "BtnControlGrabbing";
            this.BtnControlGrabbing.Size = new System.Drawing.Size(133, 48);
            this.BtnControlGrabbing.TabIndex = 1;
            this.BtnControlGrabbing.Text = "p a u s e";
            this.BtnControlGrabbing.UseVisualStyleBackColor = true;
            this.BtnControlGrabbing.Click += new System.EventHandler(this.BtnControlGrabbing_Click);
            // 
            // lblActImageNumber
            // 
            this.lblActImageNumber.AutoSize = true;
            this.lblActImageNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActImageNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblActImageNumber.Location = new System.Drawing.Point(8, 323);
            this.lblActImageNumber.Name = "lblActImageNumber";
            this.lblActImageNumber.Size = new System.Drawing.Size(97, 16);
            this.lblActImageNumber.TabIndex = 2;
            this.lblActImageNumber.Text = "image number:";
            // 
            // lblTargetDir
            // 
            this.lblTargetDir.AutoSize = true;
            this.lblTargetDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTargetDir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblTargetDir.Location = new System.Drawing.Point(8, 303);
            this.lblTargetDir.Name = "lblTargetDir";
            this.lblTargetDir.Size = new System.Drawing.Size(100, 16);
            this.lblTargetDir.TabIndex = 8;
            this.lblTargetDir.Text = "target directory:";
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
            // lblLastImgNo
            // 
            this.lblLastImgNo.AutoSize = true;
            this.lblLastImgNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastImgNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblLastImgNo.Location = new System.Drawing.Point(8, 344);
            this.lblLastImgNo.Name = "lblLastImgNo";
            this.lblLastImgNo.Size = new System.Drawing.Size(91, 16);
            this.lblLastImgNo.TabIndex = 11;
            this.lblLastImgNo.Text = "last image no:";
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
            this.CBXShutdown.Location = new System.Drawing.Point(285, 397);
            this.CBXShutdown.Name = "CBXShutdown";
            this.CBXShutdown.Size = new System.Drawing.Size(72, 17);
            this.CBXShutdown.TabIndex = 49;
            this.CBXShutdown.Text = "shutdown";
            this.CBXShutdown.UseVisualStyleBackColor = true;
            this.CBXShutdown.CheckedChanged += new System.EventHandler(this.CBxShutdown_CheckedChanged);
            // 
            // lblImgSorce
            // 
            this.lblImgSorce.AutoSize = true;
            this.lblImgSorce.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImgSorce.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblImgSorce.Location = new System.Drawing.Point(271, 344);
            this.lblImgSorce.Name = "lblImgSorce";
            this.lblImgSorce.Size = new System.Drawing.Size(48, 16);
            this.lblImgSorce.TabIndex = 51;
            this.lblImgSorce.Text = "Type:";
            // 
            // lblTypeAbr
            // 
            this.lblTypeAbr.AutoSize = true;
            this.lblTypeAbr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeAbr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblTypeAbr.Location = new System.Drawing.Point(323, 344);
            this.lblTypeAbr.Name = "lblTypeAbr";
            this.lblTypeAbr.Size = new System.Drawing.Size(18, 16);
            this.lblTypeAbr.TabIndex = 52;
            this.lblTypeAbr.Text = "V";
            // 
            // picBoxGrabbedImage
            // 
            this.picBoxGrabbedImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxGrabbedImage.Location = new System.Drawing.Point(2, 1);
            this.picBoxGrabbedImage.Name = "picBoxGrabbedImage";
            this.picBoxGrabbedImage.Size = new System.Drawing.Size(400, 300);
            this.picBoxGrabbedImage.TabIndex = 0;
            this.picBoxGrabbedImage.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // BtnTerminate
            // 
            this.BtnTerminate.Location = new System.Drawing.Point(147, 370);
            this.BtnTerminate.Name = "BtnTerminate";
            this.BtnTerminate.Size = new System.Drawing.Size(124, 21);
            this.BtnTerminate.TabIndex = 53;
            this.BtnTerminate.Text = " to min window";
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
            this.LBLPreStabilize.Location = new System.Drawing.Point(357, 345);
            this.LBLPreStabilize.Name = "LBLPreStabilize";
            this.LBLPreStabilize.Size = new System.Drawing.Size(12, 16);
            this.LBLPreStabilize.TabIndex = 54;
            this.LBLPreStabilize.Text = " ";
            // 
            // CBXColorAdjustment
            // 
            this.CBXColorAdjustment.AutoSize = true;
            this.CBXColorAdjustment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.CBXColorAdjustment.Location = new System.Drawing.Point(285, 373);
            this.CBXColorAdjustment.Name = "CBXColorAdjustment";
            this.CBXColorAdjustment.Size = new System.Drawing.Size(103, 17);
            this.CBXColorAdjustment.TabIndex = 55;
            this.CBXColorAdjustment.Text = "color adjustment";
            this.CBXColorAdjustment.UseVisualStyleBackColor = true;
            this.CBXColorAdjustment.CheckedChanged += new System.EventHandler(this.CBXColorAdjustment_CheckedChanged);
            // 
            // BtnToDefiner
            // 
            this.BtnToDefiner.Location = new System.Drawing.Point(147, 394);
            this.BtnToDefiner.Name = "BtnToDefiner";
            this.BtnToDefiner.Size = new System.Drawing.Size(123, 23);
            this.BtnToDefiner.TabIndex = 56;
            this.BtnToDefiner.Text = "to define window";
            this.BtnToDefiner.UseVisualStyleBackColor = true;
            // 
            // FrameCatcher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 429);
            this.Controls.Add(this.BtnToDefiner);
            this.Controls.Add(this.CBXColorAdjustment);
            this.Controls.Add(this.LBLPreStabilize);
            this.Controls.Add(this.BtnTerminate);
            this.Controls.Add(this.lblTypeAbr);
            this.Controls.Add(this.lblImgSorce);
            this.Controls.Add(this.CBXShutdown);
            this.Controls.Add(this.lblPperCent);
            this.Controls.Add(this.lblActStatus);
            this.Controls.Add(this.lblLastImgNo);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.TheTargetDir);
            this.Controls.Add(this.lblTargetDir);
            this.Controls.Add(this.theImageNumber);
            this.Controls.Add(this.lblActImageNumber);
            this.Controls.Add(this.BtnControlGrabbing);
            this.Controls.Add(this.picBoxGrabbedImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrameCatcher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Frame grabbing controller";
            ((System.ComponentModel.ISupportInitialize)(this.picBoxGrabbedImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }       // end class FrameCatcher
}           // end namespace
