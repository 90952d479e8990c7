/*
 * Builds and starts the main capture form, reading its settings from text INI files and putting
 * labels in the chosen language. The constructor stores the form in the static actInstance and
 * calls startCatcher. startCatcher sets up language, number format, test flag and base directory,
 * and then creates the controls. It then reads the global INI, calls InitializeConstants to label
 * controls and detect a version change, and calls InitializeFields to settle the base directory
 * and project id. After that it reads the project INI, fills the project and subdirectory lists,
 * and wires the background worker. Nearly all state lives in static fields, so these steps share
 * values through them and depend on running in this order.
 */
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Accord.Video.DirectShow;
using Kaliko.ImageLibrary;
using Kaliko.ImageLibrary.FastFilters;

namespace CineFrameCatcher
{
	public partial class CineFrameCatcher : System.Windows.Forms.Form
	{
		/// <summary>
		/// Assigned in the constructor before startCatcher runs, so it is already set while startup
		/// code executes.
		/// </summary>
		public static CineFrameCatcher actInstance;
		public static Accord.Video.DirectShow.VideoCaptureDevice actCaptureDevice;
		public static string[] resolution_size;
		public static string isTest;
		public static string objInError;
		public static CultureInfo invC;
		/// <summary>
		/// Separators depend on the language given at startup: "DE" gets comma decimal and dot
		/// grouping, and anything else gets the reverse. With the DE form, "1,5" parses as 1.5.
		/// </summary>
		public static System.Globalization.NumberFormatInfo provider;
		public static string curDir;
		public static string iniFilePath;
		public static string iniFileProj;
		public static string logFilePath;
		public static INIParms theINIParms;
		public static INIProjParms theProjParms;
		public static bool imageAdjusted = false;
		public static FrameGrabber theVideoGrabber;
		public static FrameCatcher theFrameCatcher;
		public static string helpURL;
		public static SelectLangDialog theSelLangDialog;
		public static AboutDialog theAboutDialog;
		public static HelpWindow theHelpWindow;
		public static FrameDefiner theFrameDefiner;
		public static Language langValues;
		public static string actLang;
		public static int movieTypeIndex;
		public static int imgTypeIndex;
		/// <summary>
		/// Instance fields, unlike most members here, are created together with each form object.
		/// </summary>
		public FolderBrowserDialog folderBrowserDialogBD = new FolderBrowserDialog();
		/// <summary>
		/// Handlers and options are attached in startCatcher, so every call of startCatcher adds
		/// another pair of handlers.
		/// </summary>
		public BackgroundWorker BwMov = new BackgroundWorker();
		public static string msgText;
		public string theLogRecord = "";
		public static string baseDir;
		public static string subDirPath;
		/// <summary>
		/// Starts false; startCatcher calls SetTransportStatus(true) as one of its last steps.
		/// </summary>
		public static bool transportBlocked = false;
		public static Size actTargetSize;
		public static string framesDir;
		public static string jpgQuality;
		public static long jpgQualityL;
		public static string comPort;
		public static string[] portNames;
		/// <summary>
		/// Several settings are declared twice, once as a string and once as an int or long with
		/// the same stem; none of them is assigned in this code.
		/// </summary>
		public static string noSprocketsS;
		public static int noSprocketsI;
		public static string boardType;
		public static string rotSpeedRPM;
		public static int rotSpeedI;
		public static string readDelay;
		public static int readDelayI;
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
		public static string moveType;
		public static string stepTypeS;
		public static string startFrame;
		public static int startFrameI;
		public static string savedStartFrameS;
		public static int savedStartFrameI;
		public static string frameCount;
		public static int frameCountI;
		public static string moveCount;
		public static int moveCountI;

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
		private Label LBLMSperFS;
		private TextBox TBXNewPID;
		private Label LBLNewPID;
		public TextBox TbxNFrames;
		public ToolStripMenuItem enableLoggingTSMI;
		private Label LblReadTimeOut;
		private TextBox TbxReadTimeOut;
		private ProgressBar PGBar;
		private CheckBox CBXRotate;
		private CheckBox CBXToPos;
		private ComboBox CBXStepRev;
		private ComboBox CBXNoMSPerFS;
		private Label LBLVirtDrivLetter;
		public TextBox TBXVirtDrive;
		private IContainer components = null;

		/// <summary>
		/// Stores the form in actInstance before startup, then runs the whole startup sequence.
		/// </summary>
		public CineFrameCatcher(string test, string theLang, string aBaseDir)
		{
			actInstance = this;
			startCatcher(test, theLang, aBaseDir);
		}

		/// <summary>
		/// Has two try blocks, so a failure in language and control setup still lets the settings
		/// and project stage run. After both blocks, each settings file is saved if it was created.
		/// </summary>
		public void startCatcher(string test, string theLang, string aBaseDir)
		{
			try
			{
				// selLang takes the raw argument before the null check below, so a null language
				// still leads to the dot-decimal format here and only later becomes "EN".
				actLang = theLang;
				selLang = actLang;
				provider = new System.Globalization.NumberFormatInfo();
				if (selLang == "DE")
				{
					provider.NumberDecimalSeparator = ",";
					provider.NumberGroupSeparator = ".";
				}
				else
				{
					provider.NumberDecimalSeparator = ".";
					provider.NumberGroupSeparator = ",";
				}
				// A null base directory is replaced by a default path built with bSl, and aBaseDir
				// is set as well. It is then non-empty later on, so this default overrides the
				// base directory stored in the INI.
				if (aBaseDir == null)
				{
					baseDir = @"C:" + bSl + "CFCProjects" + bSl;
					aBaseDir = baseDir;
				}
				else
				{
					baseDir = aBaseDir.Replace("/", bSl);
				}
				// A missing test argument counts as "1", a test run.
				if (test == null)
				{
					isTest = "1";
				}
				else
				{
					isTest = test;
				}
				this.Location = new Point(10, 10);

				if (selLang == null)
				{
					selLang = "EN";
				}
				else
				{
					selLang = theLang;
				}
				// Contains accepts any value that includes either code, so "ENG" is kept
				// unchanged; only other values become "EN".
				if (selLang.Contains("DE") || selLang.Contains("EN"))
				{
				}
				else
				{
					selLang = "EN";
				}
				// The language table is set up before InitializeComponent because
				// InitializeConstants later fills control texts from it.
				langValues = new Language();
				langValues.SetLanguage(selLang);
				InitializeComponent();
				this.LBLNewPID.Visible = false;
				this.TBXNewPID.Visible = false;
				// Contains lets values such as "10" pass. Any other value, for example "2", is
				// reset to "0", reported in the message box, and turns logging off.
				if (isTest.Contains("0") || isTest.Contains("1"))
				{
				}
				else
				{
					isTest = "0";
					this.TbxMessages.Text = "Invalid test parameter set to 0 = no test run";
					Program.doLogging = false;
				}

			}
			catch (Exception err)
			{
				// The text shows objInError followed by the exception; logging happens only when
				// loggingEnabled is set.
				ShowMessageBox("Error near " + objInError + CRLF + err.ToString(), "Debug-Notes");
				if (loggingEnabled)
					LogFile.WriteLogRecord(err.ToString());
			}
			try
			{
				this.Location = new Point(10, 10);
				invC = CultureInfo.InvariantCulture;
				curDir = System.Environment.CurrentDirectory;

				if (curDir.Contains(bSl + "bin" + bSl))		// If we are debugging set proper path
				{
					curDir = @"F:" + bSl + "CineFrameCatcher";
				}
				// Both file paths follow curDir, including the replacement made just above for
				// directories containing bin.
				iniFilePath = curDir + bSl + "INIFile.txt";
				logFilePath = curDir + bSl + "LOGFile.txt";

				LogFile.CreateLogFile(logFilePath);
				// The global INI must be read before InitializeConstants, which looks up
				// "version", and before InitializeFields, which looks up "projId".
				theINIParms = new INIParms();

				theINIParms.ReadINIParms();

				// A non-empty base directory argument wins and is written to the INI. Otherwise
				// the INI value is used, and message 2 is shown when it is empty.
				if (aBaseDir.Length > 0)
				{
					theINIParms.SetINIParmS("baseDir", aBaseDir);
					baseDir = aBaseDir;
				}
				else
				{
					baseDir = theINIParms.GetINIParmS("baseDir");
					if (baseDir.Length == 0)
					{
						TbxMessages.Text = langValues.GetM(2);
					}
					else
					{
						TbxMessages.Text = baseDir;
					}
				}
				versionChanged = InitializeConstants();

				// The returned project id is not used; projId and baseDir are set inside the call.
				InitializeFields(baseDir, isTest, versionChanged);

				// Built only after InitializeFields because both baseDir and projId are settled
				// there.
				iniFileProj = baseDir + bSl + projId + bSl + "INIProjFile.txt";
				theProjParms = new INIProjParms();
				theProjParms.ReadProjParms();
				// When it reports a missing base directory, the project and subdirectory are
				// cleared, message 73 is shown, and the flag is reset for later use.
				noBaseDir = InitializeProjFields(baseDir, theProjParms, projId, versionChanged);	// properties of project (BaseDir, Subdirs)

				if (noBaseDir)
				{
					projId = "";
					subDir = "";
					this.SetText(langValues.GetM(73));
					noBaseDir = false;
				}
				FillProjId(baseDir);
				// For the "TEST" project the combo box is set before its subdirectories are
				// loaded. Otherwise the subdirectories follow whatever text FillProjId left in the
				// combo box.
				if (projId == "TEST")
				{
					CbxPID.Text = projId;
					FillSubDir(projId);
				}
				else
				{
					FillSubDir(CbxPID.Text);
				}

				this.Validate();

				// Replaces any earlier text in the message box with the invocation parameters. A
				// value containing both codes ends with the German text, because that check runs
				// second.
				if (selLang.Contains("EN"))
				{
					msgText = "Invocation parameters: test=" + test + ", language=" + selLang + ", base directory=" + aBaseDir;
					if (aBaseDir.Length == 0)
						msgText += langValues.GetM(2);

					TbxMessages.Text = msgText;
				}
				if (selLang.Contains("DE"))
				{
					msgText = "Aufrufparameter: Test=" + test + ", Sprache=" + selLang + ", Basisbibliothek=" + aBaseDir;
					if (aBaseDir.Length == 0)
						msgText += langValues.GetM(2);

					TbxMessages.Text = msgText;
				}

				// The worker can report progress and be cancelled; its work runs in BwFC_DoWork
				// and its completion in BwMov_RunWorkerCompleted.
				BwMov.WorkerReportsProgress = true;
				BwMov.WorkerSupportsCancellation = true;
				BwMov.DoWork += new DoWorkEventHandler(BwFC_DoWork);
				BwMov.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BwMov_RunWorkerCompleted);

				SetTransportStatus(true);

				BtnSelectDevice.Select();
				// Leaves the same logging menu state that InitializeFields sets: "disable"
				// available, "enable" greyed out.
				enableLoggingTSMI.Enabled = false;
				disableLoggingTSMI.Enabled = true;

				this.Show();
			}
			catch (Exception err)
			{
				ShowMessageBox("Error near " + objInError + CRLF + err.ToString(), "Debug-Notes");
				if (loggingEnabled)
					LogFile.WriteLogRecord(err.ToString());
			}

			// Both settings files are saved even when one of the stages above failed, if it made them.
			if (theINIParms != null) theINIParms.SaveINIParms();
			if (theProjParms != null) theProjParms.SaveProjParms();

		}

		/// <summary>
		/// Sets the version, window title, help link and every control text from the language
		/// table. If the stored version differs from theVersion, it overwrites the stored one and
		/// sets versionChanged. It never clears versionChanged, so with matching versions it
		/// returns whatever value the field already held.
		/// </summary>
		public bool InitializeConstants()
		{
			langValues.SetLanguage(selLang);
			string temp = theINIParms.GetINIParmS("version");
			if (temp.CompareTo(theVersion) != 0)
			{
				theINIParms.SetINIParmS("version", theVersion);
				versionChanged = true;
			}
			// Reads the version back from the INI, so after an update the title shows theVersion.
			this.Text = langValues.GetC(0) + theINIParms.GetINIParmS("version");

			// Exact comparisons: only "EN" or "DE" set helpURL, and any other value leaves it
			// unchanged. The path uses Environment.CurrentDirectory, not curDir, so the bin
			// replacement made in startCatcher does not apply here.
			if (selLang == "EN")
			{
				helpURL = "File:///" + System.Environment.CurrentDirectory + "\\HelpEN.html";
			}
			if (selLang == "DE")
			{
				helpURL = "File:///" + System.Environment.CurrentDirectory + "\\HilfeDE.html";
			}

			FileToolStripMenuItem.Text = langValues.GetC(1);
			OptionsToolStripMenuItem.Text = langValues.GetC(174);
			SelectLanguageTSMI.Text = langValues.GetC(2);
			CreateNewProjectTSMI.Text = langValues.GetC(4);
			ExitTSMI.Text = langValues.GetC(5);
			stepperPositoniernToolStripMenuItem.Text = langValues.GetC(230);

			HelpTSMI.Text = langValues.GetC(6);
			AboutCineFrameCatcherTSMI.Text = langValues.GetC(7);
			CineFrameCatcherHelpTSMI.Text = langValues.GetC(8);
			ShowActualParametersTSMI.Text = langValues.GetC(9);
			TestForUpdatesTSMI.Text = langValues.GetC(99);
			GenerateAVSFileForVirtualDubTSMI.Text = langValues.GetC(18);
			EraseAllImagesInTheImageSubdirectoryTSMI.Text = langValues.GetC(179);
			ShowLogfileContentTSMI.Text = langValues.GetC(181);
			clearLogfileTSMI.Text = langValues.GetC(205);
			enableLoggingTSMI.Text = langValues.GetC(206);
			disableLoggingTSMI.Text = langValues.GetC(207);

			GbxProjectParms.Text = langValues.GetC(21);
			GbxTransportParms.Text = langValues.GetC(46);
			GbxVideoDeviceParms.Text = langValues.GetC(72);

			LblBaseDirectory.Text = langValues.GetC(22);
			LblProjectId.Text = langValues.GetC(24);
			Lbl4Char.Text = langValues.GetC(68);
			LblImgSubdirs.Text = langValues.GetC(26);
			Lbl1Char.Text = langValues.GetC(25);
			LblFileTypes.Text = langValues.GetC(27);
			CbxS8.Text = langValues.GetL(44);
			CbxN8.Text = langValues.GetL(45);
			Cbx95.Text = langValues.GetL(46);
			Cbx16.Text = langValues.GetL(47);
			CbxJPG.Text = langValues.GetC(28);
			CbxPNG.Text = langValues.GetC(29);
			LblJPGQuality.Text = langValues.GetC(30);
			LblFilmType.Text = langValues.GetL(43);
			LblSelectCOM.Text = langValues.GetC(47);
			LblNoSprockets.Text = langValues.GetC(48);
			LblSuportedSpreockets.Text = langValues.GetC(49);
			LblController.Text = langValues.GetC(51);
			LBLVirtDrivLetter.Text = langValues.GetL(53);	 // Base drive letter of virtual drives

			CbxStepRocker.Text = langValues.GetC(53);
			CbxArduino.Text = langValues.GetC(52);
			LblRotSpeed.Text = langValues.GetC(95);
			// Both range labels share text L50, and both Find buttons below share C98.
			LblValRangeSA.Text = langValues.GetL(50);
			LblAccell.Text = langValues.GetC(96);
			LblValidRangeAcc.Text = langValues.GetL(50);
			LblRotation.Text = langValues.GetC(54);
			LblTransportDelay.Text = langValues.GetC(79);
			LblReadTimeOut.Text = langValues.GetC(231);
			LblMillisec2.Text = "(ms)";
			LblFullStepRev.Text = langValues.GetC(57);
			LblBlockRatation.Text = langValues.GetC(62);
			LblGCFrequency.Text = langValues.GetL(38);

			LblMoveDirection.Text = langValues.GetC(59);
			CbxForward.Text = langValues.GetC(60);
			CbxBackward.Text = langValues.GetC(61);
			LblStepType.Text = langValues.GetC(63);
			CbxFullstep.Text = langValues.GetC(64);
			CbxHalfstep.Text = langValues.GetC(222);
			CbxMicroSteps.Text = langValues.GetC(65);
			// Cleared on every call, so re-labelling the form also resets this option.
			CBXToPos.Checked = false;
			LblActStart.Text = langValues.GetC(66);
			LblFrameCount.Text = langValues.GetC(69);
			LblTransportNFrames.Text = langValues.GetC(161);
			LblN.Text = "N=";
			LblSelDevice1.Text = langValues.GetC(73);
			LblSelDevice2.Text = langValues.GetC(76);
			LblCameraResol.Text = langValues.GetC(81);
			LblCamResNotSupported.Text = langValues.GetL(51);
			LblTargetRes.Text = langValues.GetC(82);
			LblImage.Text = langValues.GetC(77);
			LblPixel.Text = langValues.GetC(167);
			CbxFlipImg.Text = langValues.GetC(78);
			CBXRotate.Text = langValues.GetC(232);
			CBXToPos.Text = langValues.GetC(233);
			lblStabilisation.Text = "";
			LBLMSperFS.Text = langValues.GetL(32);
			lblStabilisation.Text = "";
			LblNote.Text = langValues.GetC(186);

			BtnFindBD.Text = langValues.GetC(23);
			BtnNewSD.Text = langValues.GetC(45);
			BtnFindCOM.Text = langValues.GetC(98);
			BtnFindStartFrame.Text = langValues.GetC(98);
			BtnSelectDevice.Text = langValues.GetC(97);
			BtnDefineFrame.Text = langValues.GetC(126);
			// The button is visible but stays disabled until other code enables it.
			BtnDefineFrame.Show();
			BtnStartTransport.Text = langValues.GetC(211);
			BtnStopTransport.Text = langValues.GetC(216);
			BtnArduinoMC.Text = langValues.GetC(212);
			BtnExit.Text = langValues.GetC(86);

			BtnDefineFrame.Enabled = false;
			LBLNewPID.Visible = false;

			return versionChanged;
		}

		/// <summary>
		/// Decides the base directory and project id, writes both to the INI and saves it. It
		/// returns projId.
		/// </summary>
		public string InitializeFields(string theBaseDir, string test, bool VersionChanged)
		{
			baseDir = theBaseDir;
			// Both branches leave the logging menu in the same state, whatever the test flag.
			if (test == "1")
			{
				disableLoggingTSMI.Enabled = true;
				enableLoggingTSMI.Enabled = false;
			}
			else
			{
				enableLoggingTSMI.Enabled = false;
				disableLoggingTSMI.Enabled = true;
			}
			// An empty base directory is replaced by C:\projects, and that folder is created and
			// becomes the base directory.
			if (!(theBaseDir.Length > 0))
			{
				theBaseDir = "C:\\projects";
				baseDir = theBaseDir;
				System.IO.Directory.CreateDirectory(theBaseDir);
				TbxMessages.Text = langValues.GetM(2) + theBaseDir + langValues.GetC(163);
			}
			else
			{
			}
			// Shows and stores theBaseDir, which is the C:\projects replacement when the argument
			// was empty.
			TbxBaseDirectory.Text = theBaseDir;
			theINIParms.SetINIParmS("baseDir", theBaseDir);
			if (loggingEnabled)
				LogFile.WriteLogRecord(langValues.GetC(22) + " " + baseDir);

			string temp = "";
			temp = theINIParms.GetINIParmS("projId");

			// With no stored project id, a project named "TEST" is created first and then made
			// current, and "TEST" is written back to the INI.
			if (!(temp.Length > 0))
			{
				temp = "TEST";

				CreateNewProject(temp);
				projId = temp;
				CbxPID.Text = temp;
			}
			else
			{
				projId = temp;
				CbxPID.Text = projId;
			}
			theINIParms.SetINIParmS("projId", temp);
			if (loggingEnabled)
				LogFile.WriteLogRecord("Proj. ID = " + temp);

			if (baseDir.Length < 0)
			{
				ShowMessageBox(langValues.GetM(59), langValues.GetM(2));
				BtnFindBD_Click(this, null);
				if (projId.Length == 0)
				{
					string projDir = baseDir + bSl + projId;
					projId = projDir;
				}
			}
			else
			{
				// A base directory that does not exist is cleared, and noBaseDir tells
				// startCatcher to reset the project. The message uses actLang, so anything other
				// than exactly "EN", including null, gets the German text.
				if (!(Directory.Exists(theBaseDir)))
				{
					baseDir = "";
					noBaseDir = true;
					if (actLang == "EN")
					{
						msgText = "Provided base directory " + theBaseDir + " did not exist. Please check!";
					}
					else
					{
						msgText = "Vorgegebene Basisbibliothek " + theBaseDir + " existiert nicht. Bitte überprüfen!";
					}
					SetText(msgText);
				}
				else
				{
				}
			}

			// Saved here and again at the end of startCatcher.
			theINIParms.SaveINIParms();
			if (loggingEnabled)
			{
				LogFile.WriteLogRecordSpace();
				LogFile.WriteLogRecord(langValues.GetL(40));
			}

			return projId;
		}
	}
}
