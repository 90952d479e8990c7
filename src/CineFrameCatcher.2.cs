/*
 * Builds the main capture window and prepares everything it needs before it is shown. The
 * command-line test flag, language and base directory are normalised, the text resources are
 * loaded, and the controls are built and labelled. The program and project parameter files are
 * then read, adjusted and written back. Nearly all state lives in static fields, so other classes
 * and this form's handlers can reach the same base directory, project id, device and transport
 * settings without holding an instance. The constructor sets the call order: language before the
 * controls, program parameters before InitializeConstants, and InitializeFields before the project
 * parameter path is built, because that path needs the project id that InitializeFields sets.
 */
using Accord.Video;
using Accord.Video.DirectShow;

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;

namespace CineFrameCatcher
{
    public partial class CineFrameCatcher : Form
    {
        /// <summary>
        /// Set to the form under construction as the constructor's first step. The static
        /// ShowMessageBox disposes the form through it when the user picks Cancel, and
        /// StartSelectDevice reaches the start button through it.
        /// </summary>
        public static CineFrameCatcher actInstance;

        /// <summary>
        /// Set in SelectDevice to a new VideoCaptureDevice when the moniker returned by the device
        /// dialog matches an enumerated device. It is then handed to FrameGrabber and given the
        /// capability whose frame size text equals the chosen capture size.
        /// </summary>
        public static VideoCaptureDevice actCaptureDevice; // Video stream

        /// <summary>
        /// Test flag kept as text. The constructor makes it "1" when no argument was given and "0"
        /// when the argument contains neither "0" nor "1"; InitializeFields compares it with "1".
        /// </summary>
        public static string isTest;
        /// <summary>
        /// Inserted after "Error near" in the message box the constructor shows when its setup
        /// throws.
        /// </summary>
        public static string objInError;
        public static System.Globalization.CultureInfo invC;

        /// <summary>
        /// Folder that holds the INI and log files. It is the process's current directory, unless
        /// that path contains a bin folder; then the constructor substitutes a fixed folder.
        /// </summary>
        public static string curDir = "";

        /// <summary>
        /// The program INI and log files both lie in curDir. The project INI file lies in
        /// baseDir\projId and can only be built after InitializeFields has fixed the project id.
        /// </summary>
        public static string iniFilePath, iniFileProj, logFilePath;
        public static INIParms theINIParms;                 // the class to read and write INI parameters
        public static INIProjParms theProjParms;            // the class to read and write project specific INI parameters
        /// <summary>
        /// Named like its type. The calls in this file name the class explicitly with global:: to
        /// reach its static methods.
        /// </summary>
        public static LogFile LogFile;
        public static int actSepLineX = 710;
        public static bool imageAdjusted = false;

        public static FrameGrabber theVideoGrabber;
        public static FrameCatcher theFrameCatcher;
        public static HelpWindow theHelpWindow;
        /// <summary>
        /// File URI of the EN or DE help page. It is built from the process's current directory,
        /// not from curDir, so the two can differ when curDir was substituted.
        /// </summary>
        public static string helpURL;
        /// <summary>
        /// SelectLanguage creates the dialog only while this field is null. As long as the field
        /// still holds an earlier dialog, a new request opens nothing.
        /// </summary>
        public static SelectLangDialog theSelLangDialog;
        public static AboutDialog theAboutDialog;
        /// <summary>
        /// A new definer is created on every Define-frame click. When a definer already exists, any
        /// open frame catcher is disposed before the new one is created.
        /// </summary>
        public static FrameDefiner theFrameDefiner;

        public static Language langValues;    // declare langauge class
        /// <summary>
        /// Raw language argument, unlike selLang, which is normalised. InitializeFields picks its
        /// missing-directory text by comparing this with "EN", so any other value, null included,
        /// gives the German text.
        /// </summary>
        public static string actLang;

        /// <summary>
        /// Index into validMovieTypes as set by the film-type handlers: 0 Normal 8, 1 Super 8, 2
        /// for 9.5mm, 3 for 16mm.
        /// </summary>
        public static int movieTypeIndex = 0;
        /// <summary>
        /// Index into validImgTypes: 0 when JPG is ticked, 1 when PNG is ticked.
        /// </summary>
        public static int imgTypeIndex = 0;

        /// <summary>
        /// Shared scratch text for messages; many methods overwrite it before passing it to SetText
        /// or TbxMessages.
        /// </summary>
        public static string msgText;

        public static string baseDir;
        /// <summary>
        /// Folder of the current image set, baseDir\projId\FRAMES\subDir. FindStartFrame and
        /// changeSubDir rebuild it, and NewImageSubDir moves it to the next subfolder it creates.
        /// </summary>
        public static string subDirPath;
        public static VideoCaptureDevice actVideoCaptureDevice;
        public static FilterInfoCollection videoDevices;
        public static FilterInfo actDevice;
        public static FilterInfo[] devices;
        public static Point grabbingPoint;
        public static Rectangle destinationRect;
        public static Bitmap grabbedBMP;
        public static bool sharpenImg;
        public static bool transportBlocked;
        public static bool transportOnly;
        public static string radius;
        public static decimal radiusD;
        public static string contrast;
        public static decimal contrastD;
        public static string threshold;
        public static int thresholdI;
        public static VideoCapabilities[] camVideoCaps;
        public static VideoCapabilities[] snapshotCaps;
        public static Size actCamDevRes;
        public static string actCamDevResString;
        public static Size actDevRes;
        public static string[] deviceNames;
        public static string[] availDeviceResolutions;
        public static string[] avail24BitDevResolutions;
        public static Size[] availDevResSizes;
        public static string[] availDevResSizesString;
        public static int[] corresponding_cap;
        public static string[] availDevResString;
        public static string actDeviceName;
        public static string theVideoRes;
        public static Size actTargetSize;
        public static int actTargetSizeIndex;
        public static Size actGrabbingSize;
        public static int actGrabbingSizeIndex;
        public static string revSnapshotResString;
        public static Size revSnapshotSize;
        public static bool useReverseSize;
        public static string framesDir;
        public static string jpgQuality;
        public static long jpgQualityL;
        /// <summary>
        /// The selected port name, trimmed; it is also stored as the project parameter comPort.
        /// </summary>
        public static string comPort;
        public static string[] portNames;
        public static string noSprocketsS;
        public static int noSprocketsI;
        /// <summary>
        /// Either "StepRocker" or "Arduino"; the two board checkboxes keep exactly one of them
        /// ticked and store the value.
        /// </summary>
        public static string boardType;
        public static string rotSpeedRPM;
        public static int rotSpeedI;
        public static string transDelay;
        public static int transDelayI;
        public static string transSpeed;
        public static int transSpeedI;
        public static string transAcceleration;
        public static int transAccelerationI;
        public static string stepsRevolutionS;
        public static int stepsRevolutionI;
        public static string msPerFS;
        public static int msPerFI;
        public static int nrStepsFrameI;
        /// <summary>
        /// Stored with the exact spellings "foreward" or "backWard", as set by the direction
        /// checkboxes.
        /// </summary>
        public static string moveType;
        /// <summary>
        /// One of "fullstep", "halfstep" or "microSteps", set only when the matching checkbox
        /// becomes ticked.
        /// </summary>
        public static string stepTypeS;
        /// <summary>
        /// Six-digit, zero-padded number of the next frame. If the last sorted file is
        /// TEST0000123.JPG (project TEST, subfolder 0), the digits after the five-character prefix
        /// give 123, so startFrame becomes "000124" and startFrameI becomes 124.
        /// </summary>
        public static string startFrame;
        public static int startFrameI;
        public static string savedStartFrameS;
        public static int savedStartFrameI;
        /// <summary>
        /// UpdateStartFrame parses the trimmed text of TbxFrameCount with Convert.ToInt32, which
        /// throws on empty or non-numeric text.
        /// </summary>
        public static string frameCount;
        public static int frameCountI;
        /// <summary>
        /// SetTransportStatus copies this text into TbxNFrames each time it runs.
        /// </summary>
        public static string moveCount;
        public static int moveCountI;
        public static string ssdDrive;

        private MenuStrip CFCMenuStrip;
        private ToolStripMenuItem FileToolStripMenuItem;
        private ToolStripMenuItem OptionsToolStripMenuItem;
        private ToolStripMenuItem HelpTSMI;
        private ToolStripMenuItem SelectLanguageTSMI;
        private ToolStripMenuItem CreateNewProjectTSMI;
        private ToolStripMenuItem ExitTSMI;
        private ToolStripMenuItem GenerateAVSFileForVirtualDubTSMI;
        private ToolStripMenuItem ShowActualParametersTSMI;
        private ToolStripMenuItem EraseAllImagesInTheImageSubdirectoryTSMI;
        private ToolStripMenuItem ShowLogfileContentTSMI;
        private ToolStripMenuItem CineFrameCatcherHelpTSMI;
        private ToolStripMenuItem TestForUpdatesTSMI;
        private ToolStripMenuItem AboutCineFrameCatcherTSMI;
        private TextBox TbxMessages;
        private GroupBox GbxProjectParms;
        private GroupBox GbxTransportParms;
        private GroupBox GbxVideoDeviceParms;
        private Label LblJPGQuality;
        private GroupBox GBxFilmTypes;
        private CheckBox Cbx16;
        private CheckBox Cbx95;
        private CheckBox CbxS8;
        private CheckBox CbxN8;
        private ComboBox CbxPID;
        private ComboBox CbxSubdirs;
        private TextBox TbxBaseDirectory;
        private Label Lbl1Char;
        private Label LblImgSubdirs;
        private Label Lbl4Char;
        private Label LblFileTypes;
        private Label LblFilmType;
        private Label LblProjectId;
        private Label LblBaseDirectory;
        private TextBox TbxJPGQuality;
        private CheckBox CbxSOnOff;
        private Label LblOnOff1;
        private Label LblSharpening;
        private Button BtnNewSD;
        private Button BtnFindBD;
        private GroupBox GbxMoveDirection;
        private Label LblMoveDirection;
        private CheckBox CbxBlock;
        private Label LblBlockRatation;
        private Label LblMillisec2;
        private TextBox TbxTransportDelay;
        private Label LblTransportDelay;
        private Label LblValidRangeAcc;
        private TextBox TbxRotSpeed;
        private TextBox TbxStepsRevol;
        private Label LblFullStepRev;
        private Label LblValRangeSA;
        private TextBox TbxAccel;
        private Label LblAccell;
        private TextBox TbxSpeed;
        private Label LblRotSpeed;
        private Label LblController;
        private Label LblSuportedSpreockets;
        private Label LblNoSprockets;
        private Button BtnFindCOM;
        private ComboBox CbxCOMPorts;
        private Label LblSelectCOM;
        private Label LblStepType;
        private CheckBox CbxBackward;
        private CheckBox CbxForward;
        private Button BtnArduinoMC;
        private Label LblN;
        private Label LblTransportNFrames;
        private TextBox TbxFrameCount;
        private Label LblFrameCount;
        private Button BtnFindStartFrame;
        private TextBox TbxStartFrameNo;
        private Label LblActStart;
        private GroupBox groupBox1;
        private CheckBox CbxMicroSteps;
        private CheckBox CbxFullstep;
        private Label LblNote;
        private PictureBox PbxHardware;
        private TextBox TbxSelectedDevice;
        private Label LblSelDevice2;
        private Label LblSelDevice1;
        private Label LblTargetRes;
        private Label LblCameraResol;
        private TextBox TbxGCFreq;
        private Label LblGCFrequency;
        private Button BtnSelectDevice;
        private CheckBox CbxFlipImg;
        private Label LblPixel;
        private ComboBox CbxTargetRes;
        private Label LblCamResNotSupported;
        private TextBox TbxVideoRes;
        private Label LblImage;
        public Button BtnDefineFrame;
        private ComboBox CbxNoSprockets;
        private ToolStripMenuItem clearLogfileTSMI;
        private ToolStripMenuItem disableLoggingTSMI;
        public Button BtnExit;
        private CheckBox CbxArduino;
        private Label LblRotation;
        private CheckBox CbxStepRocker;
        public Button BtnStopTransport;
        public Button BtnStartTransport;
        private ToolStripMenuItem stepperPositoniernToolStripMenuItem;
        private GroupBox GbxImgType;
        private CheckBox CbxJPG;
        private CheckBox CbxPNG;
        private Label lblStabilisation;
        private CheckBox CbxHalfstep;
        private TextBox tbxNoMSPerFS;
        private Label LBLMSperFS;
        private TextBox TBXNewPID;
        private Label LBLNewPID;
        private Label LblGaussianSharp;
        private CheckBox CBXGaussianSharp;
        private Label LblOnOff2;
        public TextBox TbxNFrames;
        public Button BtnReset;
        public ToolStripMenuItem enableLoggingTSMI;

        public string theLogRecord = "";
        /// <summary>
        /// Reused by FindBaseDirectory. Only an OK result changes baseDir and the stored project
        /// parameter.
        /// </summary>
        public FolderBrowserDialog folderBrowserDialogBD = new FolderBrowserDialog();
        public OpenFileDialog openFileDialogPD = new OpenFileDialog();
        /// <summary>
        /// Its handlers and its progress and cancellation support are set once in the constructor;
        /// that setup does not start the worker.
        /// </summary>
        public BackgroundWorker BwMov = new BackgroundWorker();
        private IContainer components = null;

        /// <summary>
        /// Any argument may be null: a null test becomes "1", a null language becomes "EN", and a
        /// null base directory becomes the default folder on C:, which is then treated as if given
        /// on the command line. Everything after InitializeComponent runs inside one try block, so
        /// a failure part-way still reaches the parameter saves at the end.
        /// </summary>
        public CineFrameCatcher(string test, string theLang, string aBaseDir) // With arguments from command line as strings
        {
            // Set first, so that ShowMessageBox, called from the catch block, can dispose this
            // form.
            actInstance = this;
            actLang = theLang;

            if (aBaseDir == null)
            {
                baseDir = "C:" + bSl + "CFCProjects" + bSl;
                // Copying the default into aBaseDir makes the later check write it into the INI
                // parameters instead of reading the stored base directory.
                aBaseDir = baseDir;
            }
            else
            {
                // Forward slashes become bSl, so "D:/films" becomes "D:" + bSl + "films".
                baseDir = aBaseDir.Replace("/", bSl);
            }
            if (test == null) isTest = "1";
            else isTest = test;

            // Each method records its name in Program.actModule on entry; the catch block below
            // replaces it with a marker of its own.
            Program.actModule = "CineFrameCatcher Main";
            this.Location = new Point(10, 10);

            Console.WriteLine("CFC 214 test=" + test + ", theLang=" + theLang + ", aBaseDir=" + aBaseDir);
            // This is a substring test. "10" and "x0" pass unchanged, while "yes" is replaced by
            // "0" and switches logging off.
            if (!isTest.Contains("0") && (!isTest.Contains("1"))) // no valid test parameter
            {
                isTest = "0";
                if (TbxMessages != null) TbxMessages.Text = "Invalid test parameter set to 0 = no test run";
                Program.doLogging = false;
            }

            if (theLang == null) selLang = "EN";
            else selLang = theLang;
            // Also a substring test: "FR" falls back to EN, while "DEU" passes unchanged because
            // it contains DE.
            if (!selLang.Contains("DE") && (!selLang.Contains("EN")))
            {
                selLang = "EN";
            }

            // The language table is loaded before the controls exist and before any text is read
            // from it; InitializeConstants loads it again for selLang.
            langValues = new Language();
            langValues.SetLanguage(selLang);

            // The controls exist only after this call, so every control access later in the
            // constructor must follow it.
            InitializeComponent();

            LBLNewPID.Visible = false;
            TBXNewPID.Visible = false;

            try
            {
                this.Location = new Point(10, 10);
                invC = System.Globalization.CultureInfo.InvariantCulture;

                curDir = System.Environment.CurrentDirectory;

                // A current directory containing a bin folder makes the INI and log files come
                // from the fixed folder instead.
                if (curDir.Contains(bSl + "bin" + bSl))
                {
                    curDir = "F:" + bSl + "CineFrameCatcher";
                }

                iniFilePath = curDir + bSl + "INIFile.txt";
                logFilePath = curDir + bSl + "LOGFile.txt";

                // The log file is created before the INI file is read, so logging can record from
                // this point on.
                global::CineFrameCatcher.LogFile.CreateLogFile(logFilePath);

                //
                // Load, check and write the program parameters
                //
                theINIParms = new INIParms();
                theINIParms.ReadINIParms();

                // aBaseDir is empty here only when an empty string was passed, because a null
                // argument was replaced above. A non-empty value overrides the stored base
                // directory; otherwise the stored one is used.
                if (aBaseDir.Length > 0) // specified as invocation parameter    
                {
                    theINIParms.SetINIParmS("baseDir", aBaseDir);
                }
                else
                {
                    baseDir = theINIParms.GetINIParmS("baseDir");
                    // An empty stored base directory only produces a message here;
                    // InitializeFields then substitutes and creates the default folder.
                    if (baseDir.Length == 0)
                    {
                        TbxMessages.Text = langValues.GetM(2); // About to create new project
                    }
                }

                // Needs theINIParms already read, because it updates the version entry and builds
                // the window title from it.
                InitializeConstants();

                // Sets projId, creating project TEST when none is stored; the project INI path
                // built next depends on that id.
                InitializeFields(baseDir, isTest);

                // With base directory C:\projects and project TEST, the path is
                // C:\projects\TEST\INIProjFile.txt.
                iniFileProj = baseDir + bSl + projId + bSl + "INIProjFile.txt";
                theProjParms = new INIProjParms();
                theProjParms.ReadProjParms();

                // all project parameters must be defined
                noBaseDir = InitializeProjFields(baseDir, theProjParms, projId);

                Console.WriteLine("CineFrameCatcher 286 noBaseDir=" + noBaseDir.ToString());
                if (noBaseDir)
                {
                    projId = "";
                    subDir = "";
                    BtnDefineFrame.Enabled = true;
                    SetText(langValues.GetM(73)); // No valid project id
                    noBaseDir = false;
                }

                FillProjId(baseDir);
                // For TEST, the combo box text is set explicitly before the subfolders are listed.
                // For any other project, the subfolders come from whatever text the project combo
                // box shows after FillProjId.
                if (projId == "TEST")
                {
                    CbxPID.Text = projId;
                    FillSubDir(projId);
                }
                else FillSubDir(CbxPID.Text);

                this.Validate();

                //
                // Inform user if invalid start parameters
                //
                if (selLang.Contains("EN"))
                {
                    // Built from the raw arguments, so a null test argument prints as empty even
                    // though isTest became "1". This text replaces any message set earlier in the
                    // constructor.
                    msgText = "Invocation parameters: test=" + test + ", language=" + selLang + ", base directory=" + aBaseDir;
                    if (aBaseDir.Length == 0) msgText += langValues.GetM(2);
                    TbxMessages.Text = msgText;
                }

                if (selLang.Contains("DE"))
                {
                    msgText = "Aufrufparameter: Test=" + test + ", Sprache=" + selLang + ", Basisbibliothek=" + aBaseDir;
                    if (aBaseDir.Length == 0) msgText += langValues.GetM(2);
                    TbxMessages.Text = msgText;
                }

                // Progress reporting and cancellation are enabled and both handlers are attached
                // here, once, before any transport can begin.
                BwMov.WorkerReportsProgress = true;
                BwMov.WorkerSupportsCancellation = true;
                BwMov.DoWork += new DoWorkEventHandler(BwFC_DoWork);
                BwMov.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BwMov_RunWorkerCompleted);

                // Enables the start button, disables the stop button and shows moveCount in the
                // frame-count box.
                SetTransportStatus(true);

                // Focus goes to device selection. After that step, StartSelectDevice enables
                // transport and frame definition.
                BtnSelectDevice.Select();
                enableLoggingTSMI.Enabled = false;
                disableLoggingTSMI.Enabled = true;

                GC.Collect();
                // The window is shown from inside the constructor, so it appears as soon as setup
                // succeeds; after an exception this line is skipped.
                this.Show();
            }
            catch (Exception ex) // Normally only processes
            {
                Program.actModule = "CineFrameCatcher 316";
                // If the user answers Cancel, ShowMessageBox disposes this form through
                // actInstance, but the parameter saves below still run.
                ShowMessageBox("Error near " + objInError + CRLF + ex.ToString(), "Debug-Notes");
                if (loggingEnabled) global::CineFrameCatcher.LogFile.WriteLogRecord(ex.ToString());
            }

            // Runs whether or not the try block failed, so the parameters read or changed so far
            // are written back, if they were made.
            if (theINIParms != null) theINIParms.SaveINIParms();
            if (theProjParms != null) theProjParms.SaveProjParms();
        }

        //
        // Initialize display and menu texts for various languages
        //
        public void InitializeConstants()
        {
            Program.actModule = "CineFrameCatcher InitializeConstants";

            langValues.SetLanguage(selLang);                                // get all static language entries

            // The stored version is replaced whenever it differs from theVersion, so the title
            // built next shows the running version.
            string theVers = theINIParms.GetINIParmS("version");            // update version
            if (theVers.CompareTo(theVersion) != 0) theINIParms.SetINIParmS("version", theVersion);

            this.Text = langValues.GetC(0) + theINIParms.GetINIParmS("version");          // CineFrameCatcher Version

            if (selLang == "EN") // Formt suitable for invocation of a dialog
            {
                // Only an exact "EN" or "DE" sets the URL. For a selLang such as "ENG", which
                // passed the constructor's substring check, helpURL keeps its earlier value.
                helpURL = "File:///" + System.Environment.CurrentDirectory + "\\HelpEN.html"; 
            }

            if (selLang == "DE")
            {
                helpURL = "File:///" + System.Environment.CurrentDirectory + "\\HilfeDE.html"; 
            }

            FileToolStripMenuItem.Text = langValues.GetC(1);                //File
            OptionsToolStripMenuItem.Text = langValues.GetC(174);           // Options
            SelectLanguageTSMI.Text = langValues.GetC(2);                   //Select language
            CreateNewProjectTSMI.Text = langValues.GetC(4);                 //Create new project
            ExitTSMI.Text = langValues.GetC(5);                             //Exit
            stepperPositoniernToolStripMenuItem.Text = langValues.GetC(230);//Move stepper motor to a specific position

            HelpTSMI.Text = langValues.GetC(6);                             //Help
            AboutCineFrameCatcherTSMI.Text = langValues.GetC(7);            //About
            CineFrameCatcherHelpTSMI.Text = langValues.GetC(8);             //CineFrameCatcher Help
            ShowActualParametersTSMI.Text = langValues.GetC(9);             //Show actual parameters
            TestForUpdatesTSMI.Text = langValues.GetC(99);                  //Check for update
            GenerateAVSFileForVirtualDubTSMI.Text = langValues.GetC(18);    //Generate .avs file
            EraseAllImagesInTheImageSubdirectoryTSMI.Text = langValues.GetC(179);//Erase all images in the image subdirectory
            ShowLogfileContentTSMI.Text = langValues.GetC(181);             //Show logfile content
            clearLogfileTSMI.Text = langValues.GetC(205);                   //Clear logfile
            enableLoggingTSMI.Text = langValues.GetC(206);                  //Enable logging
            disableLoggingTSMI.Text = langValues.GetC(207);                 //Disable logging
            
            GbxProjectParms.Text = langValues.GetC(21);                     //Project parameters
            GbxTransportParms.Text = langValues.GetC(46);                   //Frame transport parameters
            GbxVideoDeviceParms.Text = langValues.GetC(72);                 //Video device parameters

            LblBaseDirectory.Text = langValues.GetC(22);                    //Base directory
            LblProjectId.Text = langValues.GetC(24);                        //Project ID
            Lbl4Char.Text = langValues.GetC(68);                            //4 characters
            LblImgSubdirs.Text = langValues.GetC(26);                       //Image subdirectoriess
            Lbl1Char.Text = langValues.GetC(25);                            //1 character
            LblFileTypes.Text = langValues.GetC(27);                        //File types
            CbxS8.Text = langValues.GetL(44);                               //Super 8                                
            CbxN8.Text = langValues.GetL(45);                               //Normal 8
            Cbx95.Text = langValues.GetL(46);                               //9.5mm
            Cbx16.Text = langValues.GetL(47);                               //16mm
            CbxJPG.Text = langValues.GetC(28);                              //jpg
            CbxPNG.Text = langValues.GetC(29);                              //png
            LblJPGQuality.Text = langValues.GetC(30);                       //jpg quality
            LblSharpening.Text = langValues.GetC(31);                       //On/Off
            LblGaussianSharp.Text = langValues.GetC(33);                    //Gaussian Sharpening
            LblOnOff1.Text = langValues.GetC(34);                           //On/Off
            LblOnOff2.Text = langValues.GetC(34);                           //On/Off
            CbxSOnOff.Text = "";
            LblFilmType.Text = langValues.GetL(43);                         //Film types
            LblSelectCOM.Text = langValues.GetC(47);                        //Select port
            LblNoSprockets.Text = langValues.GetC(48);                      //No. sprockets         
            LblSuportedSpreockets.Text = langValues.GetC(49);               //Supported No.
            LblController.Text = langValues.GetC(51);                       //Controller board
            CbxStepRocker.Text = langValues.GetC(53);                       //Step rocker            
            CbxArduino.Text = langValues.GetC(52);                          //Arduino            
            LblRotSpeed.Text = langValues.GetC(95);                         //Max.Rot.Speed            
            LblValRangeSA.Text = langValues.GetL(50);                       //Range              
            LblAccell.Text = langValues.GetC(96);                           //Acceleration            
            LblValidRangeAcc.Text = langValues.GetL(50);                    //Range              
            LblRotation.Text = langValues.GetC(54);                         //Rotation            
            LblTransportDelay.Text = langValues.GetC(79);                   //Transport delay              
            LblMillisec2.Text = langValues.GetC(55);                        //ms              
            LblFullStepRev.Text = langValues.GetC(57);                      //Full steps/Revolution            
            LblBlockRatation.Text = langValues.GetC(62);                    //Block rotation back            
            LblGCFrequency.Text = langValues.GetL(38);                      // GTransportClk            
            LblMoveDirection.Text = langValues.GetC(59);                    //Move direction           
            CbxForward.Text = langValues.GetC(60);                          //Forward           
            CbxBackward.Text = langValues.GetC(61);                         //Backward            
            LblStepType.Text = langValues.GetC(63);                         //Step type           
            CbxFullstep.Text = langValues.GetC(64);                         //Full step mode            
            CbxHalfstep.Text = langValues.GetC(222);                        //Half step mode  
            CbxMicroSteps.Text = langValues.GetC(65);                       //Microstep mode            
            LblActStart.Text = langValues.GetC(66);                         //Actual frame            
            LblFrameCount.Text = langValues.GetC(69);                       //Transport n pictures
            LblTransportNFrames.Text = langValues.GetC(161);                // N = 
            LblN.Text = "N=";
            LblSelDevice1.Text = langValues.GetC(73);                       //Devices
            LblSelDevice2.Text = langValues.GetC(76);                       //Any device
            LblCameraResol.Text = langValues.GetC(81);                      //Selected camera resolution            
            LblCamResNotSupported.Text = langValues.GetL(51);               //Resolution not supported

            LblTargetRes.Text = langValues.GetC(82);                        //Video resolution           
            LblImage.Text = langValues.GetC(77);                            //Image           
            LblPixel.Text = langValues.GetC(167);                           //pixel
            CbxFlipImg.Text = langValues.GetC(78);                          //Flip image vertically            
            lblStabilisation.Text = "";
            LBLMSperFS.Text = langValues.GetL(32);                          //Min ms
            lblStabilisation.Text = "";
            LblNote.Text = langValues.GetC(186);                            //Note:
            
            BtnFindBD.Text = langValues.GetC(23);                           //Find           
            BtnNewSD.Text = langValues.GetC(45);                            //New sub dir.
            BtnFindCOM.Text = langValues.GetC(98);                          //Find port
            BtnFindStartFrame.Text = langValues.GetC(98);                   //Find start frame
            BtnSelectDevice.Text = langValues.GetC(97);                     //Select Device
            BtnDefineFrame.Text = langValues.GetC(126);                     //Define project
            // Made visible here, but the method ends with it disabled because of the later
            // assignment.
            BtnDefineFrame.Enabled = true; BtnDefineFrame.Show();

            BtnStartTransport.Text = langValues.GetC(211);                  //Transport
            BtnStopTransport.Text = langValues.GetC(216);                   //Stop
            BtnArduinoMC.Text = langValues.GetC(212);                       //Arduino
            BtnExit.Text = langValues.GetC(86);                             //Exit
            BtnReset.Text = langValues.GetC(107);                           //Reset

            // StartSelectDevice enables the frame definition button again once a device has been
            // chosen.
            BtnDefineFrame.Enabled = false;
            BtnReset.Enabled = false;
            LBLNewPID.Visible = false;
        }

        /// <summary>
        /// Method to initialize the parameters in the main screen with init parameters
        /// 
        ///       (1) the various inctance variable valus are initialized from the init imported parameters only
        ///       (2) project related parameters are updated
        /// </summary>
        public string InitializeFields(string theBaseDir, string test)
        {
            Program.actModule = "CineFrameCatcher  InitializeField";

            // baseDir takes the argument even when it is empty; the empty case is replaced below.
            baseDir = theBaseDir;
            if (test == "1") // test mode
            {
                disableLoggingTSMI.Enabled = true;
                enableLoggingTSMI.Enabled = false;
            }
            else
            {
                enableLoggingTSMI.Enabled = false;
                disableLoggingTSMI.Enabled = true;
            }

            // An empty base directory is replaced by C:\projects, which is created if absent and
            // becomes the base directory.
            if (theBaseDir.Length > 0) // specified as invocation parameter
            {
            }
            else
            {
                theBaseDir = @"C:\projects";
                baseDir = theBaseDir;
                Directory.CreateDirectory(theBaseDir);
                TbxMessages.Text = langValues.GetM(2) + theBaseDir + langValues.GetC(163); // No base lib: create default lib
            }

            TbxBaseDirectory.Text = theBaseDir;
            // Written back to the program parameters, so a substituted default is what the next
            // start reads.
            theINIParms.SetINIParmS("baseDir", theBaseDir);
            if (loggingEnabled) global::CineFrameCatcher.LogFile.WriteLogRecord(langValues.GetC(22) + " " + baseDir);

            string theID = "";

            // The project id comes from the program INI file. An empty entry makes this run create
            // and select project TEST under the base directory, with its FRAMES and VIDEOS
            // folders.
            theID = theINIParms.GetINIParmS("projId"); // Read the actual projId
            if (theID.Length == 0) // create it new 
            {
                theID = "TEST";
                CreateNewProject(theID);

                projId = theID;
                CbxPID.Text = theID;
            }
            else
            {
                projId = theID;
                CbxPID.Text = projId;
            }

            // Stored back, so a newly created TEST id persists.
            theINIParms.SetINIParmS("projId", theID);

            if (loggingEnabled) global::CineFrameCatcher.LogFile.WriteLogRecord("Proj. ID = " + theID);

            // Checked only after the project is chosen. A missing base directory clears baseDir
            // and sets noBaseDir, but the constructor then overwrites noBaseDir with the result of
            // InitializeProjFields.
            if (!Directory.Exists(theBaseDir))
            {
                baseDir = "";
                noBaseDir = true;
                if (actLang == "EN") msgText = "Provided base directory " + theBaseDir + " did not exist. Please check!";
                else msgText = "Vorgegebene Basisbibliothek " + theBaseDir + " existiert nicht. Bitte überprüfen!";
                SetText(msgText);
            }

            // Saves at once, so the base directory and project id reach the INI file before the
            // project parameters are read.
            theINIParms.SaveINIParms();

            if (loggingEnabled)
            {
                global::CineFrameCatcher.LogFile.WriteLogRecordSpace();
                global::CineFrameCatcher.LogFile.WriteLogRecord(langValues.GetL(40)); // INI params initialized
            }

            // Returns the same value as the static projId; the constructor ignores the return
            // value and reads projId directly.
            return projId;
        }
    }
}
