using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Accord.Video.DirectShow;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using Accord.IO;
using Accord.Imaging;
using Accord.Imaging.Filters;
using Kaliko.ImageLibrary;
using Kaliko.ImageLibrary.Filters;
using Kaliko.ImageLibrary.FastFilters;
using Accord.Video;
using Accord.Video.FFMPEG;


namespace CineFrameCatcher
{
    public partial class CineFrameCatcher : Form
    {

        /// <summary>
        /// Creates every control and wires its handlers; each container's layout stays suspended
        /// until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CineFrameCatcher));
            CFCMenuStrip = new MenuStrip();
            FileToolStripMenuItem = new ToolStripMenuItem();
            SelectLanguageTSMI = new ToolStripMenuItem();
            CreateNewProjectTSMI = new ToolStripMenuItem();
            ExitTSMI = new ToolStripMenuItem();
            OptionsToolStripMenuItem = new ToolStripMenuItem();
            GenerateAVSFileForVirtualDubTSMI = new ToolStripMenuItem();
            ShowActualParametersTSMI = new ToolStripMenuItem();
            EraseAllImagesInTheImageSubdirectoryTSMI = new ToolStripMenuItem();
            enableLoggingTSMI = new ToolStripMenuItem();
            disableLoggingTSMI = new ToolStripMenuItem();
            ShowLogfileContentTSMI = new ToolStripMenuItem();
            clearLogfileTSMI = new ToolStripMenuItem();
            HelpTSMI = new ToolStripMenuItem();
            stepperPositoniernToolStripMenuItem = new ToolStripMenuItem();
            CineFrameCatcherHelpTSMI = new ToolStripMenuItem();
            TestForUpdatesTSMI = new ToolStripMenuItem();
            AboutCineFrameCatcherTSMI = new ToolStripMenuItem();
            TbxMessages = new TextBox();
            GbxProjectParms = new GroupBox();
            TBXNewPID = new TextBox();
            LBLNewPID = new Label();
            BtnNewSD = new Button();
            BtnFindBD = new Button();
            TbxJPGQuality = new TextBox();
            LblJPGQuality = new Label();
            GBxFilmTypes = new GroupBox();
            Cbx16 = new CheckBox();
            Cbx95 = new CheckBox();
            CbxS8 = new CheckBox();
            CbxN8 = new CheckBox();
            CbxPID = new ComboBox();
            CbxSubdirs = new ComboBox();
            TbxBaseDirectory = new TextBox();
            Lbl1Char = new Label();
            LblImgSubdirs = new Label();
            Lbl4Char = new Label();
            LblFileTypes = new Label();
            LblFilmType = new Label();
            LblProjectId = new Label();
            LblBaseDirectory = new Label();
            GbxImgType = new GroupBox();
            CbxJPG = new CheckBox();
            CbxPNG = new CheckBox();
            GbxTransportParms = new GroupBox();
            CBXNoMSPerFS = new ComboBox();
            CBXStepRev = new ComboBox();
            LblReadTimeOut = new Label();
            TbxReadTimeOut = new TextBox();
            LBLMSperFS = new Label();
            BtnStopTransport = new Button();
            CbxArduino = new CheckBox();
            LblRotation = new Label();
            CbxStepRocker = new CheckBox();
            CbxNoSprockets = new ComboBox();
            BtnArduinoMC = new Button();
            BtnStartTransport = new Button();
            TbxNFrames = new TextBox();
            LblN = new Label();
            LblTransportNFrames = new Label();
            TbxFrameCount = new TextBox();
            LblFrameCount = new Label();
            BtnFindStartFrame = new Button();
            TbxStartFrameNo = new TextBox();
            LblActStart = new Label();
            groupBox1 = new GroupBox();
            CbxHalfstep = new CheckBox();
            CbxMicroSteps = new CheckBox();
            CbxFullstep = new CheckBox();
            LblStepType = new Label();
            GbxMoveDirection = new GroupBox();
            CbxBackward = new CheckBox();
            CbxForward = new CheckBox();
            LblMoveDirection = new Label();
            CbxBlock = new CheckBox();
            LblBlockRatation = new Label();
            LblMillisec2 = new Label();
            TbxTransportDelay = new TextBox();
            LblTransportDelay = new Label();
            LblValidRangeAcc = new Label();
            TbxRotSpeed = new TextBox();
            LblFullStepRev = new Label();
            LblValRangeSA = new Label();
            TbxAccel = new TextBox();
            LblAccell = new Label();
            TbxSpeed = new TextBox();
            LblRotSpeed = new Label();
            LblController = new Label();
            LblSuportedSpreockets = new Label();
            LblNoSprockets = new Label();
            BtnFindCOM = new Button();
            CbxCOMPorts = new ComboBox();
            LblSelectCOM = new Label();
            TbxGCFreq = new TextBox();
            LblGCFrequency = new Label();
            GbxVideoDeviceParms = new GroupBox();
            LBLVirtDrivLetter = new Label();
            TBXVirtDrive = new TextBox();
            CBXToPos = new CheckBox();
            CBXRotate = new CheckBox();
            PGBar = new ProgressBar();
            lblStabilisation = new Label();
            LblImage = new Label();
            BtnExit = new Button();
            BtnDefineFrame = new Button();
            BtnSelectDevice = new Button();
            CbxFlipImg = new CheckBox();
            LblPixel = new Label();
            CbxTargetRes = new ComboBox();
            LblCamResNotSupported = new Label();
            TbxVideoRes = new TextBox();
            LblTargetRes = new Label();
            LblCameraResol = new Label();
            PbxHardware = new PictureBox();
            TbxSelectedDevice = new TextBox();
            LblSelDevice2 = new Label();
            LblSelDevice1 = new Label();
            LblNote = new Label();
            CFCMenuStrip.SuspendLayout();
            GbxProjectParms.SuspendLayout();
            GBxFilmTypes.SuspendLayout();
            GbxImgType.SuspendLayout();
            GbxTransportParms.SuspendLayout();
            groupBox1.SuspendLayout();
            GbxMoveDirection.SuspendLayout();
            GbxVideoDeviceParms.SuspendLayout();
            ((ISupportInitialize)PbxHardware).BeginInit();
            SuspendLayout();

            CFCMenuStrip.Items.AddRange(new ToolStripItem[] {
            FileToolStripMenuItem,
            OptionsToolStripMenuItem,
            HelpTSMI});
            CFCMenuStrip.Location = new Point(0, 0);
            CFCMenuStrip.Name = "CFCMenuStrip";
            CFCMenuStrip.Size = new Size(464, 24);
            CFCMenuStrip.TabIndex = 0;
            CFCMenuStrip.Text = "CFCMenuStrip";

            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            SelectLanguageTSMI,
            CreateNewProjectTSMI,
            ExitTSMI});
            FileToolStripMenuItem.Image = ((Image)(resources.GetObject("FileToolStripMenuItem.Image")));
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new Size(53, 20);
            FileToolStripMenuItem.Text = "File";

            SelectLanguageTSMI.Image = ((Image)(resources.GetObject("SelectLanguageTSMI.Image")));
            SelectLanguageTSMI.Name = "SelectLanguageTSMI";
            SelectLanguageTSMI.Size = new Size(173, 22);
            SelectLanguageTSMI.Text = "Select Language";
            SelectLanguageTSMI.Click += new EventHandler(SelectLanguageTSMI_Click);

            CreateNewProjectTSMI.Image = ((Image)(resources.GetObject("CreateNewProjectTSMI.Image")));
            CreateNewProjectTSMI.Name = "CreateNewProjectTSMI";
            CreateNewProjectTSMI.Size = new Size(173, 22);
            CreateNewProjectTSMI.Text = "Create new project";
            CreateNewProjectTSMI.Click += new EventHandler(CreateNewProjectTSMI_Click);

            ExitTSMI.Image = ((Image)(resources.GetObject("ExitTSMI.Image")));
            ExitTSMI.Name = "ExitTSMI";
            ExitTSMI.Size = new Size(173, 22);
            ExitTSMI.Text = "Exit";
            ExitTSMI.Click += new EventHandler(ExitTSMI_Click);

            OptionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            GenerateAVSFileForVirtualDubTSMI,
            ShowActualParametersTSMI,
            EraseAllImagesInTheImageSubdirectoryTSMI,
            enableLoggingTSMI,
            disableLoggingTSMI,
            ShowLogfileContentTSMI,
            clearLogfileTSMI});
            OptionsToolStripMenuItem.Image = ((Image)(resources.GetObject("OptionsToolStripMenuItem.Image")));
            OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
            OptionsToolStripMenuItem.Size = new Size(77, 20);
            OptionsToolStripMenuItem.Text = "Options";

            GenerateAVSFileForVirtualDubTSMI.Image = ((Image)(resources.GetObject("GenerateAVSFileForVirtualDubTSMI.Image")));
            GenerateAVSFileForVirtualDubTSMI.Name = "GenerateAVSFileForVirtualDubTSMI";
            GenerateAVSFileForVirtualDubTSMI.Size = new Size(295, 22);
            GenerateAVSFileForVirtualDubTSMI.Text = "Generate AVS File for VirtualDub";
            GenerateAVSFileForVirtualDubTSMI.Click += new EventHandler(GenerateAVSFileForVirtualDubTSMI_Click);

            ShowActualParametersTSMI.Image = ((Image)(resources.GetObject("ShowActualParametersTSMI.Image")));
            ShowActualParametersTSMI.Name = "ShowActualParametersTSMI";
            ShowActualParametersTSMI.Size = new Size(295, 22);
            ShowActualParametersTSMI.Text = "Show actual parameters";
            ShowActualParametersTSMI.Click += new EventHandler(ShowActualParametersTSMI_Click);

            EraseAllImagesInTheImageSubdirectoryTSMI.Image = ((Image)(resources.GetObject("EraseAllImagesInTheImageSubdirectoryTSMI.Image")));
            EraseAllImagesInTheImageSubdirectoryTSMI.Name = "EraseAllImagesInTheImageSubdirectoryTSMI";
            EraseAllImagesInTheImageSubdirectoryTSMI.Size = new Size(295, 22);
            EraseAllImagesInTheImageSubdirectoryTSMI.Text = "Erase all images in the image subdirectory";
            EraseAllImagesInTheImageSubdirectoryTSMI.Click += new EventHandler(EraseAllImagesInTheImageSubdirectoryTSMI_Click);

            enableLoggingTSMI.Image = ((Image)(resources.GetObject("enableLoggingTSMI.Image")));
            enableLoggingTSMI.Name = "enableLoggingTSMI";
            enableLoggingTSMI.Size = new Size(295, 22);
            enableLoggingTSMI.Text = "Enable Logging";
            enableLoggingTSMI.Click += new EventHandler(EnableLoggingTSMI_Click);

            disableLoggingTSMI.Image = ((Image)(resources.GetObject("disableLoggingTSMI.Image")));
            disableLoggingTSMI.Name = "disableLoggingTSMI";
            disableLoggingTSMI.Size = new Size(295, 22);
            disableLoggingTSMI.Text = "DisableLogging";
            disableLoggingTSMI.Click += new EventHandler(DisableLoggingTSMI_Click);

            ShowLogfileContentTSMI.Image = ((Image)(resources.GetObject("ShowLogfileContentTSMI.Image")));
            ShowLogfileContentTSMI.Name = "ShowLogfileContentTSMI";
            ShowLogfileContentTSMI.Size = new Size(295, 22);
            ShowLogfileContentTSMI.Text = "Show Logfile content";
            ShowLogfileContentTSMI.Click += new EventHandler(ShowLogfileContentTSMI_Click);

            clearLogfileTSMI.Image = ((Image)(resources.GetObject("clearLogfileTSMI.Image")));
            clearLogfileTSMI.Name = "clearLogfileTSMI";
            clearLogfileTSMI.Size = new Size(295, 22);
            clearLogfileTSMI.Text = "Clear Logfile";
            clearLogfileTSMI.Click += new EventHandler(ClearLogfileTSMI_Click);

            HelpTSMI.DropDownItems.AddRange(new ToolStripItem[] {
            stepperPositoniernToolStripMenuItem,
            CineFrameCatcherHelpTSMI,
            TestForUpdatesTSMI,
            AboutCineFrameCatcherTSMI});
            HelpTSMI.Image = ((Image)(resources.GetObject("HelpTSMI.Image")));
            HelpTSMI.Name = "HelpTSMI";
            HelpTSMI.Size = new Size(60, 20);
            HelpTSMI.Text = "Help";

            stepperPositoniernToolStripMenuItem.Image = ((Image)(resources.GetObject("stepperPositoniernToolStripMenuItem.Image")));
            stepperPositoniernToolStripMenuItem.Name = "stepperPositoniernToolStripMenuItem";
            stepperPositoniernToolStripMenuItem.Size = new Size(208, 22);
            stepperPositoniernToolStripMenuItem.Text = "Stepper positoning";
            stepperPositoniernToolStripMenuItem.Click += new EventHandler(stepperPositoniernToolStripMenuItem_Click);

            CineFrameCatcherHelpTSMI.Image = ((Image)(resources.GetObject("CineFrameCatcherHelpTSMI.Image")));
            CineFrameCatcherHelpTSMI.Name = "CineFrameCatcherHelpTSMI";
            CineFrameCatcherHelpTSMI.Size = new Size(208, 22);
            CineFrameCatcherHelpTSMI.Text = "CineFrameCatcher Help";
            CineFrameCatcherHelpTSMI.Click += new EventHandler(CineFrameCatcherHelpTSMI_Click);

            TestForUpdatesTSMI.Image = ((Image)(resources.GetObject("TestForUpdatesTSMI.Image")));
            TestForUpdatesTSMI.Name = "TestForUpdatesTSMI";
            TestForUpdatesTSMI.Size = new Size(208, 22);
            TestForUpdatesTSMI.Text = "TestForUpdates";
            TestForUpdatesTSMI.Click += new EventHandler(TestForUpdatesTSMI_Click);

            AboutCineFrameCatcherTSMI.Image = ((Image)(resources.GetObject("AboutCineFrameCatcherTSMI.Image")));
            AboutCineFrameCatcherTSMI.Name = "AboutCineFrameCatcherTSMI";
            AboutCineFrameCatcherTSMI.Size = new Size(208, 22);
            AboutCineFrameCatcherTSMI.Text = "About CineFrameCatcher";
            AboutCineFrameCatcherTSMI.Click += new EventHandler(AboutCineFrameCatcherTSMI_Click);

            TbxMessages.BackColor = Color.FromArgb(255, 255, 220);
            TbxMessages.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxMessages.ForeColor = Color.Red;
            TbxMessages.Location = new Point(1, 27);
            TbxMessages.Multiline = true;
            TbxMessages.Name = "TbxMessages";
            TbxMessages.Size = new Size(464, 56);
            TbxMessages.TabIndex = 1;
            TbxMessages.Text = "No messages so far";

            GbxProjectParms.Controls.Add(TBXNewPID);
            GbxProjectParms.Controls.Add(LBLNewPID);
            GbxProjectParms.Controls.Add(BtnNewSD);
            GbxProjectParms.Controls.Add(BtnFindBD);
            GbxProjectParms.Controls.Add(TbxJPGQuality);
            GbxProjectParms.Controls.Add(LblJPGQuality);
            GbxProjectParms.Controls.Add(GBxFilmTypes);
            GbxProjectParms.Controls.Add(CbxPID);
            GbxProjectParms.Controls.Add(CbxSubdirs);
            GbxProjectParms.Controls.Add(TbxBaseDirectory);
            GbxProjectParms.Controls.Add(Lbl1Char);
            GbxProjectParms.Controls.Add(LblImgSubdirs);
            GbxProjectParms.Controls.Add(Lbl4Char);
            GbxProjectParms.Controls.Add(LblFileTypes);
            GbxProjectParms.Controls.Add(LblFilmType);
            GbxProjectParms.Controls.Add(LblProjectId);
            GbxProjectParms.Controls.Add(LblBaseDirectory);
            GbxProjectParms.Controls.Add(GbxImgType);
            GbxProjectParms.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            GbxProjectParms.ForeColor = Color.Blue;
            GbxProjectParms.Location = new Point(1, 89);
            GbxProjectParms.Name = "GbxProjectParms";
            GbxProjectParms.Size = new Size(464, 152);
            GbxProjectParms.TabIndex = 2;
            GbxProjectParms.TabStop = false;
            GbxProjectParms.Text = "Project Parameters";

            TBXNewPID.AcceptsReturn = true;
            TBXNewPID.BackColor = Color.White;
            TBXNewPID.Enabled = false;
            TBXNewPID.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TBXNewPID.ForeColor = Color.FromArgb(0, 0, 192);
            TBXNewPID.Location = new Point(239, 52);
            TBXNewPID.Name = "TBXNewPID";
            TBXNewPID.ReadOnly = true;
            TBXNewPID.Size = new Size(46, 21);
            TBXNewPID.TabIndex = 33;
            TBXNewPID.TextAlign = HorizontalAlignment.Center;
            TBXNewPID.KeyPress += new KeyPressEventHandler(TBXNewPID_KeyPress);

            LBLNewPID.AutoSize = true;
            LBLNewPID.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LBLNewPID.ForeColor = Color.LightSteelBlue;
            LBLNewPID.Location = new Point(160, 54);
            LBLNewPID.Name = "LBLNewPID";
            LBLNewPID.Size = new Size(64, 16);
            LBLNewPID.TabIndex = 32;
            LBLNewPID.Text = "new PID";

            BtnNewSD.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnNewSD.ForeColor = Color.Black;
            BtnNewSD.Location = new Point(400, 50);
            BtnNewSD.Name = "BtnNewSD";
            BtnNewSD.Size = new Size(56, 23);
            BtnNewSD.TabIndex = 30;
            BtnNewSD.Text = "new";
            BtnNewSD.UseVisualStyleBackColor = true;
            BtnNewSD.Click += new EventHandler(BtnNewSD_Click);

            BtnFindBD.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnFindBD.ForeColor = Color.Black;
            BtnFindBD.Location = new Point(400, 22);
            BtnFindBD.Name = "BtnFindBD";
            BtnFindBD.Size = new Size(56, 23);
            BtnFindBD.TabIndex = 29;
            BtnFindBD.Text = "find";
            BtnFindBD.UseVisualStyleBackColor = true;
            BtnFindBD.Click += new EventHandler(BtnFindBD_Click);

            TbxJPGQuality.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxJPGQuality.Location = new Point(414, 112);
            TbxJPGQuality.Name = "TbxJPGQuality";
            TbxJPGQuality.Size = new Size(39, 21);
            TbxJPGQuality.TabIndex = 18;
            TbxJPGQuality.Text = "90";
            TbxJPGQuality.TextAlign = HorizontalAlignment.Center;
            TbxJPGQuality.TextChanged += new EventHandler(TbxJPGQuality_TextChanged);

            LblJPGQuality.AutoSize = true;
            LblJPGQuality.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblJPGQuality.Location = new Point(293, 114);
            LblJPGQuality.Name = "LblJPGQuality";
            LblJPGQuality.Size = new Size(89, 16);
            LblJPGQuality.TabIndex = 17;
            LblJPGQuality.Text = "JPG Quality";

            GBxFilmTypes.Controls.Add(Cbx16);
            GBxFilmTypes.Controls.Add(Cbx95);
            GBxFilmTypes.Controls.Add(CbxS8);
            GBxFilmTypes.Controls.Add(CbxN8);
            GBxFilmTypes.FlatStyle = FlatStyle.Flat;
            GBxFilmTypes.Location = new Point(133, 79);
            GBxFilmTypes.Name = "GBxFilmTypes";
            GBxFilmTypes.Size = new Size(312, 30);
            GBxFilmTypes.TabIndex = 15;
            GBxFilmTypes.TabStop = false;

            Cbx16.AutoSize = true;
            Cbx16.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            Cbx16.Location = new Point(224, 5);
            Cbx16.Name = "Cbx16";
            Cbx16.Size = new Size(70, 19);
            Cbx16.TabIndex = 18;
            Cbx16.Text = "16 mm";
            Cbx16.UseVisualStyleBackColor = true;
            Cbx16.CheckedChanged += new EventHandler(Cbx16_CheckedChanged);

            Cbx95.AutoSize = true;
            Cbx95.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            Cbx95.Location = new Point(140, 6);
            Cbx95.Name = "Cbx95";
            Cbx95.Size = new Size(63, 19);
            Cbx95.TabIndex = 17;
            Cbx95.Text = "Pathé";
            Cbx95.UseVisualStyleBackColor = true;
            Cbx95.CheckedChanged += new EventHandler(Cbx95_CheckedChanged);

            CbxS8.AutoSize = true;
            CbxS8.Checked = true;
            CbxS8.CheckState = CheckState.Checked;
            CbxS8.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxS8.Location = new Point(68, 5);
            CbxS8.Name = "CbxS8";
            CbxS8.Size = new Size(43, 19);
            CbxS8.TabIndex = 16;
            CbxS8.Text = "S8";
            CbxS8.UseVisualStyleBackColor = true;
            CbxS8.CheckedChanged += new EventHandler(CbxS8_CheckedChanged);

            CbxN8.AutoSize = true;
            CbxN8.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxN8.Location = new Point(8, 5);
            CbxN8.Name = "CbxN8";
            CbxN8.Size = new Size(44, 19);
            CbxN8.TabIndex = 0;
            CbxN8.Text = "N8";
            CbxN8.UseVisualStyleBackColor = true;
            CbxN8.CheckedChanged += new EventHandler(CbxN8_CheckedChanged);

            CbxPID.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxPID.FormattingEnabled = true;
            CbxPID.Items.AddRange(new object[] {"TEST"});
            CbxPID.Location = new Point(98, 50);
            CbxPID.Name = "CbxPID";
            CbxPID.Size = new Size(57, 23);
            CbxPID.TabIndex = 13;
            CbxPID.Text = "TEST";
            CbxPID.SelectedIndexChanged += new EventHandler(CbxPID_SelectedIndexChanged);

            CbxSubdirs.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxSubdirs.FormattingEnabled = true;
            CbxSubdirs.Location = new Point(361, 50);
            CbxSubdirs.Name = "CbxSubdirs";
            CbxSubdirs.Size = new Size(35, 23);
            CbxSubdirs.TabIndex = 12;
            CbxSubdirs.SelectedIndexChanged += new EventHandler(CbxSubdirs_SelectedIndexChanged);

            TbxBaseDirectory.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxBaseDirectory.Location = new Point(134, 22);
            TbxBaseDirectory.Name = "TbxBaseDirectory";
            TbxBaseDirectory.Size = new Size(262, 21);
            TbxBaseDirectory.TabIndex = 10;
            TbxBaseDirectory.Text = @"C:\FilmProjects";

            Lbl1Char.AutoSize = true;
            Lbl1Char.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Lbl1Char.Location = new Point(288, 65);
            Lbl1Char.Name = "Lbl1Char";
            Lbl1Char.Size = new Size(37, 13);
            Lbl1Char.TabIndex = 9;
            Lbl1Char.Text = "1 char";

            LblImgSubdirs.AutoSize = true;
            LblImgSubdirs.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblImgSubdirs.Location = new Point(288, 51);
            LblImgSubdirs.Name = "LblImgSubdirs";
            LblImgSubdirs.Size = new Size(57, 16);
            LblImgSubdirs.TabIndex = 8;
            LblImgSubdirs.Text = "Subdir.";

            Lbl4Char.AutoSize = true;
            Lbl4Char.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Lbl4Char.Location = new Point(10, 66);
            Lbl4Char.Name = "Lbl4Char";
            Lbl4Char.Size = new Size(42, 13);
            Lbl4Char.TabIndex = 7;
            Lbl4Char.Text = "4 chars";

            LblFileTypes.AutoSize = true;
            LblFileTypes.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblFileTypes.Location = new Point(7, 114);
            LblFileTypes.Name = "LblFileTypes";
            LblFileTypes.Size = new Size(114, 16);
            LblFileTypes.TabIndex = 3;
            LblFileTypes.Text = "Avail. file types";

            LblFilmType.AutoSize = true;
            LblFilmType.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblFilmType.Location = new Point(7, 85);
            LblFilmType.Name = "LblFilmType";
            LblFilmType.Size = new Size(71, 16);
            LblFilmType.TabIndex = 2;
            LblFilmType.Text = "Film type";

            LblProjectId.AutoSize = true;
            LblProjectId.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblProjectId.Location = new Point(7, 50);
            LblProjectId.Name = "LblProjectId";
            LblProjectId.Size = new Size(76, 16);
            LblProjectId.TabIndex = 1;
            LblProjectId.Text = "Project ID";

            LblBaseDirectory.AutoSize = true;
            LblBaseDirectory.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblBaseDirectory.Location = new Point(7, 26);
            LblBaseDirectory.Name = "LblBaseDirectory";
            LblBaseDirectory.Size = new Size(109, 16);
            LblBaseDirectory.TabIndex = 0;
            LblBaseDirectory.Text = "Base directory";

            GbxImgType.Controls.Add(CbxJPG);
            GbxImgType.Controls.Add(CbxPNG);
            GbxImgType.Location = new Point(127, 112);
            GbxImgType.Name = "GbxImgType";
            GbxImgType.Size = new Size(136, 26);
            GbxImgType.TabIndex = 31;
            GbxImgType.TabStop = false;

            CbxJPG.AutoSize = true;
            CbxJPG.Checked = true;
            CbxJPG.CheckState = CheckState.Checked;
            CbxJPG.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxJPG.Location = new Point(74, 2);
            CbxJPG.Name = "CbxJPG";
            CbxJPG.Size = new Size(46, 19);
            CbxJPG.TabIndex = 16;
            CbxJPG.Text = "jpg";
            CbxJPG.UseVisualStyleBackColor = true;
            CbxJPG.CheckedChanged += new EventHandler(CbxJPG_CheckedChanged);

            CbxPNG.AutoSize = true;
            CbxPNG.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxPNG.Location = new Point(14, 1);
            CbxPNG.Name = "CbxPNG";
            CbxPNG.Size = new Size(50, 19);
            CbxPNG.TabIndex = 0;
            CbxPNG.Text = "png";
            CbxPNG.UseVisualStyleBackColor = true;
            CbxPNG.CheckedChanged += new EventHandler(CbxPNG_CheckedChanged);

            GbxTransportParms.Controls.Add(CBXNoMSPerFS);
            GbxTransportParms.Controls.Add(CBXStepRev);
            GbxTransportParms.Controls.Add(LblReadTimeOut);
            GbxTransportParms.Controls.Add(TbxReadTimeOut);
            GbxTransportParms.Controls.Add(LBLMSperFS);
            GbxTransportParms.Controls.Add(BtnStopTransport);
            GbxTransportParms.Controls.Add(CbxArduino);
            GbxTransportParms.Controls.Add(LblRotation);
            GbxTransportParms.Controls.Add(CbxStepRocker);
            GbxTransportParms.Controls.Add(CbxNoSprockets);
            GbxTransportParms.Controls.Add(BtnArduinoMC);
            GbxTransportParms.Controls.Add(BtnStartTransport);
            GbxTransportParms.Controls.Add(TbxNFrames);
            GbxTransportParms.Controls.Add(LblN);
            GbxTransportParms.Controls.Add(LblTransportNFrames);
            GbxTransportParms.Controls.Add(TbxFrameCount);
            GbxTransportParms.Controls.Add(LblFrameCount);
            GbxTransportParms.Controls.Add(BtnFindStartFrame);
            GbxTransportParms.Controls.Add(TbxStartFrameNo);
            GbxTransportParms.Controls.Add(LblActStart);
            GbxTransportParms.Controls.Add(groupBox1);
            GbxTransportParms.Controls.Add(LblStepType);
            GbxTransportParms.Controls.Add(GbxMoveDirection);
            GbxTransportParms.Controls.Add(LblMoveDirection);
            GbxTransportParms.Controls.Add(CbxBlock);
            GbxTransportParms.Controls.Add(LblBlockRatation);
            GbxTransportParms.Controls.Add(LblMillisec2);
            GbxTransportParms.Controls.Add(TbxTransportDelay);
            GbxTransportParms.Controls.Add(LblTransportDelay);
            GbxTransportParms.Controls.Add(LblValidRangeAcc);
            GbxTransportParms.Controls.Add(TbxRotSpeed);
            GbxTransportParms.Controls.Add(LblFullStepRev);
            GbxTransportParms.Controls.Add(LblValRangeSA);
            GbxTransportParms.Controls.Add(TbxAccel);
            GbxTransportParms.Controls.Add(LblAccell);
            GbxTransportParms.Controls.Add(TbxSpeed);
            GbxTransportParms.Controls.Add(LblRotSpeed);
            GbxTransportParms.Controls.Add(LblController);
            GbxTransportParms.Controls.Add(LblSuportedSpreockets);
            GbxTransportParms.Controls.Add(LblNoSprockets);
            GbxTransportParms.Controls.Add(BtnFindCOM);
            GbxTransportParms.Controls.Add(CbxCOMPorts);
            GbxTransportParms.Controls.Add(LblSelectCOM);
            GbxTransportParms.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            GbxTransportParms.ForeColor = Color.Blue;
            GbxTransportParms.Location = new Point(2, 247);
            GbxTransportParms.Name = "GbxTransportParms";
            GbxTransportParms.Size = new Size(463, 296);
            GbxTransportParms.TabIndex = 3;
            GbxTransportParms.TabStop = false;
            GbxTransportParms.Text = "Transport Parameters";

            CBXNoMSPerFS.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CBXNoMSPerFS.FormattingEnabled = true;
            CBXNoMSPerFS.Items.AddRange(new object[] {"256","128","16","8"});
            CBXNoMSPerFS.Location = new Point(407, 153);
            CBXNoMSPerFS.Name = "CBXNoMSPerFS";
            CBXNoMSPerFS.Size = new Size(45, 23);
            CBXNoMSPerFS.TabIndex = 74;
            CBXNoMSPerFS.Text = "256";
            CBXNoMSPerFS.SelectedIndexChanged += new EventHandler(CBXNoMSPerFS_SelectedIndexChanged);

            CBXStepRev.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CBXStepRev.FormattingEnabled = true;
            CBXStepRev.Items.AddRange(new object[] {"200","400"});
            CBXStepRev.Location = new Point(168, 153);
            CBXStepRev.Name = "CBXStepRev";
            CBXStepRev.Size = new Size(45, 23);
            CBXStepRev.TabIndex = 73;
            CBXStepRev.Text = "200";
            CBXStepRev.SelectedIndexChanged += new EventHandler(CBXStepRev_SelectedIndexChanged);

            LblReadTimeOut.AutoSize = true;
            LblReadTimeOut.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblReadTimeOut.Location = new Point(313, 132);
            LblReadTimeOut.Name = "LblReadTimeOut";
            LblReadTimeOut.Size = new Size(94, 16);
            LblReadTimeOut.TabIndex = 71;
            LblReadTimeOut.Text = "read timeout";

            TbxReadTimeOut.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxReadTimeOut.Location = new Point(412, 129);
            TbxReadTimeOut.Name = "TbxReadTimeOut";
            TbxReadTimeOut.Size = new Size(39, 21);
            TbxReadTimeOut.TabIndex = 72;
            TbxReadTimeOut.Text = "1000";
            TbxReadTimeOut.TextAlign = HorizontalAlignment.Center;

            LBLMSperFS.AutoSize = true;
            LBLMSperFS.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LBLMSperFS.Location = new Point(295, 156);
            LBLMSperFS.Name = "LBLMSperFS";
            LBLMSperFS.Size = new Size(104, 16);
            LBLMSperFS.TabIndex = 70;
            LBLMSperFS.Text = "No MS per FS";

            BtnStopTransport.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnStopTransport.ForeColor = Color.Black;
            BtnStopTransport.Location = new Point(340, 267);
            BtnStopTransport.Name = "BtnStopTransport";
            BtnStopTransport.Size = new Size(113, 23);
            BtnStopTransport.TabIndex = 66;
            BtnStopTransport.Text = "stop transport";
            BtnStopTransport.UseVisualStyleBackColor = true;
            BtnStopTransport.Click += new EventHandler(BtnStopTransport_Click);

            CbxArduino.AutoSize = true;
            CbxArduino.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxArduino.Location = new Point(64, 101);
            CbxArduino.Name = "CbxArduino";
            CbxArduino.Size = new Size(75, 19);
            CbxArduino.TabIndex = 36;
            CbxArduino.Text = "Arduino";
            CbxArduino.UseVisualStyleBackColor = true;
            CbxArduino.CheckedChanged += new EventHandler(CbxArduino_CheckedChanged);

            LblRotation.AutoSize = true;
            LblRotation.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblRotation.Location = new Point(147, 105);
            LblRotation.Name = "LblRotation";
            LblRotation.Size = new Size(124, 13);
            LblRotation.TabIndex = 45;
            LblRotation.Text = "Geschwindigkeit rpm";

            CbxStepRocker.AutoSize = true;
            CbxStepRocker.Checked = true;
            CbxStepRocker.CheckState = CheckState.Checked;
            CbxStepRocker.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxStepRocker.Location = new Point(65, 62);
            CbxStepRocker.Name = "CbxStepRocker";
            CbxStepRocker.Size = new Size(100, 19);
            CbxStepRocker.TabIndex = 35;
            CbxStepRocker.Text = "StepRocker";
            CbxStepRocker.UseVisualStyleBackColor = true;
            CbxStepRocker.CheckedChanged += new EventHandler(CbxStepRocker_CheckedChanged);

            CbxNoSprockets.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxNoSprockets.FormattingEnabled = true;
            CbxNoSprockets.Items.AddRange(new object[] {"1","8","10","12","16","20","25"});
            CbxNoSprockets.Location = new Point(412, 22);
            CbxNoSprockets.Name = "CbxNoSprockets";
            CbxNoSprockets.Size = new Size(39, 23);
            CbxNoSprockets.TabIndex = 69;
            CbxNoSprockets.Text = "1";
            CbxNoSprockets.SelectedIndexChanged += new EventHandler(CbxNoSprockets_SelectedIndexChanged);

            BtnArduinoMC.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnArduinoMC.ForeColor = Color.Black;
            BtnArduinoMC.Location = new Point(316, 100);
            BtnArduinoMC.Name = "BtnArduinoMC";
            BtnArduinoMC.Size = new Size(135, 23);
            BtnArduinoMC.TabIndex = 66;
            BtnArduinoMC.Text = "Arduino Adafruit Cmd";
            BtnArduinoMC.UseVisualStyleBackColor = true;
            BtnArduinoMC.Click += new EventHandler(BtnArduinoMC_Click);

            BtnStartTransport.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnStartTransport.ForeColor = Color.Black;
            BtnStartTransport.Location = new Point(236, 267);
            BtnStartTransport.Name = "BtnStartTransport";
            BtnStartTransport.Size = new Size(102, 23);
            BtnStartTransport.TabIndex = 65;
            BtnStartTransport.Text = "start transport";
            BtnStartTransport.UseVisualStyleBackColor = true;
            BtnStartTransport.Click += new EventHandler(BtnStartTransport_Click);

            TbxNFrames.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxNFrames.Location = new Point(194, 267);
            TbxNFrames.Name = "TbxNFrames";
            TbxNFrames.Size = new Size(38, 21);
            TbxNFrames.TabIndex = 64;
            TbxNFrames.Text = "1";
            TbxNFrames.TextAlign = HorizontalAlignment.Right;
            TbxNFrames.TextChanged += new EventHandler(TbxNFrames_TextChanged);

            LblN.AutoSize = true;
            LblN.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblN.Location = new Point(160, 270);
            LblN.Name = "LblN";
            LblN.Size = new Size(35, 16);
            LblN.TabIndex = 63;
            LblN.Text = "N = ";

            LblTransportNFrames.AutoSize = true;
            LblTransportNFrames.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblTransportNFrames.Location = new Point(11, 270);
            LblTransportNFrames.Name = "LblTransportNFrames";
            LblTransportNFrames.Size = new Size(141, 16);
            LblTransportNFrames.TabIndex = 62;
            LblTransportNFrames.Text = "Transport N frames";

            TbxFrameCount.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxFrameCount.Location = new Point(397, 240);
            TbxFrameCount.Name = "TbxFrameCount";
            TbxFrameCount.Size = new Size(55, 21);
            TbxFrameCount.TabIndex = 60;
            TbxFrameCount.Text = "0";
            TbxFrameCount.TextAlign = HorizontalAlignment.Right;
            TbxFrameCount.TextChanged += new EventHandler(TbxFrameCount_TextChanged);

            LblFrameCount.AutoSize = true;
            LblFrameCount.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblFrameCount.Location = new Point(298, 242);
            LblFrameCount.Name = "LblFrameCount";
            LblFrameCount.Size = new Size(93, 16);
            LblFrameCount.TabIndex = 61;
            LblFrameCount.Text = "Frame count";

            BtnFindStartFrame.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnFindStartFrame.ForeColor = Color.Black;
            BtnFindStartFrame.Location = new Point(238, 238);
            BtnFindStartFrame.Margin = new Padding(2, 1, 2, 4);
            BtnFindStartFrame.Name = "BtnFindStartFrame";
            BtnFindStartFrame.Size = new Size(56, 23);
            BtnFindStartFrame.TabIndex = 60;
            BtnFindStartFrame.Text = "find";
            BtnFindStartFrame.UseVisualStyleBackColor = true;
            BtnFindStartFrame.Click += new EventHandler(BtnFindStartFrame_Click);

            TbxStartFrameNo.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxStartFrameNo.Location = new Point(168, 239);
            TbxStartFrameNo.Name = "TbxStartFrameNo";
            TbxStartFrameNo.Size = new Size(64, 21);
            TbxStartFrameNo.TabIndex = 59;
            TbxStartFrameNo.Text = "0";
            TbxStartFrameNo.TextAlign = HorizontalAlignment.Right;
            TbxStartFrameNo.TextChanged += new EventHandler(TbxStartFrameNo_TextChanged);

            LblActStart.AutoSize = true;
            LblActStart.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblActStart.Location = new Point(12, 242);
            LblActStart.Name = "LblActStart";
            LblActStart.Size = new Size(128, 16);
            LblActStart.TabIndex = 58;
            LblActStart.Text = "Actual start frame";

            groupBox1.Controls.Add(CbxHalfstep);
            groupBox1.Controls.Add(CbxMicroSteps);
            groupBox1.Controls.Add(CbxFullstep);
            groupBox1.Location = new Point(150, 202);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(301, 31);
            groupBox1.TabIndex = 57;
            groupBox1.TabStop = false;

            CbxHalfstep.AutoSize = true;
            CbxHalfstep.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxHalfstep.Location = new Point(109, 9);
            CbxHalfstep.Name = "CbxHalfstep";
            CbxHalfstep.Size = new Size(77, 19);
            CbxHalfstep.TabIndex = 70;
            CbxHalfstep.Text = "halfstep";
            CbxHalfstep.UseVisualStyleBackColor = true;
            CbxHalfstep.CheckedChanged += new EventHandler(CbxHalfstep_CheckedChanged);

            CbxMicroSteps.AutoSize = true;
            CbxMicroSteps.Checked = true;
            CbxMicroSteps.CheckState = CheckState.Checked;
            CbxMicroSteps.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxMicroSteps.Location = new Point(205, 9);
            CbxMicroSteps.Name = "CbxMicroSteps";
            CbxMicroSteps.Size = new Size(96, 19);
            CbxMicroSteps.TabIndex = 56;
            CbxMicroSteps.Text = "microsteps";
            CbxMicroSteps.UseVisualStyleBackColor = true;
            CbxMicroSteps.CheckedChanged += new EventHandler(CbxMicroSteps_CheckedChanged);

            CbxFullstep.AutoSize = true;
            CbxFullstep.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxFullstep.Location = new Point(18, 9);
            CbxFullstep.Name = "CbxFullstep";
            CbxFullstep.Size = new Size(73, 19);
            CbxFullstep.TabIndex = 1;
            CbxFullstep.Text = "fullstep";
            CbxFullstep.UseVisualStyleBackColor = true;
            CbxFullstep.CheckedChanged += new EventHandler(CbxFullstep_CheckedChanged);

            LblStepType.AutoSize = true;
            LblStepType.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblStepType.Location = new Point(12, 214);
            LblStepType.Name = "LblStepType";
            LblStepType.Size = new Size(74, 16);
            LblStepType.TabIndex = 56;
            LblStepType.Text = "Step type";

            GbxMoveDirection.Controls.Add(CbxBackward);
            GbxMoveDirection.Controls.Add(CbxForward);
            GbxMoveDirection.Location = new Point(151, 177);
            GbxMoveDirection.Name = "GbxMoveDirection";
            GbxMoveDirection.Size = new Size(301, 31);
            GbxMoveDirection.TabIndex = 55;
            GbxMoveDirection.TabStop = false;

            CbxBackward.AutoSize = true;
            CbxBackward.Checked = true;
            CbxBackward.CheckState = CheckState.Checked;
            CbxBackward.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxBackward.Location = new Point(121, 9);
            CbxBackward.Name = "CbxBackward";
            CbxBackward.Size = new Size(87, 19);
            CbxBackward.TabIndex = 56;
            CbxBackward.Text = "backward";
            CbxBackward.UseVisualStyleBackColor = true;
            CbxBackward.CheckedChanged += new EventHandler(CbxBackward_CheckedChanged);

            CbxForward.AutoSize = true;
            CbxForward.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxForward.Location = new Point(17, 9);
            CbxForward.Name = "CbxForward";
            CbxForward.Size = new Size(74, 19);
            CbxForward.TabIndex = 1;
            CbxForward.Text = "forward";
            CbxForward.UseVisualStyleBackColor = true;
            CbxForward.CheckedChanged += new EventHandler(CbxForward_CheckedChanged);

            LblMoveDirection.AutoSize = true;
            LblMoveDirection.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblMoveDirection.Location = new Point(12, 186);
            LblMoveDirection.Name = "LblMoveDirection";
            LblMoveDirection.Size = new Size(110, 16);
            LblMoveDirection.TabIndex = 54;
            LblMoveDirection.Text = "Move direction";

            CbxBlock.AutoSize = true;
            CbxBlock.Checked = true;
            CbxBlock.CheckState = CheckState.Checked;
            CbxBlock.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbxBlock.Location = new Point(276, 157);
            CbxBlock.Name = "CbxBlock";
            CbxBlock.Size = new Size(15, 14);
            CbxBlock.TabIndex = 53;
            CbxBlock.UseVisualStyleBackColor = true;
            CbxBlock.Click += new EventHandler(CbxBlock_Click);

            LblBlockRatation.AutoSize = true;
            LblBlockRatation.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblBlockRatation.Location = new Point(219, 156);
            LblBlockRatation.Name = "LblBlockRatation";
            LblBlockRatation.Size = new Size(47, 16);
            LblBlockRatation.TabIndex = 52;
            LblBlockRatation.Text = "Block";

            LblMillisec2.AutoSize = true;
            LblMillisec2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblMillisec2.Location = new Point(239, 135);
            LblMillisec2.Name = "LblMillisec2";
            LblMillisec2.Size = new Size(32, 13);
            LblMillisec2.TabIndex = 51;
            LblMillisec2.Text = "( ms )";

            TbxTransportDelay.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxTransportDelay.Location = new Point(275, 130);
            TbxTransportDelay.Name = "TbxTransportDelay";
            TbxTransportDelay.Size = new Size(35, 21);
            TbxTransportDelay.TabIndex = 50;
            TbxTransportDelay.Text = "300";
            TbxTransportDelay.TextAlign = HorizontalAlignment.Center;
            TbxTransportDelay.TextChanged += new EventHandler(TbxTransportDelay_TextChanged);

            LblTransportDelay.AutoSize = true;
            LblTransportDelay.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblTransportDelay.Location = new Point(10, 132);
            LblTransportDelay.Name = "LblTransportDelay";
            LblTransportDelay.Size = new Size(227, 16);
            LblTransportDelay.TabIndex = 49;
            LblTransportDelay.Text = "Deleay between frame captures";

            LblValidRangeAcc.AutoSize = true;
            LblValidRangeAcc.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblValidRangeAcc.Location = new Point(313, 75);
            LblValidRangeAcc.Name = "LblValidRangeAcc";
            LblValidRangeAcc.Size = new Size(96, 13);
            LblValidRangeAcc.TabIndex = 48;
            LblValidRangeAcc.Text = "(val.range  0-2047)";

            TbxRotSpeed.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxRotSpeed.Location = new Point(275, 101);
            TbxRotSpeed.Name = "TbxRotSpeed";
            TbxRotSpeed.Size = new Size(35, 21);
            TbxRotSpeed.TabIndex = 47;
            TbxRotSpeed.Text = "40";
            TbxRotSpeed.TextAlign = HorizontalAlignment.Center;
            TbxRotSpeed.TextChanged += new EventHandler(TbxRotSpeed_TextChanged);

            LblFullStepRev.AutoSize = true;
            LblFullStepRev.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblFullStepRev.Location = new Point(12, 157);
            LblFullStepRev.Name = "LblFullStepRev";
            LblFullStepRev.Size = new Size(150, 16);
            LblFullStepRev.TabIndex = 43;
            LblFullStepRev.Text = "Fullsteps/Revolution";

            LblValRangeSA.AutoSize = true;
            LblValRangeSA.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblValRangeSA.Location = new Point(169, 75);
            LblValRangeSA.Name = "LblValRangeSA";
            LblValRangeSA.Size = new Size(99, 13);
            LblValRangeSA.TabIndex = 42;
            LblValRangeSA.Text = "(val. range  0-2047)";

            TbxAccel.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxAccel.Location = new Point(416, 61);
            TbxAccel.Name = "TbxAccel";
            TbxAccel.Size = new Size(35, 21);
            TbxAccel.TabIndex = 41;
            TbxAccel.Text = "2047";
            TbxAccel.TextAlign = HorizontalAlignment.Center;
            TbxAccel.TextChanged += new EventHandler(TbxAccel_TextChanged);

            LblAccell.AutoSize = true;
            LblAccell.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblAccell.Location = new Point(315, 58);
            LblAccell.Name = "LblAccell";
            LblAccell.Size = new Size(78, 13);
            LblAccell.TabIndex = 40;
            LblAccell.Text = "Acceleration";

            TbxSpeed.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxSpeed.Location = new Point(275, 61);
            TbxSpeed.Name = "TbxSpeed";
            TbxSpeed.Size = new Size(35, 21);
            TbxSpeed.TabIndex = 39;
            TbxSpeed.Text = "2047";
            TbxSpeed.TextAlign = HorizontalAlignment.Center;
            TbxSpeed.TextChanged += new EventHandler(TbxSpeed_TextChanged);

            LblRotSpeed.AutoSize = true;
            LblRotSpeed.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblRotSpeed.Location = new Point(174, 57);
            LblRotSpeed.Name = "LblRotSpeed";
            LblRotSpeed.Size = new Size(89, 13);
            LblRotSpeed.TabIndex = 38;
            LblRotSpeed.Text = "Rotationspeed";

            LblController.AutoSize = true;
            LblController.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblController.Location = new Point(11, 81);
            LblController.Name = "LblController";
            LblController.Size = new Size(50, 16);
            LblController.TabIndex = 34;
            LblController.Text = "Board";

            LblSuportedSpreockets.AutoSize = true;
            LblSuportedSpreockets.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblSuportedSpreockets.Location = new Point(270, 36);
            LblSuportedSpreockets.Name = "LblSuportedSpreockets";
            LblSuportedSpreockets.Size = new Size(135, 13);
            LblSuportedSpreockets.TabIndex = 33;
            LblSuportedSpreockets.Text = "use 1, 8, 10, 12, 16, 20, 25";

            LblNoSprockets.AutoSize = true;
            LblNoSprockets.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblNoSprockets.Location = new Point(269, 20);
            LblNoSprockets.Name = "LblNoSprockets";
            LblNoSprockets.Size = new Size(134, 16);
            LblNoSprockets.TabIndex = 31;
            LblNoSprockets.Text = "Number sprockets";


            BtnFindCOM.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnFindCOM.ForeColor = Color.Black;
            BtnFindCOM.Location = new Point(207, 22);
            BtnFindCOM.Name = "BtnFindCOM";
            BtnFindCOM.Size = new Size(56, 23);
            BtnFindCOM.TabIndex = 30;
            BtnFindCOM.Text = "find";
            BtnFindCOM.UseVisualStyleBackColor = true;
            BtnFindCOM.Click += new EventHandler(BtnFindCOM_Click);

            CbxCOMPorts.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxCOMPorts.FormattingEnabled = true;
            CbxCOMPorts.Items.AddRange(new object[] { "COM1"});
            CbxCOMPorts.Location = new Point(142, 22);
            CbxCOMPorts.Name = "CbxCOMPorts";
            CbxCOMPorts.Size = new Size(61, 23);
            CbxCOMPorts.TabIndex = 14;
            CbxCOMPorts.Text = "COM1";
            CbxCOMPorts.SelectedIndexChanged += new EventHandler(CbxCOMPorts_SelectedIndexChanged);

            LblSelectCOM.AutoSize = true;
            LblSelectCOM.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblSelectCOM.Location = new Point(10, 25);
            LblSelectCOM.Name = "LblSelectCOM";
            LblSelectCOM.Size = new Size(121, 16);
            LblSelectCOM.TabIndex = 2;
            LblSelectCOM.Text = "Select COM Port";

            TbxGCFreq.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxGCFreq.Location = new Point(412, 182);
            TbxGCFreq.Name = "TbxGCFreq";
            TbxGCFreq.Size = new Size(43, 21);
            TbxGCFreq.TabIndex = 68;
            TbxGCFreq.Text = "10";
            TbxGCFreq.TextAlign = HorizontalAlignment.Center;
            TbxGCFreq.TextChanged += new EventHandler(TbxGCFreq_TextChanged);

            LblGCFrequency.AutoSize = true;
            LblGCFrequency.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblGCFrequency.Location = new Point(136, 184);
            LblGCFrequency.Name = "LblGCFrequency";
            LblGCFrequency.Size = new Size(140, 16);
            LblGCFrequency.TabIndex = 67;
            LblGCFrequency.Text = "Garbage collection";

            GbxVideoDeviceParms.Controls.Add(LBLVirtDrivLetter);
            GbxVideoDeviceParms.Controls.Add(TBXVirtDrive);
            GbxVideoDeviceParms.Controls.Add(CBXToPos);
            GbxVideoDeviceParms.Controls.Add(CBXRotate);
            GbxVideoDeviceParms.Controls.Add(PGBar);
            GbxVideoDeviceParms.Controls.Add(lblStabilisation);
            GbxVideoDeviceParms.Controls.Add(LblImage);
            GbxVideoDeviceParms.Controls.Add(BtnExit);
            GbxVideoDeviceParms.Controls.Add(TbxGCFreq);
            GbxVideoDeviceParms.Controls.Add(BtnDefineFrame);
            GbxVideoDeviceParms.Controls.Add(LblGCFrequency);
            GbxVideoDeviceParms.Controls.Add(BtnSelectDevice);
            GbxVideoDeviceParms.Controls.Add(CbxFlipImg);
            GbxVideoDeviceParms.Controls.Add(LblPixel);
            GbxVideoDeviceParms.Controls.Add(CbxTargetRes);
            GbxVideoDeviceParms.Controls.Add(LblCamResNotSupported);
            GbxVideoDeviceParms.Controls.Add(TbxVideoRes);
            GbxVideoDeviceParms.Controls.Add(LblTargetRes);
            GbxVideoDeviceParms.Controls.Add(LblCameraResol);
            GbxVideoDeviceParms.Controls.Add(PbxHardware);
            GbxVideoDeviceParms.Controls.Add(TbxSelectedDevice);
            GbxVideoDeviceParms.Controls.Add(LblSelDevice2);
            GbxVideoDeviceParms.Controls.Add(LblSelDevice1);
            GbxVideoDeviceParms.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            GbxVideoDeviceParms.ForeColor = Color.Blue;
            GbxVideoDeviceParms.Location = new Point(2, 549);
            GbxVideoDeviceParms.Name = "GbxVideoDeviceParms";
            GbxVideoDeviceParms.Size = new Size(464, 258);
            GbxVideoDeviceParms.TabIndex = 4;
            GbxVideoDeviceParms.TabStop = false;
            GbxVideoDeviceParms.Text = "Video Device Parameters";

            LBLVirtDrivLetter.AutoSize = true;
            LBLVirtDrivLetter.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LBLVirtDrivLetter.Location = new Point(168, 164);
            LBLVirtDrivLetter.Name = "LBLVirtDrivLetter";
            LBLVirtDrivLetter.Size = new Size(56, 13);
            LBLVirtDrivLetter.TabIndex = 81;
            LBLVirtDrivLetter.Text = "drive letter";

            TBXVirtDrive.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TBXVirtDrive.Location = new Point(139, 159);
            TBXVirtDrive.Name = "TBXVirtDrive";
            TBXVirtDrive.Size = new Size(27, 21);
            TBXVirtDrive.TabIndex = 80;
            TBXVirtDrive.Text = "K";
            TBXVirtDrive.TextAlign = HorizontalAlignment.Center;

            CBXToPos.AutoSize = true;
            CBXToPos.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CBXToPos.Location = new Point(139, 136);
            CBXToPos.Name = "CBXToPos";
            CBXToPos.Size = new Size(94, 19);
            CBXToPos.TabIndex = 79;
            CBXToPos.Text = "-> to positive";
            CBXToPos.UseVisualStyleBackColor = true;
            CBXToPos.CheckedChanged += new EventHandler(CBXToPos_CheckedChanged);

            CBXRotate.AutoSize = true;
            CBXRotate.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CBXRotate.Location = new Point(314, 161);
            CBXRotate.Name = "CBXRotate";
            CBXRotate.Size = new Size(86, 19);
            CBXRotate.TabIndex = 78;
            CBXRotate.Text = "rotate 180°";
            CBXRotate.UseVisualStyleBackColor = true;
            CBXRotate.CheckedChanged += new EventHandler(CBXRotate_CheckedChanged);

            PGBar.Location = new Point(163, 239);
            PGBar.Margin = new Padding(3, 5, 3, 5);
            PGBar.Maximum = 80;
            PGBar.Name = "PGBar";
            PGBar.RightToLeft = RightToLeft.Yes;
            PGBar.Size = new Size(140, 10);
            PGBar.Step = 1;
            PGBar.TabIndex = 77;
            PGBar.Value = 80;
            PGBar.Visible = false;

            lblStabilisation.AutoSize = true;
            lblStabilisation.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            lblStabilisation.Location = new Point(281, 117);
            lblStabilisation.Name = "lblStabilisation";
            lblStabilisation.Size = new Size(120, 16);
            lblStabilisation.TabIndex = 75;
            lblStabilisation.Text = "image stabilisation"; 

            LblImage.AutoSize = true;
            LblImage.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblImage.Location = new Point(138, 117);
            LblImage.Name = "LblImage";
            LblImage.Size = new Size(97, 16);
            LblImage.TabIndex = 74;
            LblImage.Text = "Image action";

            BtnExit.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnExit.ForeColor = Color.Black;
            BtnExit.Location = new Point(315, 209);
            BtnExit.Name = "BtnExit";
            BtnExit.Size = new Size(140, 29);
            BtnExit.TabIndex = 73;
            BtnExit.Text = "exit";
            BtnExit.UseVisualStyleBackColor = true;
            BtnExit.Click += new EventHandler(BtnExit_Click);

            BtnDefineFrame.BackColor = SystemColors.Control;
            BtnDefineFrame.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnDefineFrame.ForeColor = Color.Black;
            BtnDefineFrame.Location = new Point(163, 209);
            BtnDefineFrame.Name = "BtnDefineFrame";
            BtnDefineFrame.Size = new Size(140, 29);
            BtnDefineFrame.TabIndex = 71;
            BtnDefineFrame.Text = "define frame";
            BtnDefineFrame.UseVisualStyleBackColor = false;
            BtnDefineFrame.Click += new EventHandler(BtnDefineFrame_Click);

            BtnSelectDevice.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            BtnSelectDevice.ForeColor = Color.Black;
            BtnSelectDevice.Location = new Point(9, 209);
            BtnSelectDevice.Name = "BtnSelectDevice";
            BtnSelectDevice.Size = new Size(140, 29);
            BtnSelectDevice.TabIndex = 70;
            BtnSelectDevice.Text = "Videogerät wählen";
            BtnSelectDevice.UseVisualStyleBackColor = true;
            BtnSelectDevice.Click += new EventHandler(BtnSelectDevice_Click);

            CbxFlipImg.AutoSize = true;
            CbxFlipImg.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxFlipImg.Location = new Point(314, 140);
            CbxFlipImg.Name = "CbxFlipImg";
            CbxFlipImg.Size = new Size(42, 19);
            CbxFlipImg.TabIndex = 67;
            CbxFlipImg.Text = "flip";
            CbxFlipImg.UseVisualStyleBackColor = true;
            CbxFlipImg.CheckedChanged += new EventHandler(CbxFlipImg_CheckedChanged);

            LblPixel.AutoSize = true;
            LblPixel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblPixel.Location = new Point(273, 97);
            LblPixel.Name = "LblPixel";
            LblPixel.Size = new Size(34, 13);
            LblPixel.TabIndex = 66;
            LblPixel.Text = "(pixel)";

            CbxTargetRes.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            CbxTargetRes.FormattingEnabled = true;
            CbxTargetRes.Items.AddRange(new object[] { " 640 x  480 NTSC"," 768 x  576 PAL-SD"," 960 x  720 720P","1440 x 1080 Full-HD","2880 x 2160 4K" });
            CbxTargetRes.Location = new Point(312, 91);
            CbxTargetRes.Name = "CbxTargetRes";
            CbxTargetRes.Size = new Size(143, 23);
            CbxTargetRes.TabIndex = 65;
            CbxTargetRes.Text = " 960 x  720   720P";
            CbxTargetRes.SelectedIndexChanged += new EventHandler(CbxTargetRes_SelectedIndexChanged);

            LblCamResNotSupported.AutoSize = true;
            LblCamResNotSupported.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LblCamResNotSupported.Location = new Point(138, 72);
            LblCamResNotSupported.Name = "LblCamResNotSupported";
            LblCamResNotSupported.Size = new Size(203, 13);
            LblCamResNotSupported.TabIndex = 64;
            LblCamResNotSupported.Text = "video resol. only - snapshot not supported";

            TbxVideoRes.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxVideoRes.Location = new Point(345, 59);
            TbxVideoRes.Name = "TbxVideoRes";
            TbxVideoRes.Size = new Size(110, 21);
            TbxVideoRes.TabIndex = 63;
            TbxVideoRes.Text = "0";
            TbxVideoRes.TextAlign = HorizontalAlignment.Right;

            LblTargetRes.AutoSize = true;
            LblTargetRes.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblTargetRes.Location = new Point(136, 95);
            LblTargetRes.Name = "LblTargetRes";
            LblTargetRes.Size = new Size(126, 16);
            LblTargetRes.TabIndex = 62;
            LblTargetRes.Text = "Target resolution";



            LblCameraResol.AutoSize = true;
            LblCameraResol.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblCameraResol.Location = new Point(137, 55);
            LblCameraResol.Name = "LblCameraResol";
            LblCameraResol.Size = new Size(202, 16);
            LblCameraResol.TabIndex = 61;
            LblCameraResol.Text = "Set camera video resolution";

            PbxHardware.Image = ((Image)(resources.GetObject("PbxHardware.Image")));
            PbxHardware.InitialImage = ((Image)(resources.GetObject("PbxHardware.InitialImage")));
            PbxHardware.Location = new Point(10, 97);
            PbxHardware.Name = "PbxHardware";
            PbxHardware.Size = new Size(122, 87);
            PbxHardware.TabIndex = 60;
            PbxHardware.TabStop = false;

            TbxSelectedDevice.BackColor = Color.White;
            TbxSelectedDevice.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TbxSelectedDevice.ForeColor = Color.Blue;
            TbxSelectedDevice.Location = new Point(135, 29);
            TbxSelectedDevice.Margin = new Padding(3, 10, 3, 10);
            TbxSelectedDevice.Multiline = true;
            TbxSelectedDevice.Name = "TbxSelectedDevice";
            TbxSelectedDevice.Size = new Size(319, 20);
            TbxSelectedDevice.TabIndex = 59;
            TbxSelectedDevice.Text = "No device so far";

            LblSelDevice2.AutoSize = true;
            LblSelDevice2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblSelDevice2.Location = new Point(7, 47);
            LblSelDevice2.Name = "LblSelDevice2";
            LblSelDevice2.Size = new Size(115, 16);
            LblSelDevice2.TabIndex = 58;
            LblSelDevice2.Text = "(moniker string)";

            LblSelDevice1.AutoSize = true;
            LblSelDevice1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblSelDevice1.Location = new Point(7, 29);
            LblSelDevice1.Name = "LblSelDevice1";
            LblSelDevice1.Size = new Size(121, 16);
            LblSelDevice1.TabIndex = 57;
            LblSelDevice1.Text = "Selected device";

            LblNote.AutoSize = true;
            LblNote.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LblNote.ForeColor = Color.Red;
            LblNote.Location = new Point(10, 808);
            LblNote.Name = "LblNote";
            LblNote.Size = new Size(419, 16);
            LblNote.TabIndex = 50;
            LblNote.Text = "Remember to confirm all textfield input with the ENTER key !";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 827);
            Controls.Add(LblNote);
            Controls.Add(GbxVideoDeviceParms);
            Controls.Add(GbxTransportParms);
            Controls.Add(GbxProjectParms);
            Controls.Add(TbxMessages);
            Controls.Add(CFCMenuStrip);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = CFCMenuStrip;
            MaximizeBox = false;
            MaximumSize = new Size(484, 870);
            MinimizeBox = false;
            MinimumSize = new Size(484, 850);
            Name = "CineFrameCatcher";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Text = "CineFrameCatcher V 1.0 - 2019-03-05";
            FormClosing += new FormClosingEventHandler(CineFrameCatcher_FormClosing);
            FormClosed += new FormClosedEventHandler(CineFrameCatcher_FormClosed);

            CFCMenuStrip.ResumeLayout(false);
            CFCMenuStrip.PerformLayout();

            GbxProjectParms.ResumeLayout(false);
            GbxProjectParms.PerformLayout();

            GBxFilmTypes.ResumeLayout(false);
            GBxFilmTypes.PerformLayout();

            GbxImgType.ResumeLayout(false);
            GbxImgType.PerformLayout();

            GbxTransportParms.ResumeLayout(false);
            GbxTransportParms.PerformLayout();

            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();

            GbxMoveDirection.ResumeLayout(false);
            GbxMoveDirection.PerformLayout();

            GbxVideoDeviceParms.ResumeLayout(false);
            GbxVideoDeviceParms.PerformLayout();

            ((ISupportInitialize)PbxHardware).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
