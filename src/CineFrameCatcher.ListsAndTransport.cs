/*
 * Fills the project, frames-subfolder, COM-port and target-resolution lists from the disk and
 * settings, and drives the film transport. Changing the project saves and replaces the project
 * parameters, then refills the subfolder list and reruns the start-frame search.
 * BtnStartTransport_Click sets posType and starts BwMov. BwFC_DoWork then either sends TMCM
 * commands and polls each move until it completes (board type starting with "S"), or sends a text
 * command built by CreateMoveCommand (board type starting with "A"). A stop sets
 * transportCanceled, which both loops check after each move. CreateMoveCommand reads static fields
 * such as stepTypeS, moveType, stepsRevolutionI, noSprocketsI, rotSpeedRPM and torque, and writes
 * the shared moveCommand fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Accord.Video;
using Accord.Video.VFW;
using Accord.Video.DirectShow;
using CineFrameCatcher;

namespace CineFrameCatcher
{
    public partial class CineFrameCatcher : Form
    {
        // class CineFrameCatcher 
        //------------------------

        private void CbxPID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both values are read before projId changes. A newly chosen project without its own
            // INI file therefore starts from the previous project's parameters; one with its own
            // file reads it.
            string initProjId = theINIParms.GetINIParmS("projId");
            string actProjParms = theProjParms.GetProjParmString();

            // The project's parameter file path, baseDir\projId\INIProjFile.txt, is built here and
            // used by the File.Exists check below.
            projId = CbxPID.Text;
            iniFileProj = baseDir + bSl + projId + bSl + "INIProjFile.txt";
            theINIParms.SetINIParmS("projId", projId);

            if (projId != initProjId)
            {
                // The current parameter object is saved before it is replaced by a fresh one, so
                // the previous project's values are written out first.
                theProjParms.SaveProjParms();
                theProjParms = new INIProjParms();
                theProjParms.ReadProjParms();
                if (!File.Exists(iniFileProj))
                    theProjParms.SetProjParmString(actProjParms);
                InitializeProjFields(baseDir, theProjParms, projId, versionChanged);
            }

            // The subDir field is used here; FillSubDir then recomputes the path from the new
            // project's parameters.
            subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;

            FillSubDir(projId);

            // Null event arguments are passed, so the start-frame search runs for the newly
            // selected project.
            BtnFindStartFrame_Click(this, null);
            if (projId != initProjId) SetText(langValues.GetM(135));
        }

        /// <summary>
        /// Lists the subfolders of baseDir whose names are exactly four characters long as project
        /// ids in CbxPID. A first pass counts them so that both arrays can be allocated at that
        /// exact size, and a second pass fills them.
        /// </summary>
        private void FillProjId(string baseDir)
        {
            string[] directories;
            string[] dirNames, names;
            int sbL, p, i, indexFound = 0;

            if (Directory.Exists(baseDir))
            {
                directories = Directory.GetDirectories(baseDir);
                // Mono on Linux joins the entry name with '/', so that separator is made a backslash.
                directories = Array.ConvertAll(directories, d => d.Replace("/", bSl));

                sbL = directories.Length;
                p = 0; i = 0;
                for (int l = 0; l < sbL; l++)
                {
                    // p points just past the last backslash, so Length - p is the length of the
                    // final folder name; "C:\data\P001" gives p = 8 and 12 - 8 = 4.
                    p = directories[l].LastIndexOf(bSl) + 1;

                    if ((directories[l].Length - p) == 4)
                        i = i + 1;
                }

                dirNames = new string[i];
                names = new string[i];
                // i starts at -1 because it is incremented before each store, so the first match
                // lands at index 0. indexFound stays -1 when the current projId is not among the
                // names.
                i = -1; indexFound = -1;
                for (int l = 0; l < sbL; l++)
                {
                    p = directories[l].LastIndexOf(bSl) + 1;

                    if ((directories[l].Length - p) == 4)
                    {
                        i = i + 1;
                        dirNames[i] = directories[l];
                        names[i] = dirNames[i].Substring(p);
                        if (names[i] == projId) indexFound = i;
                    }
                }
                CbxPID.Items.Clear();
                int nsbL = dirNames.Length;
                // With no four-character folders the list stays empty and only a message is shown.
                if (nsbL > 0)
                {
                    for (int l = 0; l < nsbL; l++)
                        CbxPID.Items.Add(names[l]);

                    // Setting SelectedIndex raises the combo box's SelectedIndexChanged event;
                    // nothing is selected when the current projId was not found.
                    if (indexFound > -1) CbxPID.SelectedIndex = indexFound;
                }
                else SetText(langValues.GetM(60));

            }
        }


        /// <summary>
        /// Deletes only files, not nested folders, and only after the user confirms with OK. It
        /// returns true only when the folder existed.
        /// </summary>
        private bool ClearSubdirectory()
        // delete all files contained in the frames subdirectory
        //------------------------------------------------------
        {
            bool result = false;

            string txt = langValues.GetM(71);
            string heading = "CineFrameCatcher " + theVersion + " - " + langValues.GetC(180);

            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            DialogResult OKcancel = MessageBox.Show(txt, heading, buttons);

            if (OKcancel == DialogResult.OK)
            {
                string errMsg = "";
                // The path is rebuilt from the current projId and subDir, so the folder emptied is
                // the one selected at this moment.
                subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;

                if (Directory.Exists(subDirPath))
                {
                    string[] fileNames = Directory.GetFiles(subDirPath);
                    int fileNo = fileNames.Length;
                    // An exception from File.Delete, for example on a locked file, leaves the
                    // method before result is set and before the search below.
                    for (int i = 0; i < fileNo; i++) File.Delete(fileNames[i]);
                    result = true;
                    // Reruns the start-frame search now that the folder is empty.
                    BtnFindStartFrame_Click(this, null);
                    errMsg = langValues.GetM(62);
                    // The "&1" placeholder in the message is replaced with the emptied path.
                    errMsg = errMsg.Replace("&1", subDirPath);
                    if (Program.doLogging) LogFile.WriteLogRecord(errMsg);
                }

            }
            else result = false;

            return result;
        }

        /// <summary>
        /// Saves both parameter sets, closes the log when logging is enabled, disposes each dialog
        /// that exists, and disposes the form. If an exception occurs inside the try block, the
        /// form is still disposed.
        /// </summary>
        public void TerminateProgram()
        // save ini file and clean exit
        //-----------------------------
        {
            bool result = false;
            // Slots 0 to 5 record the log close, the grabber check, and the language, about,
            // frame-definer and frame-catcher disposals.
            bool[] term = new bool[6];

            theINIParms.SaveINIParms();
            theProjParms.SaveProjParms();

            try
            {
                theINIParms.SaveINIParms();
                theProjParms.SaveProjParms();

                if (loggingEnabled)
                {
                    result = LogFile.CloseFile();
                    if (result) term[0] = true; else term[0] = false;
                }

                // cameraStatus is cleared only when no grabber object exists.
                if (theVideoGrabber == null)
                {
                    cameraStatus = false;
                    term[1] = true;
                }
                else term[1] = false;

                if (theSelLangDialog != null)
                {
                    term[2] = false;
                    theSelLangDialog.Dispose();
                    term[2] = true;
                }
                else term[2] = true;

                if (theAboutDialog != null)
                {
                    term[3] = false;
                    theAboutDialog.Dispose();
                    term[3] = true;
                }
                else term[3] = true;

                if (theFrameDefiner != null)
                {
                    term[4] = false;
                    theFrameDefiner.Dispose();
                    term[4] = true;
                }
                else term[4] = true;

                if (theFrameCatcher != null)
                {
                    term[5] = false;
                    theFrameCatcher.Dispose();
                    term[5] = true;
                }
                else term[5] = true;

                if (    (term[0] == true) && (term[1] == true) && 
                        (term[2] == true) && (term[3] == true) &&
                        (term[4] == true))
                {
                    string termStatus = Convert.ToString(term[0]) + Convert.ToString(term[1]) + Convert.ToString(term[2])
                            + Convert.ToString(term[3]) + Convert.ToString(term[4]) + Convert.ToString(term[5]);

                    base.Dispose();
                }
                else
                {
                    base.Dispose();
                }
            }
            catch (Exception)
            {
                base.Dispose();
            }

            base.Dispose();
        }

             

        /// <summary>
        /// Creates a new FrameGrabber in the static theVideoGrabber and returns true when that
        /// field is non-null afterwards.
        /// </summary>
        public static bool StartVideoGrabber(VideoCaptureDevice actVideoCaptureDevice)
        // start the frame grabber, show video
        //------------------------------------
        {
            bool result = false;

            theVideoGrabber = new FrameGrabber();
            if (theVideoGrabber != null) result = true;

            return result;
        }

        /// <summary>
        /// The local subDir hides the field of that name. It is read from the project parameters,
        /// defaults to "0", and is what the method returns.
        /// </summary>
        public string FillSubDir(string projId)
        {
            string EMPTY_DIR_MESSAGE = " ";

            baseDir = baseDir.Replace("/",bSl);

            framesDir = baseDir + bSl + projId + bSl + "FRAMES";

            string[] subdirs;
            string subDir;
            string nddir;
            int l, pos, indexFound=0;

            subDir = theProjParms.GetProjParmS("subDir");
            if (subDir.Length < 1) subDir = "0"; 
            subDirPath = framesDir + bSl + subDir;

            if (Directory.Exists(framesDir))
            {
                // The stored subfolder is created if it is missing, so it appears in the listing
                // below.
                if (!Directory.Exists(subDirPath)) Directory.CreateDirectory(subDirPath);

                CbxSubdirs.Items.Clear();
                subdirs = Directory.GetDirectories(framesDir);

                l = subdirs.Length;
                
                
                if (l > 0)
                {    // subdirs exist
                    for (int i = 0; i < l; i++)
                    {
                        // IndexOf finds the first "FRAMES" in the full path, and pos + 7 skips
                        // that word and the following separator. "D:\b\P001\FRAMES\2" yields "2".
                        pos = subdirs[i].IndexOf("FRAMES");
                        if (pos > 0)
                        {
                            pos = pos + 7;
                            nddir = subdirs[i].Substring(pos);
                            CbxSubdirs.Items.Add(nddir);
                            // i also matches the combo box item index, because every entry adds
                            // exactly one item, placeholders included.
                            if (nddir == subDir) indexFound = i;
                        }
                        else
                        {
                            CbxSubdirs.Items.Add(EMPTY_DIR_MESSAGE);
                            msgText = langValues.GetM(9);
                            SetText(msgText);
                        }
                    }
                    // If the stored subfolder was not found, indexFound stays 0 and the first
                    // entry is selected.
                    CbxSubdirs.SelectedIndex = indexFound;
                }
                else
                {
                    subDirPath = framesDir + bSl + "0";
                    Directory.CreateDirectory(subDirPath);
                    indexFound = 0;
                }

                // Runs with whatever text the selection produced. When framesDir does not exist,
                // nothing is listed and this call is skipped.
                changeSubDir(CbxSubdirs.Text);
            }
            return subDir;
        }

        private void FillComPorts()
        // read available COM Ports, fill the body of combobox CbxCOMPorts
        //-----------------------------------------------------------------
        {
            string EMPTY_PORT_MESSAGE = " ";

            // A fresh port object is created on each call, replacing any earlier one.
            theSerialCOMPorts = new SerialCOMPorts();
            CbxCOMPorts.Items.Clear();

            portNames = theSerialCOMPorts.AvailablePortNames;
            int nPN = portNames.Length;
            if (nPN > 0)
            {
                for (int i = 0; i < nPN; i++)
                {
                    CbxCOMPorts.Items.Add(portNames[i]);
                }
            }
            else
            {
                // The blank placeholder keeps index 0 valid for the selection below.
                CbxCOMPorts.Items.Add(EMPTY_PORT_MESSAGE);
                msgText = langValues.GetM(10);
                SetText(msgText);
            }
            CbxCOMPorts.SelectedIndex = 0;
            // The port object is told about a port only when a real one exists.
            if (nPN > 0) theSerialCOMPorts.SetSelectedPortbyName(portNames[0]);
        }

        private void FillTargetResolutions()
        {
            int noRes = targetRes.Length;
            CbxTargetRes.Items.Clear();
            for (int i = 0; i < noRes; i++)
            {
                CbxTargetRes.Items.Add(targetRes[i]);
            }
            // Index 2 is the fixed default, so targetRes and targetSize must have at least three
            // entries and must line up index for index.
            CbxTargetRes.SelectedIndex = 2;

            actTargetSize = targetSize[2];
            // The chosen size is stored in a static field of CineFilmFrame, where that class reads
            // it.
            CineFilmFrame.theTargetSize = actTargetSize;
            string errMsg = langValues.GetC(226) + actTargetSize.ToString();
            SetText(errMsg);
        }

        private void CineFrameCatcher_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.Dispose();
        }

        public void BtnStartTransport_Click(object sender, EventArgs e)
        {
            // A call from code with null arguments selects "S", single-step moves. A real click
            // selects "F", one frame per move. The worker reads posType to choose its command and
            // its wait value.
            if (e == null) posType = "S"; else posType = "F";

            BtnStartTransport.Enabled = false;
            BtnStartTransport.Text = langValues.GetC(211); // cancel

            BtnStopTransport.Enabled = true;
            BtnStopTransport.Select();

            SetText(langValues.GetM(99) + " " + TbxNFrames.Text.Trim()); // start move paramets

            // A click while the worker is still running does not start a second run.
            if (!BwMov.IsBusy)
            {
                BwMov.RunWorkerAsync();
            }
        }

        private void BwFC_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker reads and sets the window's controls through Invoke, on the window's thread.
            bool result = false;
            bool ok = true;

            int transDel = transDelayI;     
            
            int msWaitNext;
            string ansText = "";
            int ansVal1 = 0;
            int ansVal2 = 0;
            bool waitForCompletion = false;
            int statArg = 1;

            // While a frame catcher exists, only the move count is read and the worker returns
            // without moving the film.
            if (theFrameCatcher != null)
            {
                SetText(langValues.GetM(96));
                // The text box is read through Invoke on the window's thread. Non-numeric text
                // makes Convert.ToInt32 throw, and the BackgroundWorker then reports it in
                // RunWorkerCompleted's Error.
                moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
                moveCountI = System.Convert.ToInt32(moveCount.Trim());
                
                return;
            }

            // The port is opened only when a port name is selected; otherwise the loop runs with
            // the port as it is.
            result =  theSerialCOMPorts.GetOpenState();
            if (!result)
            {
                if (theSerialCOMPorts.GetSelectedPortName().Length > 0)
                    theSerialCOMPorts.OpenPort();
            }

            if (boardType.StartsWith("S"))
            {
                // send move parameters via serial interface
                moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
                moveCountI = System.Convert.ToInt32(moveCount.Trim());
                if (posType == "F")
                {
                    // The per-frame step count uses integer division, so 400 steps over 8
                    // sprockets gives "50", padded to "000050" by CreateMoveCommand.
                    individualMoveCommand = CreateMoveCommand(Convert.ToString(stepsRevolutionI / noSprocketsI));
                    moveCommand = CreateMoveCommand(Convert.ToString(stepsRevolutionI / noSprocketsI));
                }
                if (posType == "S")
                {
                    individualMoveCommand = CreateMoveCommand("1");
                    moveCommand = CreateMoveCommand("1");
                }
                transportCanceled = false;

                for (int moveStepsNetto = 0; moveStepsNetto < moveCountI; moveStepsNetto++)
                {
                    waitForCompletion = false;
                    relTransporNumber = moveStepsNetto;
                    Thread.Sleep(10); 

                    // Multiplying before dividing keeps precision: 500 * 3 / 8 gives 187, where
                    // 500 / 8 * 3 would give 186. For 12 sprockets the value comes from
                    // FrameCatcher.setStepCorrectionS for each move index.
                    if (posType == "S") msWaitNext = msPerFI;
                    else
                    {
                        // positioning mode is "F"
                        if (noSprocketsI == 12)
                            msWaitNext = FrameCatcher.setStepCorrectionS(moveStepsNetto, 12);
                        else
                            msWaitNext = stepsRevolutionI * msPerFI / noSprocketsI;
                        // A backward move type sends the value negated.
                        if (moveType.StartsWith("b")) msWaitNext = -msWaitNext; 
                    }
                    

                    // ansVal1 is stored only after a successful send. A failed send skips the
                    // wait, and the loop goes on to the next move.
                    ok = theSerialCOMPorts.SendTMCMCommand(1, 4, statArg, 0, msWaitNext, 100, out ansText);
                    if (ok)
                    {
                        ansVal1 = theSerialCOMPorts.GetAnswerValue();
                        waitForCompletion = true;
                    }

                    // Polls until a successful query returns the same value as ansVal1 or a stop
                    // is requested. Failed queries are simply repeated.
                    while (waitForCompletion && !transportCanceled)
                    {
                        Thread.Sleep(10);
                        ansText = "";
                        // The query is repeated about every 10 ms. Its answer is compared with the
                        // value returned by the move command.
                        ok = theSerialCOMPorts.SendTMCMCommand(1, 6, 1, 0, 0, 100, out ansText);
                        if (ok)
                        {
                            ansVal2 = theSerialCOMPorts.GetAnswerValue();
                            if (ansVal2 == ansVal1) waitForCompletion = false;
                        }
                        else
                        {
                        }
                    }

                    if (BwMov.CancellationPending)
                    {
                    }

                    // Pushing the loop variable past moveCountI ends the loop, so a stop takes
                    // effect after the current move has completed or its wait was given up.
                    if (transportCanceled)
                        moveStepsNetto = moveCountI + 10;
                }  // moveStepsNetto - loop over count of net film strip movements

                // The worker is still busy here, so the stop handler, marshalled to the window's
                // thread, takes its busy branch and shows the message with the last move index.
                BtnStopTransport_Click(this, null);
                this.Invoke((MethodInvoker)(() => BtnStartTransport.Enabled = true));
            } // if (boardType == "STM")

            if (boardType.StartsWith("A"))
            {
                moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
                moveCountI = System.Convert.ToInt32(moveCount.Trim());

                // CreateMoveCommand("") runs for its effects on moveCommand and the shown text;
                // the count-specific call below then replaces individualMoveCommand.
                BtnArduinoMC_Click(this, null);

                transportCanceled = false;
                if (posType == "F")
                {
                    individualMoveCommand = CreateMoveCommand(Convert.ToString(stepsRevolutionI / noSprocketsI));
                    moveCommand = CreateMoveCommand(Convert.ToString(stepsRevolutionI / noSprocketsI));
                }
                if (posType == "S")
                {
                    individualMoveCommand = CreateMoveCommand("1");
                    moveCommand = CreateMoveCommand("1");
                }

                for (int moveStepsNetto = 0; moveStepsNetto < moveCountI; moveStepsNetto++)
                {
                    relTransporNumber = moveStepsNetto;
                    try
                    {
                        // Each move sends the text command and, only on success, waits transDelayI
                        // ms. A missing answer shows a message and the loop continues with the
                        // next move.
                        ok = theSerialCOMPorts.WriteCommandReadResponse(individualMoveCommand);
                        LogFile.WriteLogRecord("Command = " + individualMoveCommand + ", Result value triggered by sent command =" + ok.ToString());
                        if (!ok)
                        {
                            actInstance.SetText("ARDUINO: " + langValues.GetM(51)); // No response from Arduino board):
                        }
                        else
                        {
                            Thread.Sleep(transDelayI);
                        }
                    }
                    catch (Exception) { ok = false; }
                    // The same stop check as in the serial loop, made after each send.
                    if (transportCanceled)
                        moveStepsNetto = moveCountI + 10;
                }  // moveStepsNetto - loop over count of net film strip movements

            }  // boardType == "ARD"

            // Runs after either board branch, and also when boardType matches neither.
            SetTransportStatus(false);

            this.Invoke((MethodInvoker)(() => BtnStartTransport.Enabled = true));
            // The count is read again so that moveCountI reflects the text box after the run.
            moveCount = (string)this.Invoke((Func<string>)(() => actInstance.TbxNFrames.Text));
            moveCountI = System.Convert.ToInt32(moveCount.Trim());

        }

        private void BtnStopTransport_Click(object sender, EventArgs e)
        {

            // A call from the worker thread re-invokes this handler on the window's thread with
            // null arguments, so the controls are touched only there.
            if (BtnStopTransport.InvokeRequired)
            {
                var d = new BtnStopTransport_Click_Del(BtnStopTransport_Click);
                this.Invoke(d, new object[] { this, null });
            }
            else
            {
                if (BwMov.IsBusy)
                {
                    // The transport loops see this flag only between moves, so the move in
                    // progress completes first.
                    transportCanceled = true;

                    BtnStartTransport.Enabled = true;
                    BtnStopTransport.Enabled = false;
                    BtnStartTransport.Select();
                    // relTransporNumber is the zero-based index of the move that was in progress.
                    SetText(langValues.GetM(100) + Convert.ToString(relTransporNumber)); // termination requested after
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

        private void BwMov_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true) { }
            else if (e.Error != null) { }
            else { }
        }

        public void BtnArduinoMC_Click(object sender, EventArgs e)
        {
            individualMoveCommand = CreateMoveCommand("");

        }

        /// <summary>
        /// Builds a text command from the step-type letter, the direction letter, a six-digit step
        /// count, a four-digit rpm, a two-digit delay and the torque flag. With full steps,
        /// forward, "", 200 steps, 8 sprockets, rpm "40" and torque "1", it yields
        /// "FF0000250040121".
        /// </summary>
        public static string CreateMoveCommand(string noStepsC)
        {
            string[] moveCommands = new string[2];

            string cmdStep = "F";

            string cmdMove = "F";

            string maxEs = "012";
            int maxE = 12;
            string rotSpeed = "0040";
            int noStepsI = 1;
            int specNoSteps = 2;
            double noStepsD = 1.0;
            int posLast = 0;
            string noSteps = "000001";
            string noStepsSpec = "000001";
            string genStrLH  = "000000";

            // Later checks win, and values that match no letter keep "F".
            if (stepTypeS.StartsWith("f")) cmdStep = "F";
            if (stepTypeS.StartsWith("h")) cmdStep = "H";
            if (stepTypeS.StartsWith("m")) cmdStep = "M";
            if (moveType.StartsWith("f")) cmdMove = "F";
            if (moveType.StartsWith("b")) cmdMove = "B";

            if (noStepsC.Length > 0)
            { // move single step
                noSteps = genStrLH + noStepsC;
                // The count is left-padded and its last six characters are kept, so "50" becomes
                // "000050".
                noSteps = noSteps.Substring((6+noStepsC.Length)-6);
            }
            else
            {
                noStepsD = (double)stepsRevolutionI / (double)noSprocketsI;
                // Half steps double the count, and a step type starting with "m" multiplies it by
                // msPerFI.
                if (cmdStep == "H") noStepsD = noStepsD * 2;
                if (cmdStep == "M") noStepsD = noStepsD * msPerFI;
                if (noSprocketsI == 12)
                {
                    // For 12 sprockets the rounded count, for example 400 / 12 = 33.3 giving 33,
                    // also gets a one-higher variant of 34 for correction frames.
                    noStepsI = Convert.ToInt32(Math.Round(noStepsD));
                    noSteps = genStrLH + Convert.ToString(noStepsI).Trim();
                    posLast = noSteps.Length;
                    // Counts longer than six digits keep only their last six.
                    noSteps = noSteps.Substring(posLast - 6);
                    // noStepsSpec for frame 2 single corr steps
                    specNoSteps = noStepsI + 1;
                    noStepsSpec = genStrLH + Convert.ToString(specNoSteps).Trim();
                    posLast = noStepsSpec.Length;
                    noStepsSpec = noStepsSpec.Substring(posLast - 6);
                }
                else
                {
                    noStepsI = Convert.ToInt32(Math.Round(noStepsD));
                    noSteps = genStrLH + Convert.ToString(noStepsI).Trim();
                    posLast = noSteps.Length;
                    noSteps = noSteps.Substring(posLast - 6);
                }
            }
 
            rotSpeedI = Convert.ToInt32(rotSpeedRPM);

            // Integer division: rpm 40 gives 12. An rpm of "0" throws DivideByZeroException, and
            // an rpm above 500 gives 0.
            maxE = 500 / rotSpeedI;
            maxEs = genStrLH + Convert.ToString(maxE).Trim();
            posLast = maxEs.Length;
            // Only the last two digits are kept, so rpm 4 gives 125 and "25".
            maxEs = maxEs.Substring(posLast - 2);
            rotSpeed = genStrLH + rotSpeedRPM;
            posLast = rotSpeed.Length;
            rotSpeed = rotSpeed.Substring(posLast - 4);
            if (noSprocketsI == 12)
            {
                individualMoveCommand = cmdStep + cmdMove + noSteps + rotSpeed + maxEs + torque;
            }
            // move commmand format: "F" = number of steps, positioning commend is converted to steps
            if (noSprocketsI == 12)
            {
                individualMoveCommand = cmdStep + cmdMove + noSteps + rotSpeed + maxEs + torque;
                individualMoveCommandC12 = cmdStep + cmdMove + noStepsSpec + rotSpeed + maxEs + torque;
            }
            else
            {
                individualMoveCommand = cmdStep + cmdMove + noSteps + rotSpeed + maxEs + torque;
            }
            // When the new command equals the stored one, nothing is shown. Otherwise it is
            // written to the message area and stored.
            if (moveCommand == individualMoveCommand)
            {
                if (noSprocketsI == 12)
                {
                    moveCommand = individualMoveCommand;
                    moveCommandC12 = individualMoveCommandC12;
                }
                else
                {
                    moveCommand = individualMoveCommand;
                    moveCommandC12 = "";
                }
            }
            else
            {
                if (noSprocketsI == 12)
                {
                    actInstance.SetText(" Arduino Command = " + individualMoveCommand + " - use to modify Arduino script !"
                        + CRLF + " number of " + stepTypeS + " per frame = " + noSteps + ", rotation rpm = " + rotSpeed
                        + CRLF + " estimated step delay ~ " + maxEs + " ms torque " + torque);

                    moveCommand = individualMoveCommand;
                    moveCommandC12 = "";
                }
                else
                {
                    actInstance.SetText(" Arduino Commands: std = " + individualMoveCommand + ", cor = " + individualMoveCommandC12 + " - use to modify Arduino script !"
                        + CRLF + " number of " + stepTypeS + " per frame = " + noSteps + ", rotation rpm = " + rotSpeed
                        + CRLF + " estimated step delay ~ " + maxEs + " ms torque " + torque);

                    moveCommand = individualMoveCommand;
                    moveCommandC12 = individualMoveCommandC12;
                }
            }
            moveCommands[0] = moveCommand;
            moveCommands[1] = moveCommandC12;
            // In every branch moveCommand ends up equal to individualMoveCommand, and that value
            // is returned.
            return moveCommand;
        }

        private void TbxNFrames_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Every valid edit is stored in the project parameters. On invalid text,
                // moveCountI keeps its previous value.
                moveCount = TbxNFrames.Text;
                moveCountI = Convert.ToInt32(moveCount);
                theProjParms.SetProjParmS("moveCount", moveCount);
            }
            catch (Exception) { SetText("Move definition: wrong count: " + moveCount); }
        }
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
                // Unparsable text makes GetMoveCount return 1.
                moveCountI = 1;
                SetText("Move definition: wrong count: " + moveCount);
            }

            return moveCountI;
        }

        private void stepperPositoniernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string txt = langValues.GetM(103);
            string heading = langValues.GetC(219);
            MessageBox.Show(txt, heading, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CbxTargetRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = CbxTargetRes.SelectedIndex;
            // An index of -1, which happens when nothing is selected, would throw here.
            actTargetSize = targetSize[index];
            CineFilmFrame.theTargetSize = actTargetSize;
            string errMsg = langValues.GetC(226) + actTargetSize.ToString();
            SetText(errMsg);
        }

        private void CbxBlock_Click(object sender, EventArgs e)
        {
            if (CbxBlock.Checked)
            {
                // The torque flag becomes the last character of the next command CreateMoveCommand
                // builds. It is also saved with the project as transportBlocked.
                torque = "1";
                theProjParms.SetProjParmB("transportBlocked", true);
            }
            else
            {
                torque = "0";
                theProjParms.SetProjParmB("transportBlocked", false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created resources and is disposed only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
