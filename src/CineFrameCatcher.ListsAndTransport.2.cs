/*
 * Fills the window's project, subdirectory, COM port and target-resolution lists from the file
 * system and the stored parameters, and drives film transport through the BwMov BackgroundWorker,
 * which sends stepper commands over a serial port. FillProjId lists four-character directory names
 * under the base directory. FillSubDir then lists the FRAMES subdirectories of the chosen project
 * and sets the shared subDirPath, which ClearSubdirectory and StartGrabbing read.
 * BtnStartTransport_Click parses the frame count and starts the worker that BtnReset_Click
 * attaches, and BtnStopTransport_Click sets the shared transportCancelled flag that the worker
 * checks between moves. CreateMoveCommand builds the fixed-width Arduino move command, and
 * TerminateProgram saves the parameters and disposes the dialogs and the grabber before the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Resources;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using Accord.Video;
using Accord.Video.DirectShow;


namespace CineFrameCatcher
{
    public partial class CineFrameCatcher : Form
    {
        #region Funktions


        /// <summary>
        /// Lists every direct subdirectory of baseDir whose name is exactly four characters long,
        /// and selects the entry equal to projId. A first pass counts the matches so that both
        /// arrays get the exact size, and a second pass fills them. Example: with the
        /// subdirectories "C:\Films\AB12" and "C:\Films\Old", only "AB12" is listed. When baseDir
        /// does not exist, nothing is changed and CbxPID keeps its old items.
        /// </summary>
        private void FillProjId(string baseDir)
        {
            Program.actModule = "CineFrameCatcher FillProjId";

            string[] subDirs, dirNames, projIds;
            int Ld, ld;

            int PIDIndex = 0;
            if (System.IO.Directory.Exists(baseDir))
            {
                subDirs = Directory.GetDirectories(baseDir);  //  Get all Directories as his array;
                Ld = subDirs.Length;
                // check for Project-Id directories:

                ld = 0;
                for (int i = 0; i < Ld; i++)
                {
                    // When the path holds no bSl, LastIndexOf returns -1 and PIDStart becomes 0,
                    // so the whole string is measured.
                    int PIDStart = subDirs[i].LastIndexOf(bSl) + 1;   // back-off the path

                    if (subDirs[i].Length - PIDStart == 4)   // check the directory for FOUR characters
                    {
                        ld = ld + 1;
                    }
                }
                dirNames = new string[ld];   //construct an array for Project id directories
                projIds = new string[ld];
                // Both counters start at -1, so the first match is stored at index 0. PIDIndex
                // stays -1 when no directory equals projId, and then no entry is selected.
                ld = -1;
                PIDIndex = -1;
                for (int i = 0; i < Ld; i++)
                {
                    int PIDStart = subDirs[i].LastIndexOf(bSl) + 1;   // back-off the path

                    if (subDirs[i].Length - PIDStart == 4)   // check the directory for FOUR characters
                    {
                        ld = ld + 1;
                        dirNames[ld] = subDirs[i];
                        projIds[ld] = dirNames[ld].Substring(PIDStart);   // just the directory tail - the Project-ID
                        if (projIds[ld] == projId)
                        {
                            PIDIndex = ld;
                        }
                    }
                }
                CbxPID.Items.Clear();
                Ld = dirNames.Length;
                if (Ld > 0)
                {
                    for (int k = 0; k < Ld; k++)
                    {
                        CbxPID.Items.Add(projIds[k]);
                    }

                    if (PIDIndex > -1)
                    {
                        CbxPID.SelectedIndex = PIDIndex;
                    }
                }
                else
                {
                    // Reached when baseDir exists but has no four-character subdirectory. The list
                    // is then left empty.
                    SetText(langValues.GetM(60));
                }
            }

        }

        /// <summary>
        /// Closes the log file. If closing throws, the exception is swallowed and loggingEnabled is
        /// set to true.
        /// </summary>
        private void ClearLogfile()
        {
            try
            {
                LogFile.CloseFile();
            }
            catch (System.Exception)
            {
                loggingEnabled = true;
            }
        }


        /// <summary>
        /// Asks for confirmation, then deletes the files directly inside
        /// baseDir\projId\FRAMES\subDir; subfolders are not touched. Returns true only when the
        /// user chose OK and the directory exists. An exception from File.Delete is not caught here
        /// and leaves the method.
        /// </summary>
        private bool ClearSubdirectory()
        {
            Program.actModule = "CineFrameCatcher ClearSubdirectory";
            bool actStatus = false;

            string MsgBoxText = langValues.GetM(71);
            string MsgBoxTitle = "CineFrameCatcher " + theVersion + " - " + langValues.GetC(180);
            MessageBoxButtons theButtons = MessageBoxButtons.OKCancel;
            DialogResult theResult = MessageBox.Show(MsgBoxText, MsgBoxTitle, theButtons);
            if (theResult == DialogResult.OK)
            {
                string FillText = "";

                // Overwrites the shared subDirPath field, which StartGrabbing later uses as the
                // frame folder.
                subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;

                if (Directory.Exists(subDirPath))
                {
                    string[] files = Directory.GetFiles(subDirPath);
                    int lf = files.Length;

                    for (int i = 0; i < lf; i++)
                    {
                        File.Delete(files[i]);
                    }
                    actStatus = true;
                    // Called with a null EventArgs after the files are gone. The handler runs only
                    // when the directory existed.
                    BtnFindStartFrame_Click(this, null);

                    FillText = langValues.GetM(62);   //  ClearSubdirectory: files deleted

                    // The message text holds the placeholder "&1", which is replaced by the
                    // cleared path. It is logged only when Program.doLogging is set.
                    FillText = FillText.Replace(@"&1", subDirPath);

                    if (Program.doLogging)
                    {
                        LogFile.WriteLogRecord(FillText);
                    }

                }

            }
            else
            {
                actStatus = false;
            }
            return actStatus;
        }

        /// <summary>
        /// Saves the INI and project parameters, closes the log file when logging is enabled, stops
        /// and releases the video grabber, and disposes the language, about, frame-definer and
        /// frame-catcher dialogs that exist. closeOK records each step. Every path, including an
        /// exception, ends in base.Dispose(). That call goes through Component.Dispose() to the
        /// virtual Dispose(true), and so reaches the override at the end of this class.
        /// </summary>
        public void TerminateProgram()
        {
            Program.actModule = "CineFrameCatcher TerminateProgram";

            bool AllOK = false;
            bool[] closeOK = new bool[6];

            Program.actModule = "CineFrameCatcher 2693";

            // The parameters are saved before any object is released, and saved again inside the
            // try.
            theINIParms.SaveINIParms();
            theProjParms.SaveProjParms();

            GC.Collect();

            try
            {
                theINIParms.SaveINIParms();
                theProjParms.SaveProjParms();

                if (loggingEnabled)
                {
                    AllOK = LogFile.CloseFile();
                    if (AllOK)
                    {
                        closeOK[0] = true;
                    }
                    else
                    {
                        closeOK[0] = false;
                    }
                }
                // The grabber is stopped and released only while cameraStatus is false and a
                // grabber exists.
                if (!cameraStatus)
                {
                    if (theVideoGrabber == null)
                    {
                        cameraStatus = false;
                        closeOK[1] = true;
                    }
                    else
                    {
                        theVideoGrabber.StopCamera();
                        theVideoGrabber.Dispose();
                        theVideoGrabber = null;
                        closeOK[1] = false;
                    }
                }
                if (theSelLangDialog != null)
                {
                    closeOK[2] = false;
                    theSelLangDialog.Dispose();
                    closeOK[2] = true;
                }
                else
                {
                    closeOK[2] = true;
                }
                if (theAboutDialog != null)
                {
                    closeOK[3] = false;
                    theAboutDialog.Dispose();
                    closeOK[3] = true;
                }
                else
                {
                    closeOK[3] = true;
                }
                if (theFrameDefiner != null)
                {
                    closeOK[4] = false;
                    theFrameDefiner.Dispose();
                    closeOK[4] = true;
                }
                else
                {
                    closeOK[4] = true;
                }
                if (theFrameCatcher != null)
                {
                    closeOK[5] = false;
                    theFrameCatcher.Dispose();
                    closeOK[5] = true;
                }
                else
                {
                    closeOK[5] = true;
                }

                if (closeOK[0] && closeOK[1] && closeOK[2] && closeOK[3] && closeOK[4])
                {
                    // Convert.ToString of a bool gives "True" or "False", so six successful steps
                    // give "TrueTrueTrueTrueTrueTrue".
                    string termStatus = Convert.ToString(closeOK[0]) + Convert.ToString(closeOK[1]) + Convert.ToString(closeOK[2]) + Convert.ToString(closeOK[3]) + Convert.ToString(closeOK[4]) + Convert.ToString(closeOK[5]);
                    base.Dispose();

                }
                else
                {
                    base.Dispose();
                }

            }
            catch (System.Exception)
            {
                base.Dispose();
            }
            base.Dispose();

        }

        /// <summary>
        /// Creates a FrameGrabber for the given capture device, using the current flipImg setting,
        /// and stores it in the static theVideoGrabber field. The result is true when that
        /// reference is set. Exceptions from the FrameGrabber constructor are not caught here.
        /// </summary>
        public static bool StartVideoGrabber(VideoCaptureDevice actVideoCaptureDevice)
        {
            bool success = false;
            Program.actModule = "CineFrameCatcher 2800";

            theVideoGrabber = new FrameGrabber(actVideoCaptureDevice,flipImg);

            if (theVideoGrabber != null)
            {
                success = true;
            }

            return success;
        }


        /// <summary>
        /// Normalises baseDir to bSl separators, sets framesDir to baseDir\projId\FRAMES, reads the
        /// stored "subDir" parameter (an empty value becomes "0"), and creates that subdirectory if
        /// it is missing. It then lists every subdirectory of FRAMES and selects the stored one.
        /// The method returns the stored or default name, whichever entry ends up selected. Nothing
        /// is listed or created when framesDir does not exist.
        /// </summary>
        public  string FillSubDir(string projId)
        {
            Program.actModule = "CineFrameCatcher FillSubDir";
            string EMPTY_DIR_MESSAGE = " ";

            baseDir = baseDir.Replace("/", bSl);
            framesDir = baseDir + bSl + projId + bSl + "FRAMES";

            string[] subSTRs;
            string actSubDir = "";
            string subSubDir = "";
            int Ll;

            int SubDirIndex = 0;

            actSubDir = theProjParms.GetProjParmS("subDir");
            if (actSubDir.Length < 1)
            {
                actSubDir = "0";
            }

            subDirPath = framesDir + bSl + actSubDir;

            if (Directory.Exists(framesDir))
            {
                if (!Directory.Exists(subDirPath))
                {
                    Directory.CreateDirectory(subDirPath);
                }
                CbxSubdirs.Items.Clear();

                subSTRs = Directory.GetDirectories(framesDir);
                Ll = subSTRs.Length;

                if (Ll > 0)
                {
                    for (int i = 0; i < Ll; i++)
                    {
                        // The name is the text after "FRAMES" plus one separator (6 + 1 = 7
                        // characters). Example: in "D:\Film\AB12\FRAMES\3", "FRAMES" starts at 13,
                        // so Substring(20) gives "3".
                        int SubPosition = subSTRs[i].IndexOf("FRAMES");
                        if (SubPosition > 0)
                        {
                            SubPosition = SubPosition + 7;
                            subSubDir = subSTRs[i].Substring(SubPosition);
                            CbxSubdirs.Items.Add(subSubDir);
                            if (subSubDir == actSubDir)
                            {
                                // SubDirIndex is the directory's position in subSTRs. Each
                                // directory adds exactly one item, either its name or the
                                // placeholder, so this index matches the item's position in
                                // CbxSubdirs.
                                SubDirIndex = i;
                            }
                        }
                        else
                        {
                            // A blank placeholder is added, so that later list positions stay
                            // aligned with subSTRs.
                            CbxSubdirs.Items.Add(EMPTY_DIR_MESSAGE);
                            msgText = langValues.GetM(9);
                            SetText(msgText);
                        }
                    }
                    // Stays 0, the first entry, when no listed name equals actSubDir.
                    CbxSubdirs.SelectedIndex = SubDirIndex;
                }
                else  // There is no Sub-Dir!
                {
                    // Create a standard-SubDir 0
                    subDirPath = framesDir + bSl + "0";
                    Directory.CreateDirectory(subDirPath);
                    SubDirIndex = 0;

                }
                // Passes the displayed text of the selected entry, which can differ from the
                // returned actSubDir.
                changeSubDir(CbxSubdirs.Text);
            }
            return actSubDir;
        }

        /// <summary>
        /// Creates a new SerialCOMPorts object in theSerialCOMPorts and lists its available port
        /// names. It selects the first entry both in the combo box and in the port object. With no
        /// ports, a single blank entry is added, so that SelectedIndex = 0 stays valid, and no port
        /// is selected in theSerialCOMPorts.
        /// </summary>
        private void FillComPorts()
        {
            Program.actModule = "CineFrameCatcher FillComPorts";
            string EMPTY_PORT_MESSAGE = " ";

            theSerialCOMPorts = new SerialCOMPorts();

            CbxCOMPorts.Items.Clear();

            portNames = theSerialCOMPorts.AvailablePortNames;

            int Ll = portNames.Length;
            if (Ll > 0)
            {
                for (int i = 0; i < Ll; i++)
                {
                    CbxCOMPorts.Items.Add(portNames[i]);
                }
            }
            else
            {
                CbxCOMPorts.Items.Add(EMPTY_PORT_MESSAGE);
                msgText = langValues.GetM(10);
                SetText(msgText);
            }

            CbxCOMPorts.SelectedIndex = 0;

            if (Ll > 0)
            {
                theSerialCOMPorts.SetSelectedPortbyName(portNames[0]);
            }


        }

        /// <summary>
        /// Adds each targetRes entry and preselects the third one. targetRes must have at least
        /// three entries, and targetSize must hold the matching size at each list position. The
        /// chosen size is passed to VideoFrames.theTargetSize and shown.
        /// </summary>
        private void FillTargetResolutions()
        {
            Program.actModule = "CineFrameCatcher FillTargetResolutions";

            int Ll = targetRes.Length;
            for (int i = 0; i < Ll; i++)
            {
                CbxTargetRes.Items.Add(targetRes[i]);
            }
            CbxTargetRes.SelectedIndex = 2;
            actTargetSize = targetSize[2];
            VideoFrames.theTargetSize = actTargetSize;
            SetText(langValues.GetC(226) + actTargetSize.ToString());
        }

        private void CineFrameCatcher_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.Dispose();
        }

        /// <summary>
        /// A null EventArgs marks the start-parameter call: noSprocketsI then takes
        /// stepsRevolutionI; otherwise noSprocketsS is parsed outside the try. noSprocketsI is
        /// later the divisor in BwFC_DoWork and CreateMoveCommand. After the button states are
        /// switched, a non-numeric frame count restores them and stops here. Otherwise BwMov is
        /// started, unless it is already running.
        /// </summary>
        public void BtnStartTransport_Click(object sender, EventArgs e)
        {
            if (e == null)  // this is a startparameter init call
            {
                noSprocketsI = stepsRevolutionI;
            }
            else
            {
                noSprocketsI = Convert.ToInt32(noSprocketsS);
            }

            Program.actModule = "CineFrameCatcher BtnStartTransport_Click";

            BtnStartTransport.Enabled = false;
            BtnStartTransport.Text = langValues.GetC(211);
            BtnStopTransport.Enabled = true;
            BtnStopTransport.Select();

            moveCount = actInstance.TbxNFrames.Text;
            // A non-numeric frame count gives the wrong-count message, and no worker is started then.
            try
            {
                moveCountI = Convert.ToInt32(moveCount.Trim());
            }
            catch (Exception)
            {
                SetText("Move definition: wrong count: " + moveCount);
                BtnStartTransport.Enabled = true;
                BtnStopTransport.Enabled = false;
                return;
            }

            SetText(langValues.GetM(99) + " " + TbxNFrames.Text.Trim());

            if (!BwMov.IsBusy)
            {
                BwMov.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Makes sure a source bitmap exists (for a movie without one it asks VideoFrames for a
        /// frame by the stored movieType), then crops it to the stored "extrRect". It builds
        /// startURL from subDirPath and creates a FrameCatcher only when
        /// FrameDefiner.FrameCatcherParmsOK() allows it. A VideoFrames.success of -1 only shows
        /// message 104.
        /// </summary>
        public void StartGrabbing()
        {
            if (VideoFrames.originalBitmap == null)   // e.g. in case of HTTP-Movie
            {
                movieType = theProjParms.GetProjParmS("movieType");
                VideoFrames.GetVideoFrame(movieType, true);
            }
            if (VideoFrames.success == -1)
            {
                SetText(langValues.GetM(104));
               
            }
            else
            {

                VideoFrames.stabilisationRect = theProjParms.GetProjParmR("extrRect");
                targetBMP = VideoFrames.CropBitmap(ref VideoFrames.originalBitmap, VideoFrames.stabilisationRect);

                theFrameCatcher = null;
                startURL = subDirPath;
                // Adds a trailing separator when there is none, e.g. "D:\Film\AB12\FRAMES\3"
                // becomes "D:\Film\AB12\FRAMES\3\".
                if (!startURL.EndsWith(bSl))
                {
                    startURL = subDirPath + bSl;
                }

                actInstance.UpdateStartFrame();

                // Both start positions are reset to 0 before the catcher is shown or created.
                VideoFrames.xLeftBorderStart = 0;
                VideoFrames.xImageCenterStart = 0;
                if (theFrameCatcher != null)
                {
                    theFrameCatcher.ReshowCatcher(flipImg, startURL, actTargetSize, startFrameI, frameCountI, actImgType, ref targetBMP);
                }
                else
                {
                    if (FrameDefiner.FrameCatcherParmsOK())
                    {
                        theFrameCatcher = new FrameCatcher(flipImg, startURL, actTargetSize, startFrameI, frameCountI, actImgType, ref targetBMP);
                    }
                    else
                    {
                        theFrameCatcher = null;
                        actInstance.SetText(langValues.GetM(101));
                    }
                }
            }

        }  //    public void StartGrabbing()  


        /// <summary>
        /// Runs on the worker thread. When a FrameCatcher exists it only shows a message. Otherwise
        /// it opens the serial port if needed and moves the film moveCountI times: for a boardType
        /// starting with "S" by TMCM relative moves with position polling, for one starting with
        /// "A" by repeating the Arduino command. An exception that escapes here is passed by
        /// BackgroundWorker to RunWorkerCompleted as e.Error.
        /// </summary>
        private void BwFC_DoWork(object sender, DoWorkEventArgs e)   //  do backgroungworker work
        {
            Program.actModule = "CineFrameCatcher BwFC-DoWork";
            // The worker reads and sets the window's controls through Invoke, on the window's thread.


            int i;
            bool status = false;
            bool success = true;
            int delayTime = transDelayI;
            // Integer division gives the steps per frame, e.g. 51200 / 4 = 12800, or 51200 / 6 =
            // 8533, the remainder being dropped. A noSprocketsI of 0 throws DivideByZeroException.
            int turnFactor = 51200 / noSprocketsI;
            int noSteps;
            string receiveData = "";
            int ZielPos = 0;
            int aktPos = 0;
            bool inLoop = false;
            int moveAxisNo =1;

            if (theFrameCatcher != null)
            {
                SetText(langValues.GetM(96));     //  	"FrameCatcher already Running - restart with Button Reset! "
            }
            else
            {
                // The port is opened only when it is closed and a port name is selected.
                status = theSerialCOMPorts.GetOpenState();
                if (!status)
                {
                    if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                    {
                        theSerialCOMPorts.OpenPort();

                    }
                }


                if (boardType.StartsWith("S"))      //  Stepper board via tmcmInterface
                {
                    // Only a moveType starting with "f" moves forward; every other value gives
                    // negative steps.
                    if (moveType.StartsWith("f"))
                    {
                        noSteps = turnFactor;
                    }
                    else
                    {
                        noSteps = -1*turnFactor;
                    }

                    // The count is read again here, so the run uses the text box content at the
                    // time it begins.
                    moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
                    moveCountI = Convert.ToInt32(moveCount.Trim());

                    transportCancelled = false;
                    for (i = 0; i < moveCountI; i++)
                    {
                        inLoop = false;
                        relTransporNumber = i;
                        // The reply to the move command is taken as the target position ZielPos.
                        // If the command fails, inLoop stays false: there is no wait, and the loop
                        // goes on to the next frame.
                        success = theSerialCOMPorts.SendTMCMCommand(1, 4, moveAxisNo, 0, noSteps, 100, out receiveData);   //  move relative with noSteps

                        if (success)
                        {
                            ZielPos = theSerialCOMPorts.GetAnswerValue();
                            inLoop = true;
                            transportCancelled = false;
                        }

                        // The loop is left when a position reply equals ZielPos or a stop is
                        // requested. Polls are 10 ms apart.
                        while (inLoop && !transportCancelled)
                        {
                            Thread.Sleep(10);
                            receiveData = "";
                            // Reads the current position; a failed reply simply leads to the next
                            // poll.
                            success = theSerialCOMPorts.SendTMCMCommand(1, 6, 1, 0, 0, 100, out receiveData);
                            if (success)
                            {
                                aktPos = theSerialCOMPorts.GetAnswerValue();
                                if (aktPos == ZielPos)
                                {
                                    inLoop = false;
                                }
                            }
                            else
                            {
                            }

                        }

                        if (BwMov.CancellationPending)
                        {
                        }


                        // transportCancelled is set on the UI thread by BtnStopTransport_Click, so a
                        // stop takes effect once the current move has reached its target or its
                        // wait was given up. Pushing i beyond moveCountI ends the for loop.
                        if (transportCancelled)
                        {
                            i = moveCountI + 10;   //  "kill" the loop      
                        }
                    }

                    // Called from the worker, so it re-invokes itself on the UI thread. Because
                    // DoWork is still running, BwMov is busy, so the cancelled message is shown
                    // even after a full run, with the last index, e.g. 4 after five frames.
                    BtnStopTransport_Click(this, null);

                    this.Invoke((MethodInvoker)(() => BtnStartTransport.Enabled = true));
                }

                // Builds the move command once through BtnArduinoMC_Click, with steps derived from
                // stepsRevolutionI and noSprocketsI, then sends it once per frame. After a
                // successful send it waits transDelayI ms, after a failure there is no wait, and
                // exceptions only clear success.
                if (boardType.StartsWith("A"))    //  stepper board via direct Arduino Interface
                {
                    moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
                    moveCountI = Convert.ToInt32(moveCount.Trim());
                    BtnArduinoMC_Click(this, null);



                    transportCancelled = false;
                    i = 0;
                    while (i < moveCountI)
                    {
                        try
                        {
                            status = theSerialCOMPorts.WriteCommandReadResponse(individualMoveCommand);
                            LogFile.WriteLogRecord("Command = " + individualMoveCommand + ", Result value triggered by sent command =" + status);
                            if (!status)
                            {
                                actInstance.SetText("ARDUINO: " + langValues.GetM(51));   // "ARDUINO Stepping motor command failed"
                            }
                            else
                            {
                                Thread.Sleep(transDelayI);
                            }
                        }
                        catch (Exception)
                        {
                            success = false;
                        }
                        i++;
                        // A stop request is checked after each command, so at most one further
                        // command is sent after the Stop click.
                        if (transportCancelled)
                        {
                            i = moveCountI + 10;   //  "kill" the loop
                        }

                    }
                }

                // Runs after either board branch, also when boardType starts with neither "S" nor
                // "A".
                SetTransportStatus(false);
                this.Invoke((MethodInvoker)(() => BtnStartTransport.Enabled = true));
            }

            // Reached on every path, including the one where a FrameCatcher already existed.
            moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
            moveCountI = Convert.ToInt32(moveCount.Trim());


        }


        /// <summary>
        /// A call from another thread is re-invoked on the UI thread with a null EventArgs. While
        /// BwMov runs, it sets transportCancelled, which the worker loops check, swaps the button
        /// states and reports the step index.
        /// </summary>
        private void BtnStopTransport_Click(object sender, EventArgs  e)
        {
            Program.actModule = "CineFrameCatcher BtnStopTransport_Click";

            if (this.BtnStopTransport.InvokeRequired)
            {
                BtnStopTransport_Click_Del d = new BtnStopTransport_Click_Del(BtnStopTransport_Click);
                this.Invoke(d, new object[] { this, null });
            }
            else
            {
                if (this.BwMov.IsBusy)
                {
                    transportCancelled = true;
                    BtnStartTransport.Enabled = true;
                    BtnStopTransport.Enabled = false;
                    BtnStartTransport.Select();
                    SetText(langValues.GetM(100) + Convert.ToString(relTransporNumber));      //  "Step sequence cancelled at step =");

                    // CancelAsync only sets CancellationPending; the loops stop through
                    // transportCancelled. It throws InvalidOperationException unless
                    // WorkerSupportsCancellation is true, which BtnReset_Click sets.
                    BwMov.CancelAsync();
                }
                else
                {
                    BtnStopTransport.Enabled = false;
                    BtnStartTransport.Enabled = true;
                    BtnStartTransport.Select();
                }
            }
        }

        private void BwMov_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (e.Cancelled == true)
            {
            }

            else if (e.Error != null)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Passes an empty step string, so CreateMoveCommand derives the steps per frame from
        /// stepsRevolutionI and noSprocketsI.
        /// </summary>
        public  void BtnArduinoMC_Click(object sender, EventArgs e)
        {
            individualMoveCommand = CreateMoveCommand("");
        }


        /// <summary>
        /// Builds a 15-character command: a step-mode letter (F, H or M; F when stepTypeS starts
        /// with none of f, h or m), a direction letter (B only for a moveType starting with "b"),
        /// six digits of steps, four of rpm and three of delay. Example: 200 steps per revolution,
        /// 4 sprockets, half-step, forward, "40" rpm gives 50 × 2 = 100 steps and 500 / 40 = 12, so
        /// the result is "HF0001000040012".
        /// </summary>
        public static  string CreateMoveCommand(string noStepsC)
        {
            Program.actModule = "CineFrameCatcher  CreateMoveCommand";
            string startChar = "F";
            string moveTypeC = "F";
            string delayStr = "012";
            string rpmStr = "0040";
            int noSteps = 1;
            double dblnoSteps = 1;
            int serCircles = 0;
            string moveNos = "000001";
            string buf = "000000";

            if (stepTypeS.StartsWith("f"))
            {
                startChar = "F";      //   Step mode = full-step
            }
            if (stepTypeS.StartsWith("h"))
            {
                startChar = "H";      //   Step mode = half-step
            }
            if (stepTypeS.StartsWith("m"))
            {
                startChar = "M";      //   Step mode = micro-step
            }


            if (moveType.StartsWith("f"))
            {
                moveTypeC = "F";      //   forward
            }
            if (moveType.StartsWith("b"))
            {
                moveTypeC = "B";      //   backward
            }

            if (noStepsC.Length > 0)
            {
                moveNos = buf + noStepsC;
                // "000000" + text, minus its first noStepsC.Length characters, keeps the last six:
                // "25" gives "00000025" and then "000025".
                moveNos = moveNos.Substring(6 + noStepsC.Length - 6);  // Move-Command must have exact 6 characters for the number  of steps
            }
            else
            {
                // Division in double keeps the fraction, e.g. 200 / 3 = 66.67, and Math.Round
                // makes that 67. Math.Round's default rounds a .5 to the even neighbour, so 2.5
                // gives 2.
                dblnoSteps = (double)stepsRevolutionI / noSprocketsI;
                if (startChar == "H")
                {
                    dblnoSteps = dblnoSteps * 2;   // half-steps: twice the number of full steps
                }
                if (startChar == "M")
                {
                    dblnoSteps = dblnoSteps * msPerFI;
                }
                noSteps = Convert.ToInt32(Math.Round(dblnoSteps));

                moveNos = buf + Convert.ToString(noSteps).Trim();        // Move-Command must have exact 6 characters for the number  of steps
                int Ll = moveNos.Length;
                // Keeps the last six digits, so a count above 999999 loses leading digits: 1234567
                // gives "234567".
                moveNos = moveNos.Substring(Ll - 6);
            }


            // A non-numeric rotSpeedRPM throws FormatException here; "0" throws
            // DivideByZeroException in the next line.
            rotSpeedI = Convert.ToInt32(rotSpeedRPM);
            // Integer division: 500 / 40 = 12, and any speed above 500 gives 0, hence "000".
            serCircles = 500 / rotSpeedI;
            delayStr = buf + Convert.ToString(serCircles).Trim();       // Command must have exact 3 characters for the delay
            int L = delayStr.Length;
            delayStr = delayStr.Substring(L - 3);

            // Uses the raw rotSpeedRPM text, keeping its last four characters.
            rpmStr = buf + rotSpeedRPM;        // Command must have exact 4 characters for the speed
            L = rpmStr.Length;
            rpmStr = rpmStr.Substring(L - 4);

            individualMoveCommand = startChar + moveTypeC + moveNos + rpmStr + delayStr;

            // The text is shown only when the command changed. BtnReset_Click sets moveCommand to
            // " ", which no 15-character command equals, so the first command after a reset is
            // always shown.
            if (moveCommand == individualMoveCommand)
            {
                moveCommand = individualMoveCommand;
            }
            else
            {
                actInstance.SetText(" Arduino Command = " + individualMoveCommand + " - use to modify Arduino script !" + CRLF +
                    " number of " + stepTypeS + " per frame = " + moveNos + ", rotation rpm = " + rpmStr + CRLF +
                    " estimated step delay ~ " + delayStr + " ms ");
                moveCommand = individualMoveCommand;
            }

            return moveCommand;
        }

        /// <summary>
        /// Stores "moveCount" in the project parameters on each valid edit. Invalid text, such as
        /// an empty box while retyping, shows a message and leaves moveCountI at its previous
        /// value.
        /// </summary>
        private void TbxNFrames_TextChanged(object sender, EventArgs e)
        {
            try
            {
                moveCount = TbxNFrames.Text;
                moveCountI = Convert.ToInt32(moveCount);
                theProjParms.SetProjParmS("moveCount", moveCount);
            }
            catch (Exception)
            {
                SetText("Move definition: wrong count: " + moveCount);
            }


        }

        /// <summary>
        /// Same parsing as the TextChanged handler, but invalid text yields 1.
        /// </summary>
        public int GetMoveCount()
        {
            try
            {
                moveCount = TbxNFrames.Text;
                moveCountI = Convert.ToInt32(moveCount);
                theProjParms.SetProjParmS("moveCount", moveCount);
            }
            catch (Exception)
            {
                moveCountI = 1;
                SetText("Move definition: wrong count: " + moveCount);
            }

            return moveCountI;

        }



        private void stepperPositoniernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string MsgBoxText = langValues.GetM(103);
            string MsgBoxTitle = langValues.GetC(219);     //  "Hint on active positioning"
            MessageBox.Show(MsgBoxText, MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Mirrors the checkbox into gaussianSharp and the project parameter "sharpenGaus".
        /// </summary>
        private void CBXGaussianSharp_CheckedChanged(object sender, EventArgs e)
        {
            {
                if (CBXGaussianSharp.Checked)
                {
                    gaussianSharp = true;
                }
                else
                {
                    gaussianSharp = false;
                }
                theProjParms.SetProjParmB("sharpenGaus", gaussianSharp);
            }
        }

        /// <summary>
        /// Uses the list position as an index into targetSize, which must match the entries added
        /// from targetRes.
        /// </summary>
        private void CbxTargetRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            int theIndex = CbxTargetRes.SelectedIndex;

            actTargetSize = targetSize[theIndex];
            VideoFrames.theTargetSize = actTargetSize;

            SetText(langValues.GetC(226) + actTargetSize.ToString());

        }

        /// <summary>
        /// Re-initialises the project fields, releases any frame catcher and frame definer, refills
        /// the project and subdirectory lists, clears both move commands so the next one is
        /// displayed, and re-attaches the worker handlers with cancellation enabled.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetText("Reset button clicked");

            BtnReset.Enabled = false;
            BtnStartTransport.Enabled = true;
            BtnArduinoMC.Enabled = true;
            BtnDefineFrame.Enabled = true;

            noBaseDir = InitializeProjFields(baseDir, theProjParms, projId);

            if (theFrameCatcher != null)
            {
                theFrameCatcher.Dispose();
                theFrameCatcher = null;
            }

            if (theFrameDefiner != null)
            {
                theFrameDefiner.Dispose();
            }


            // When InitializeProjFields reports true, projId and subDir are cleared before the
            // lists are refilled.
            if (noBaseDir)
            {
                projId = "";
                subDir = "";
                BtnDefineFrame.Enabled = true;
                SetText(langValues.GetM(73));
                noBaseDir = false;
            }

            FillProjId(baseDir);
            // The "TEST" project is put into the combo box text explicitly; any other project uses
            // whatever FillProjId selected.
            if (projId == "TEST")
            {
                CbxPID.Text = projId;
                FillSubDir(projId);
            }
            else
            {
                FillSubDir(CbxPID.Text);
            }


            individualMoveCommand = "";
            moveCommand = " ";

            BwMov.WorkerReportsProgress = true;
            BwMov.WorkerSupportsCancellation = true;
            // Removing before adding keeps exactly one subscription however often Reset is
            // pressed; removing a handler that is not attached does nothing.
            BwMov.DoWork -= new System.ComponentModel.DoWorkEventHandler(BwFC_DoWork);
            BwMov.DoWork += new System.ComponentModel.DoWorkEventHandler(BwFC_DoWork);
            BwMov.RunWorkerCompleted -=
                new RunWorkerCompletedEventHandler(BwMov_RunWorkerCompleted);
            BwMov.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(BwMov_RunWorkerCompleted);


            SetTransportStatus(true);

            BtnSelectDevice.Select();

            GC.Collect();

            this.Validate();

        }

        /// <summary>
        /// Releases the components container when called with disposing true, then lets the Form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion




    }


}
