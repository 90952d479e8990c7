/*
 * Event handlers and helpers of the main capture form. They keep mutually exclusive option
 * checkboxes in step, write each choice into the project parameters held in theProjParms, and
 * manage the project, frame and video folders under baseDir. Folders have the shape
 * baseDir\projId\FRAMES\subDir and baseDir\projId\VIDEOS, and the shared fields projId, subDir and
 * subDirPath are rewritten by FindStartFrame, NewImageSubDir, GenerateAVSFile and the project and
 * subfolder handlers, so the last caller's values are the ones later steps see. SelectDevice runs
 * the DirectShow device dialog, parses the chosen capture size and starts the grabber and camera.
 * SetText and the other Set methods may be called from worker threads and marshal their work onto
 * the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;

using Accord.Video;
using Accord.Video.DirectShow;

namespace CineFrameCatcher {
    public partial class CineFrameCatcher : Form {


        #region Events aktiviert

        /// <summary>
        /// Checking this box makes it the only checked film-type box and stores index 0 in
        /// movieTypeIndex; the S8, 95 and 16 boxes use 1, 2 and 3. The other handlers are detached
        /// while their boxes are cleared, so clearing them does not call them, and are reattached
        /// afterwards. Unchecking this box runs no branch, so no film-type box may be checked then.
        /// </summary>
        void CbxN8_CheckedChanged(object sender, EventArgs e)
        {
            // Most handlers below first set Program.actModule to a label of the routine that is
            // running.
            Program.actModule =  "CineFrameCatcher CbxN8_CheckedChanged";
            if (CbxN8.Checked)
            {
                movieTypeIndex = 0;
                // validMovieTypes is indexed directly by 0 to 3 in these four handlers, so it must
                // hold at least four entries.
                movieType = validMovieTypes [movieTypeIndex];
                // No SaveProjParms call follows here, unlike the flip and board handlers.
                theProjParms.SetProjParmS ("movieType", movieType);
                CbxS8.CheckedChanged -= new System.EventHandler(CbxS8_CheckedChanged);
                Cbx95.CheckedChanged -= new System.EventHandler(Cbx95_CheckedChanged);
                Cbx16.CheckedChanged -= new System.EventHandler(Cbx16_CheckedChanged);
                CbxS8.Checked = false;
                Cbx95.Checked = false;
                Cbx16.Checked = false;
                CbxS8.CheckedChanged += new System.EventHandler(CbxS8_CheckedChanged);
                Cbx95.CheckedChanged += new System.EventHandler(Cbx95_CheckedChanged);
                Cbx16.CheckedChanged += new System.EventHandler(Cbx16_CheckedChanged);
            }
        }

        /// <summary>
        /// Same pattern as the N8 handler, for index 1.
        /// </summary>
        void CbxS8_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxS8_CheckedChanged";
            if (CbxS8.Checked)
            {
                movieTypeIndex = 1;
                movieType = validMovieTypes [movieTypeIndex];
                theProjParms.SetProjParmS ("movieType", movieType);
                CbxN8.CheckedChanged -= new System.EventHandler(CbxN8_CheckedChanged);
                Cbx95.CheckedChanged -= new System.EventHandler(Cbx95_CheckedChanged);
                Cbx16.CheckedChanged -= new System.EventHandler(Cbx16_CheckedChanged);
                CbxN8.Checked = false;
                Cbx95.Checked = false;
                Cbx16.Checked = false;
                CbxN8.CheckedChanged += new System.EventHandler(CbxN8_CheckedChanged);
                Cbx95.CheckedChanged += new System.EventHandler(Cbx95_CheckedChanged);
                Cbx16.CheckedChanged += new System.EventHandler(Cbx16_CheckedChanged);
            }
        }

        /// <summary>
        /// Same pattern as the N8 handler, for index 2.
        /// </summary>
        void Cbx95_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher Cbx95_CheckedChanged";
            if (Cbx95.Checked)
            {
                movieTypeIndex = 2;
                movieType = validMovieTypes [movieTypeIndex];
                theProjParms.SetProjParmS ("movieType", movieType);
                CbxN8.CheckedChanged -= new System.EventHandler(CbxN8_CheckedChanged);
                CbxS8.CheckedChanged -= new System.EventHandler(CbxS8_CheckedChanged);
                Cbx16.CheckedChanged -= new System.EventHandler(Cbx16_CheckedChanged);
                CbxN8.Checked = false;
                CbxS8.Checked = false;
                Cbx16.Checked = false;
                CbxN8.CheckedChanged += new System.EventHandler(CbxN8_CheckedChanged);
                CbxS8.CheckedChanged += new System.EventHandler(CbxS8_CheckedChanged);
                Cbx16.CheckedChanged += new System.EventHandler(Cbx16_CheckedChanged);
            }
        }

        /// <summary>
        /// Same pattern as the N8 handler, for index 3.
        /// </summary>
        void Cbx16_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher Cbx16_CheckedChanged";
            if (Cbx16.Checked)
            {
                movieTypeIndex = 3;
                movieType = validMovieTypes [movieTypeIndex];
                theProjParms.SetProjParmS ("movieType", movieType);
                CbxN8.CheckedChanged -= new System.EventHandler(CbxN8_CheckedChanged);
                CbxS8.CheckedChanged -= new System.EventHandler(CbxS8_CheckedChanged);
                Cbx95.CheckedChanged -= new System.EventHandler(Cbx95_CheckedChanged);
                CbxN8.Checked = false;
                CbxS8.Checked = false;
                Cbx95.Checked = false;
                CbxN8.CheckedChanged += new System.EventHandler(CbxN8_CheckedChanged);
                CbxS8.CheckedChanged += new System.EventHandler(CbxS8_CheckedChanged);
                Cbx95.CheckedChanged += new System.EventHandler(Cbx95_CheckedChanged);
            }
        }

        /// <summary>
        /// PNG and JPG form a pair: checking one stores its index in imgTypeIndex (PNG 1, JPG 0),
        /// sets actImgType and clears the other box with its handler detached. Unchecking a box
        /// leaves both clear, and actImgType keeps its last value.
        /// </summary>
        void CbxPNG_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxPNG_CheckedChanged";
            if (CbxPNG.Checked)
            {
                imgTypeIndex = 1;
                actImgType = validImgTypes [imgTypeIndex];
                theProjParms.SetProjParmS ("imgType", actImgType);
                CbxJPG.CheckedChanged -= new System.EventHandler(CbxJPG_CheckedChanged);
                CbxJPG.Checked = false;
                CbxJPG.CheckedChanged += new System.EventHandler(CbxJPG_CheckedChanged);
            }
        }

        /// <summary>
        /// Mirror of the PNG handler for index 0.
        /// </summary>
        void CbxJPG_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxJPG_CheckedChanged";
            if (CbxJPG.Checked)
            {
                imgTypeIndex = 0;
                actImgType = validImgTypes [imgTypeIndex];
                theProjParms.SetProjParmS ("imgType", actImgType);
                CbxPNG.CheckedChanged -= new EventHandler(CbxPNG_CheckedChanged);
                CbxPNG.Checked = false;
                CbxPNG.CheckedChanged += new EventHandler(CbxPNG_CheckedChanged);
            }
        }

        /// <summary>
        /// Copies the checkbox state into sharpenImg and the project parameter on every change,
        /// checked or not.
        /// </summary>
        void CbxSOnOff_CheckedChanged(object sender, EventArgs e)
        {
            sharpenImg = CbxSOnOff.Checked;
            theProjParms.SetProjParmB("sharpenImg", sharpenImg);
        }

        /// <summary>
        /// Rescans the serial ports through FillComPorts each time the button is pressed.
        /// </summary>
        void BtnFindCOM_Click(object sender, EventArgs e)
        {
            FillComPorts();
        }

        /// <summary>
        /// Recomputes the next frame number for the chosen subfolder and shows it in
        /// TbxStartFrameNo. changeSubDir and CbxPID_SelectedIndexChanged also call it directly with
        /// a null EventArgs; neither argument is read.
        /// </summary>
        public void BtnFindStartFrame_Click(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher BtnFindStartFrame_Click";
            string val;
            int retVal;

            SetText(" ");
            // The folder name comes from the combo box text, not from the subDir field.
            subDir = CbxSubdirs.Text;
            // projId is taken from CbxPID only while it is still empty.
            if (projId.Length == 0)
            {
                projId = CbxPID.Text;
            }
            // Only single-character folder names pass; an empty box or a name such as 12 falls
            // back to folder 0 with message 98.
            if (subDir.Length < 1 || subDir.Length > 1)
            {
                subDir = "0";
                SetText (langValues.GetM(98));
            }
            retVal = FindStartFrame(subDir);

            // Detaching covers only the write below; on success FindStartFrame has already set
            // this text box itself while the handler was attached.
            TbxStartFrameNo.TextChanged -= new System.EventHandler(this.TbxStartFrameNo_TextChanged);
            // val is the plain number, e.g. 42, not the six-digit form 000042 that FindStartFrame
            // stores.
            val = Convert.ToString(retVal);
            theProjParms.SetProjParmS("startFrame", val);
            TbxStartFrameNo.Text = val.Trim();
            TbxStartFrameNo.TextChanged += new System.EventHandler(this.TbxStartFrameNo_TextChanged);
        }

        /// <summary>
        /// Recomputes the start frame for the current subDir field into startFrameI; the result is
        /// 0 when the folder is missing, empty or its last file name has an unexpected length.
        /// </summary>
        public void UpdateStartFrame()
        {
            Program.actModule =  "CineFrameCatcher 853";
            startFrameI = FindStartFrame(subDir);
        }

        /// <summary>
        /// Runs the device dialog, then enables the transport, Arduino and frame-definition buttons
        /// whether or not a device was chosen or the camera started.
        /// </summary>
        void BtnSelectDevice_Click(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher BtnSelectDevice_Click";
            SelectDevice();

            BtnStartTransport.Enabled = true;
            BtnArduinoMC.Enabled = true;
            BtnDefineFrame.Enabled = true;
            actInstance.BtnStartTransport.Text = langValues.GetC(211);

            this.BringToFront();
            SetText(langValues.GetM(75));
            // Sleep runs on the UI thread, so the form does not respond for 1.5 seconds before
            // focus moves to BtnDefineFrame.
            System.Threading.Thread.Sleep(1500);
            BtnDefineFrame.Select();
        }

        /// <summary>
        /// Opens the frame-definition window beside the main form, creating it only when it was
        /// never made or has been disposed.
        /// </summary>
        void BtnDefineFrame_Click(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher BtnDefineFrame";
            movieType = theProjParms.GetProjParmS("movieType");
            // The window goes 5 pixels right of the form at its top edge; a form at (100, 50) that
            // is 800 wide gives (905, 50).
            Point p = new Point(Location.X + this.Width + 5, Location.Y);

            BtnReset.Enabled = true;

            if (theFrameDefiner == null || theFrameDefiner.IsDisposed)
            {
                theFrameDefiner = new FrameDefiner(picBoxSize, movieType, p);
                theFrameDefiner.Show();
            }
            else
            {
                // When the definer is reused, an open frame catcher is disposed and its field set
                // to null, so no reference to the disposed window remains.
                if (theFrameCatcher != null)
                {
                    theFrameCatcher.Dispose();
                    theFrameCatcher = null;
                }
                theFrameDefiner.Show();
                theFrameDefiner.BringToFront();
            }
        }

        /// <summary>
        /// Passes the selected folder name on to changeSubDir.
        /// </summary>
        void CbxSubdirs_SelectedIndexChanged(Object sender, EventArgs e)
        {
            int actIndex;
            actIndex = CbxSubdirs.SelectedIndex;
            changeSubDir(CbxSubdirs.Text);
        }

        /// <summary>
        /// Stores the folder name, rebuilds subDirPath as baseDir\projId\FRAMES\name, recomputes
        /// the start frame, saves the INI parameters and reports the path. An exception in any step
        /// is caught and shown only as message 9, and the steps after it are skipped.
        /// </summary>
        private void changeSubDir(string subDirText)
        {
            try
            {
                theProjParms.SetProjParmS("subDir", subDirText);
                subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDirText;
                // BtnFindStartFrame_Click reads CbxSubdirs.Text rather than subDirText, and
                // FindStartFrame rebuilds subDirPath again from that name.
                BtnFindStartFrame_Click(this, null);
                theINIParms.SaveINIParms();
                SetText (langValues.GetC(73) + " " + langValues.GetC(143) + " : "  + subDirPath);
            }
            catch (Exception)
            {
                SetText(langValues.GetM(9));
            }
        }

        /// <summary>
        /// Creates the language dialog only while theSelLangDialog is null; once the field is set,
        /// later calls do nothing here.
        /// </summary>
        void SelectLanguage()
        {
            TbxMessages.Text = "";
            
            if (theSelLangDialog == null)
            {
                theSelLangDialog = new SelectLangDialog();
                theSelLangDialog.Show();
            }
        }

        /// <summary>
        /// Creates the about dialog only while theAboutDialog is null, as with the language dialog.
        /// </summary>
        void AboutCineFrameCatcher()
        {

            if (theAboutDialog == null)
            {
                theAboutDialog = new AboutDialog (langValues);
                theAboutDialog.Show();
            }
        }
        #endregion

        #region Events auswerten

        /// <summary>
        /// Lets the user pick the base folder; on OK it stores and saves it, refills the project
        /// list from it and enables frame definition. Cancel leaves all state unchanged.
        /// </summary>
        void FindBaseDirectory()
        {
            DialogResult r = folderBrowserDialogBD.ShowDialog();
            if (r == DialogResult.OK)
            {
                baseDir = folderBrowserDialogBD.SelectedPath;
                TbxBaseDirectory.Text = baseDir;
                theProjParms.SetProjParmS("baseDir", baseDir);
                theProjParms.SaveProjParms();
                FillProjId(baseDir);
                BtnDefineFrame.Enabled = true;
                SetText (" ");
            }
        }
        #endregion

        #region Funktionen to eventHandler

        #region functions object related
        /// <summary>
        /// Creates or completes the folder tree baseDir\PID with FRAMES and VIDEOS below it. An
        /// existing project only gets its missing folders and message 56. A new one gets all three
        /// folders, fresh project parameters, a refilled project list and focus on the project box.
        /// Null or empty input only shows message 93.
        /// </summary>
        public void CreateNewProject(string aNewPID)
        {
            Program.actModule =  "CineFrameCatcher CreateNewProject";

            if (aNewPID == null || aNewPID.Length == 0)
            {
                SetText (langValues.GetM (93));
                aNewPID = "";
            }
            else
            {
                string newPathName;
                // bSl is inserted only when baseDir does not already end with it, so both forms of
                // baseDir give one separator before the id.
                if (baseDir.EndsWith(bSl))
                {
                    newPathName = baseDir + aNewPID;
                }
                else
                {
                    newPathName = baseDir + bSl + aNewPID;
                }

                // A failure to create any folder ends the block with message 57 and the path; the
                // input box is still reset below.
                try
                {
                    if (Directory.Exists(newPathName))
                    {
                        if (!Directory.Exists(newPathName + bSl + "FRAMES"))
                        {
                            Directory.CreateDirectory(newPathName + bSl + "FRAMES");
                        }

                        if (!Directory.Exists(newPathName + bSl + "VIDEOS"))
                        {
                            Directory.CreateDirectory(newPathName + bSl + "VIDEOS");
                        }

                        FillSubDir(aNewPID);
                        SetText(langValues.GetM(56));
                    }
                    else
                    {
                        Directory.CreateDirectory(newPathName);
                        Directory.CreateDirectory(newPathName + bSl + "FRAMES");
                        Directory.CreateDirectory(newPathName + bSl + "VIDEOS");

                        // A new INIProjParms replaces the current one before the project list is
                        // refilled.
                        theProjParms = new INIProjParms();
                        theProjParms.ReadProjParms();
                        SetText(langValues.GetM(58) + " " + newPathName);
                        FillProjId (baseDir);

                        FillSubDir(aNewPID);
                        CbxPID.Select();
                    }
                }
                catch (Exception)
                {
                    SetText(langValues.GetM(57) + " " + newPathName);
                }
                // The new-id field is cleared and locked after every attempt with a non-empty id,
                // failed or not.
                LBLNewPID.ForeColor = Color.LightSteelBlue;
                TBXNewPID.Text = "";
                TBXNewPID.Enabled = false;
                TBXNewPID.ReadOnly = true;
            }
        }

        /// <summary>
        /// Creates the next frame subfolder and makes it current. When subDirPath names a folder,
        /// the new name is the character that follows the folder's first character in alphabet.
        /// When subDirPath ends with bSl, the new name is the count of existing subfolders. The
        /// subfolder list is refilled at the end.
        /// </summary>
        private void NewImageSubDir()
        {
            Program.actModule = "CineFrameCatcher NewImageSubDir";
            string actSubDir = "0";
            string nextSubDir = "0";
            string newDirPath = "";
            int iSlash, iLetter;
            int j = 0;		// Ziffer 0 - 9

            // An empty path defaults to the FRAMES folder with a trailing bSl, which leads to the
            // counting branch below.
            if (subDirPath == null || subDirPath.Length < 1)
            {
                subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl;
            }

            iSlash = subDirPath.LastIndexOf(bSl);
            // True when the path does not end with bSl, i.e. it names a folder.
            if (iSlash < subDirPath.Length - 1)
            {
                if (Directory.Exists(subDirPath))
                {
                    // Only the first character after the last bSl is used, so a folder named 12 is
                    // treated as 1.
                    actSubDir = subDirPath.Substring (iSlash + 1, 1);
                    if (alphabet.Contains(actSubDir))
                    {
                        iLetter = alphabet.IndexOf(actSubDir);
                        if (iLetter > -1)
                        {
                            // Substring(iLetter + 1, 1) throws if actSubDir is the last character of
                            // alphabet.
                            nextSubDir = alphabet.Substring(iLetter + 1, 1);
                            newDirPath = subDirPath.Substring(0, iSlash + 1) + nextSubDir;

                            // If the next folder already exists, nothing is created and subDirPath
                            // stays on the current folder.
                            if (!Directory.Exists(newDirPath))
                            {
                                Directory.CreateDirectory(newDirPath);
                                subDirPath = newDirPath;
                            }
                        }
                        else
                        {
                            SetText(langValues.GetM(92) + actSubDir);
                        }
                    }
                    else
                    {
                        SetText(langValues.GetM(92) + actSubDir);
                    }
                }
                else
                {
                    // A named folder that does not exist yet is created and stays current, with no
                    // step to a next name.
                    Directory.CreateDirectory(subDirPath);
                }
            }
            else
            {
                subDirPath = subDirPath + bSl;
                // The new folder is named after the count of existing subfolders, e.g. "0" or "10".
                j = Directory.GetDirectories(subDirPath).Length;
                nextSubDir = Convert.ToString(j).Trim();
                nextSubDir = nextSubDir.Trim(new char[] { '\0' });
                newDirPath = subDirPath + nextSubDir;
                Directory.CreateDirectory(newDirPath);
                // The counted folder becomes current, so a later call takes the alphabet branch
                // because the path no longer ends with bSl.
                subDirPath = newDirPath;
            }
            FillSubDir(projId);
        }

        /// <summary>
        /// Writes a one-line AviSynth script to VIDEOS that loads the current subfolder's frames as
        /// an image sequence through ImageSource with a printf-style %06d pattern. With projId
        /// ABCD, subDir 0, JPG and 120 files, the pattern is ABCD0%06d.JPG with end = 120 at 18
        /// fps, saved as ABCD_0.avs. An existing script of that name is overwritten.
        /// </summary>
        private void GenerateAVSFile()
        {
            Program.actModule = "CineFrameCatcher GenerateAVSFile";
            // The file pattern and script name below also use the subDir field.
            if (subDirPath == null || subDirPath.Length < 1)
            {
                subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;
            }

            string avsDirPath = baseDir + bSl + projId + bSl + "VIDEOS" + bSl;
            string[] images;
            int imgCount;
            string sCount = "0";
            string actScript = "not specified";
            string actScriptName = " ";

            // Creates VIDEOS if needed, so the writer below has a target folder.
            if (!Directory.Exists(avsDirPath))
            {
                Directory.CreateDirectory(avsDirPath);
            }
            if (Directory.Exists(subDirPath))
            {
                // end counts every file in the folder, not only images of actImgType.
                images = Directory.GetFiles(subDirPath);
                int imgNo = images.GetLength(0);
                if (imgNo < 1)
                {
                    imgCount = 0;
                }
                else
                {
                    imgCount = imgNo;
                }
                sCount = Convert.ToString(imgCount);
                actScript = "ImageSource(" + dQ + subDirPath + bSl + projId 
                    + subDir.Trim() + "%06d." + actImgType.ToUpper()
                    + dQ + ", start = 0, end = " + sCount + ", fps = 18, use_DevIL = false)";
                actScriptName = projId + "_" + subDir  + ".avs";
            }
            else
            {
                // A missing frame folder is reported, and no script is written.
                SetText(langValues.GetM(46) + subDirPath);
                return;
            }

            // The using block disposes the writer, which flushes the line to the file before the
            // message is shown.
            using (StreamWriter sw = new StreamWriter(avsDirPath + actScriptName, false))
            {
                sw.WriteLine(actScript);
            }
            SetText(dQ + actScript + dQ + " in " + dQ + avsDirPath + actScriptName + dQ + langValues.GetC(163));
        }

        #endregion

        #region functions activation controls
        /// <summary>
        /// Hands the combo index to theSerialCOMPorts; the index is -1 when the selection is
        /// cleared.
        /// </summary>
        void CbxCOMPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            theSerialCOMPorts.SetSelectedPort(CbxCOMPorts.SelectedIndex);
        }

        /// <summary>
        /// After either direction handler runs, exactly one of the forward and backward boxes is
        /// checked: unchecking one checks the other with its handler detached. moveType is stored
        /// with the spellings foreward and backWard exactly as written.
        /// </summary>
        void CbxForward_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxForward_CheckedChanged";
            CbxBackward.CheckedChanged -= new EventHandler (CbxBackward_CheckedChanged);
            if (CbxForward.Checked)
            {
                CbxBackward.Checked = false;
                moveType = "foreward";
            }
            else
            {
                CbxBackward.Checked = true;
                moveType = "backWard";
            }
            theProjParms.SetProjParmS("moveType", moveType);
            CbxBackward.CheckedChanged += new EventHandler (CbxBackward_CheckedChanged);
        }

        /// <summary>
        /// Mirror of the forward handler.
        /// </summary>
        void CbxBackward_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxBackward_CheckedChanged";
            CbxForward.CheckedChanged -= new EventHandler (CbxForward_CheckedChanged);
            if (CbxBackward.Checked)
            {
                CbxForward.Checked = false;
                moveType = "backWard";
            }
            else
            {
                CbxForward.Checked = true;
                moveType = "foreward";
            }
            theProjParms.SetProjParmS("moveType", moveType);
            CbxForward.CheckedChanged += new EventHandler (CbxForward_CheckedChanged);
        }

        /// <summary>
        /// Checking a step-mode box clears the other two with their handlers detached. Unchecking
        /// leaves no box checked and stepTypeS unchanged. Only this handler writes stepType to the
        /// project parameters; the half and full step handlers set stepTypeS alone.
        /// </summary>
        void CbxMicroSteps_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxMicroSteps_CheckedChanged";
            CbxFullstep.CheckedChanged -= new EventHandler (CbxFullstep_CheckedChanged);
            CbxHalfstep.CheckedChanged -= new EventHandler (CbxHalfstep_CheckedChanged);
            if (CbxMicroSteps.Checked)
            {
                stepTypeS = "microSteps";
                theProjParms.SetProjParmS("stepType", stepTypeS);
                CbxFullstep.Checked = false;
                CbxHalfstep.Checked = false;
            }
            CbxFullstep.CheckedChanged += new EventHandler (CbxFullstep_CheckedChanged);
            CbxHalfstep.CheckedChanged += new EventHandler (CbxHalfstep_CheckedChanged);
        }

        /// <summary>
        /// Same pattern as the microstep handler for halfstep, setting only stepTypeS.
        /// </summary>
        void CbxHalfstep_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxHalfstep_CheckedChanged";
            CbxFullstep.CheckedChanged -= new EventHandler (CbxFullstep_CheckedChanged);
            CbxMicroSteps.CheckedChanged -= new EventHandler(CbxMicroSteps_CheckedChanged);
            if (CbxHalfstep.Checked)
            {
                stepTypeS = "halfstep";
                CbxMicroSteps.Checked = false;
                CbxFullstep.Checked = false;
            }
            CbxFullstep.CheckedChanged += new EventHandler(CbxFullstep_CheckedChanged);
            CbxMicroSteps.CheckedChanged += new EventHandler(CbxMicroSteps_CheckedChanged);
        }

        /// <summary>
        /// Same pattern as the microstep handler for fullstep, setting only stepTypeS.
        /// </summary>
        void CbxFullstep_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxFullstep_CheckedChanged";
            CbxHalfstep.CheckedChanged -= new EventHandler (CbxHalfstep_CheckedChanged);
            CbxMicroSteps.CheckedChanged -= new EventHandler (CbxMicroSteps_CheckedChanged);
            if (CbxFullstep.Checked)
            {
                stepTypeS = "fullstep";
                CbxMicroSteps.Checked = false;
                CbxHalfstep.Checked = false;
            }
            CbxMicroSteps.CheckedChanged += new EventHandler (CbxMicroSteps_CheckedChanged);
            CbxHalfstep.CheckedChanged += new EventHandler (CbxHalfstep_CheckedChanged);
        }
        #endregion

         #region VideoSourcePlayer functions
         /// <summary>
         /// Lists the DirectShow video input devices and preselects the saved device and capture
         /// size in Accord's VideoCaptureDeviceForm. After OK it stores the chosen moniker, device
         /// name and size in the project parameters, sizes the frame-definition box, then starts
         /// the grabber and the camera. Cancel shows message 24 and changes no device.
         /// </summary>
         void SelectDevice()
        {
            Program.actModule =  "CineFrameCatcher SelectDevice ";
            movieType = theProjParms.GetProjParmS("movieType");
            Accord.Video.DirectShow.VideoCaptureDeviceForm form = new Accord.Video.DirectShow.VideoCaptureDeviceForm();
            Accord.Video.DirectShow.VideoCaptureDevice actDevice;

            int intPos1 = 0, intPos2 = 0, intPos3 = 0,
                captureWidth = 0, captureHeight = 0;
            string[] filterMoniker;
            string[] filterName;
            string selDevice = "";
            string devMoniker = "";
            int filterCount = 0;

            BtnReset.Enabled = true;

        
            // session 0 enumerate active deviceName

            FilterInfoCollection theVideoCaptDevices = new FilterInfoCollection (FilterCategory.VideoInputDevice);
            // Names and monikers are copied into parallel arrays, so a moniker found at index i
            // gives its display name at the same index.
            filterCount = theVideoCaptDevices.Count;
            filterMoniker = new string[filterCount];
            filterName = new string[filterCount];


            for (int i = 0; i < filterCount; i++)
            {
                filterName [i] = theVideoCaptDevices [i].Name;
                filterMoniker [i] = theVideoCaptDevices [i].MonikerString;
            }

            // The saved captureSize is expected in the Size.ToString form, e.g. {Width=640,
            // Height=480}, which this method stores after a successful dialog.
            actCaptureSizeS = theProjParms.GetProjParmS ("captureSize");
            VideoFrames.SetFilmType (movieType);

            #region 0.3. find last selected device and captureSize
            if (filterCount > 0)
            {
                devMoniker = theProjParms.GetProjParmS ("devMoniker");
                selDevice = theProjParms.GetProjParmS ("selDevice");

                // With neither a saved moniker nor a saved name, the dialog opens without
                // preselection and the capture size is not parsed.
                if (devMoniker.Length < 1 && selDevice.Length < 1)
                {
                    selDevice = "";
                    devMoniker = "";
                }
                else
                {
                    for (int i = 0; i < filterCount; i++)
                    {
                        if (filterMoniker [i] == devMoniker)
                        {
                            selDevice = filterName [i];
                            actDevice = new Accord.Video.DirectShow.VideoCaptureDevice (devMoniker);
                            Accord.Video.DirectShow.VideoCapabilities[] videoCapabilities = new Accord.Video.DirectShow.VideoCapabilities[5];
                            int arrayLen = videoCapabilities.Length;
                        }
                    }

                    // For {Width=640, Height=480} the first = is at 6 and the comma at 10, so
                    // width is Substring(7, 3) = 640. The last = is at 18 and the text is 23 long,
                    // so height is Substring(19, 23 - 2 - 18 = 3) = 480, which counts the
                    // characters between that = and the closing brace. Text in another form makes
                    // Substring or Convert.ToInt32 throw.
                    intPos1 = actCaptureSizeS.IndexOf ("=");	// index 6
                    intPos2 = actCaptureSizeS.LastIndexOf ("=");
                    intPos3 = actCaptureSizeS.LastIndexOf (",");
                    captureWidth = Convert.ToInt32 (actCaptureSizeS.Substring (intPos1 + 1, intPos3 - intPos1 - 1));
                    captureHeight = Convert.ToInt32 (actCaptureSizeS.Substring (intPos2 + 1, actCaptureSizeS.Length - 2 - intPos2));
                    captureSize = new Size (captureWidth, captureHeight);
                    captureRect = new Rectangle (0, 0, captureWidth, captureHeight);
                    VideoFrames.SetCaptureSize (captureSize);
                    // Preselects the saved size and device in the dialog.
                    form.CaptureSize = captureSize;
                    form.VideoDeviceMoniker = devMoniker;
                }
            }
            else
            {
            }
            #endregion

            form.StartPosition = FormStartPosition.CenterParent;
            // &c markers are removed from the combined message before it is shown.
            msgText = langValues.GetM(82) + dQ + langValues.GetC(172) + dQ + langValues.GetM(83);
            msgText = msgText.Replace("&c", "");
            SetText (msgText);
            DialogResult result = DialogResult.None;
            Program.actModule =  "CineFrameCatcher 1311";
            // ShowDialog blocks until the user closes the device form.
            result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                devMoniker = form.VideoDeviceMoniker;
                // The size the user picked is parsed with the same positions as above.
                actCaptureSizeS = form.CaptureSize.ToString();
                intPos1 = actCaptureSizeS.IndexOf ("=");	// index 6
                intPos2 = actCaptureSizeS.LastIndexOf ("=");
                intPos3 = actCaptureSizeS.LastIndexOf (",");
                captureWidth = Convert.ToInt32 (actCaptureSizeS.Substring (intPos1 + 1, intPos3 - intPos1 - 1));
                captureHeight = Convert.ToInt32 (actCaptureSizeS.Substring (intPos2 + 1, actCaptureSizeS.Length - 2 - intPos2));

                // selDevice required for EL form text
                for (int i = 0; i < filterCount; i++)
                {
                    // With no matching moniker, actVideoCaptureDevice and the saved device
                    // parameters keep their earlier values.
                    if (filterMoniker [i] == devMoniker)
                    {
                        selDevice = filterName [i];
                        actDevice = new Accord.Video.DirectShow.VideoCaptureDevice (devMoniker);
                        actVideoCaptureDevice = actDevice;
                        theProjParms.SetProjParmS ("devMoniker", devMoniker);
                        theProjParms.SetProjParmS ("selDevice", selDevice);
                        TbxSelectedDevice.Text = selDevice;
                    }
                }

                // Frame Definition captureSize

                VideoFrames.SetCaptureSize (form.CaptureSize);
                captureSize = new Size (captureWidth, captureHeight);
                VideoFrames.SetDefinitionBoxSize (picBoxSize, captureSize);

                // log values
                if (loggingEnabled)
                {
                    LogFile.WriteLogRecord (langValues.GetC (81) + actCaptureSizeS);
                }
                theProjParms.SetProjParmS ("captureSize", actCaptureSizeS);
                if (loggingEnabled)
                {
                    LogFile.WriteLogRecord (langValues.GetC (81) + actCaptureSizeS);
                }
                // Shows the size as 640 x 480 using the same substring positions.
                TbxVideoRes.Text = actCaptureSizeS.Substring (intPos1 + 1, intPos3 - intPos1 - 1)
                          + " x " + actCaptureSizeS.Substring (intPos2 + 1, actCaptureSizeS.Length - 2 - intPos2);

                // Width and height are also stored as separate integer parameters besides the
                // captureSize text.
                theProjParms.SetProjParmI("imageWidth", captureWidth);
                theProjParms.SetProjParmI("imageHeight", captureHeight);

                // start camera

                SetText(langValues.GetM(75));
                TbxMessages.Text = "";
                // cameraStatus is assigned only when StartVideoGrabber succeeds; otherwise it
                // keeps its earlier value.
                bool videoAdded = StartVideoGrabber (actVideoCaptureDevice);
                if (videoAdded)
                {
                    // Waits one second on the UI thread between adding the grabber and starting
                    // the camera.
                    System.Threading.Thread.Sleep(1000);
                    cameraStatus = theVideoGrabber.StartCamera();
                }
                if (cameraStatus)
                {
                    // Reads the film type back from the checkboxes. If several are checked the
                    // last matching one wins, and with none checked movieType keeps the saved
                    // value.
                    if (CbxN8.Checked)
                    {
                        movieType = validMovieTypes [0];
                    }
                    if (CbxS8.Checked)
                    {
                        movieType = validMovieTypes [1];
                    }
                    if (Cbx95.Checked)
                    {
                        movieType = validMovieTypes [2];
                    }
                    if (Cbx16.Checked)
                    {
                        movieType = validMovieTypes [3];
                    }
                }
                else
                {
                    SetText(langValues.GetM(24) + deviceMoniker);
                }
            }
            else
            {
                SetText(langValues.GetM(24));
            }
        }
        #endregion

        /// <summary>
        /// Ends the program through TerminateProgram.
        /// </summary>
        public void BtnExit_Click(object sender, EventArgs e)
        {
            TerminateProgram();
        }

        /// <summary>
        /// Returns the number of the next frame to capture in aSubDir, one more than the number in
        /// the last sorted file name, and sets subDir, subDirPath, startFrameI and startFrame. On
        /// success it saves subDir and the six-digit startFrame and shows it in TbxStartFrameNo,
        /// and an empty folder saves 0. A missing folder returns 0 with message 21 and leaves
        /// startFrameI as it was.
        /// </summary>
        public int FindStartFrame(string aSubDir)
        {
            Program.actModule =  "CineFrameCatcher FindStartFrame";
            bool error = false;
            string[] filesInDir;
            string imgFileName;
            string actFrameNo;
            int retVal = 0;

            subDir = aSubDir;
            subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;
            SetText ("");

            if (Directory.Exists(subDirPath))
            {
                filesInDir = Directory.GetFiles(subDirPath);
                int fCount = filesInDir.GetLength (0);

                // Array.Sort orders the names so that, with one shared prefix and six-digit zero
                // padding, the highest frame number comes last.
                Array.Sort(filesInDir);
                startFrameI = fCount;

                if (fCount < 1)
                {
                    startFrameI = 0;
                    startFrame = Convert.ToString(startFrameI);
                }
                else
                {
                    // startFrameI holds the file count here, so index count - 1 is the last sorted
                    // name.
                    imgFileName = filesInDir [startFrameI - 1];
                    SetText(imgFileName);
                    int p1 = imgFileName.LastIndexOf (bSl);
                    int p2 = imgFileName.Length;
                    // A valid frame file name after the last backslash is 15 characters, counting
                    // the backslash as 16. That is the projId and subDir prefix, a 6-digit number
                    // and a 4-character extension such as ".JPG", which only works for a
                    // 4-character projId. Any other length is reported and the start frame falls
                    // back to 0.
                    if ((p2 - p1) != 16)
                    {
                        error = true;
                        SetText (langValues.GetM(84));
                    }
                    else
                    {
                        int p3 = imgFileName.LastIndexOf (".");
                        // Skips bSl and the five prefix characters and takes the six digits before
                        // the dot: ABCD0000041.JPG gives 000041, so the next frame is 42.
                        actFrameNo = imgFileName.Substring (p1 + 6, (p3 - p1 - 6));
                        startFrameI = Convert.ToInt32 (actFrameNo) + 1;
                        retVal = startFrameI;
                        // Pads to six digits: 000000 plus 42 is 00000042, and its last six
                        // characters give 000042.
                        startFrame = "000000" + Convert.ToString(startFrameI);
                        startFrame = startFrame.Substring(startFrame.Length-6);
                        int q1 = imgFileName.LastIndexOf (bSl);
                        // actFileName is built only for the message; no file is opened.
                        string actFileName = projId + subDir + startFrame + "." + actImgType.ToUpper ();
                        startURL = subDirPath + bSl;
                        SetText("Start File = "+ startURL + bSl + actFileName);
                        error = false;
                    }
                }

                // A bad name length saves nothing, leaves the text box alone, sets the start frame
                // to 000000 and returns 0.
                if (error)
                {
                    retVal = 0;
                    startFrameI = 0;
                    startFrame = "000000" + Convert.ToString(startFrameI);
                    startFrame = startFrame.Substring(startFrame.Length-6);
                }
                else
                {
                    theProjParms.SetProjParmS("subDir", subDir);
                    theProjParms.SetProjParmS("startFrame", startFrame);
                    theProjParms.SaveProjParms();
                    TbxStartFrameNo.Text = startFrame;
                }
            }
            else
            {
                msgText = langValues.GetM(21).Trim() + " = " + subDirPath;
                SetText(msgText);
                retVal = 0;
            }
            
            return retVal;
        }

        /// <summary>
        /// Asks Program for an update status; an empty string shows message 19, anything else
        /// message 20 followed by the status.
        /// </summary>
        void TestForUpdate()
        {
            string updStatus = Program.TestForUpdateToolStripMenuItem();
            if (updStatus.Length < 1)
            {
                msgText = langValues.GetM(19);
            }
            else
            {
                msgText = langValues.GetM(20) + updStatus;
            }
            SetText (msgText);
        }

        /// <summary>
        /// Unlike the sharpen box, the flip setting is followed at once by SaveProjParms.
        /// </summary>
        void CbxFlipImg_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxFlipImg.Checked)
            {
                flipImg = true;
            }
            else
            {
                flipImg = false;
            }
            theProjParms.SetProjParmB("flipImage", flipImg);
            theProjParms.SaveProjParms();
        }

        /// <summary>
        /// StepRocker and Arduino form a pair: unchecking one checks the other with its handler
        /// detached. Checking StepRocker stores boardType StepRocker, and checking Arduino stores
        /// no board type. Every change calls SaveProjParms.
        /// </summary>
        void CbxStepRocker_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxStepRocker_CheckedChanged";
            CbxArduino.CheckedChanged -= new EventHandler (CbxArduino_CheckedChanged);
            if (CbxStepRocker.Checked)
            {
                CbxArduino.Checked = false;
                theProjParms.SetProjParmS("boardType", "StepRocker");
            }
            else
            {
                CbxArduino.Checked = true;
            }
            theProjParms.SaveProjParms();
            CbxArduino.CheckedChanged += new EventHandler (CbxArduino_CheckedChanged);
        }

        /// <summary>
        /// Mirror of the StepRocker handler. Its else branch writes the StepRocker board type
        /// itself, because that handler is detached while the box is checked here.
        /// </summary>
        void CbxArduino_CheckedChanged(object sender, EventArgs e)
        {
            Program.actModule =  "CineFrameCatcher CbxArduino_CheckedChanged";
            CbxStepRocker.CheckedChanged -= new EventHandler (CbxStepRocker_CheckedChanged);
            if (CbxArduino.Checked)
            {
                CbxStepRocker.Checked = false;
            }
            else
            {
                CbxStepRocker.Checked = true;
                theProjParms.SetProjParmS("boardType", "StepRocker");
            }
            theProjParms.SaveProjParms();
            CbxStepRocker.CheckedChanged += new EventHandler (CbxStepRocker_CheckedChanged);
        }
        #endregion

        #region functions used only in CineFrameCatcher
        /// <summary>
        /// Moves focus to the find-start-frame button.
        /// </summary>
        public void SelectFindStartFrame()
        {
            BtnFindStartFrame.Select();
        }
        #endregion

        #region functions used within other classes
        /// <summary>
        /// Static, so other classes can show an OK-only box whose caption starts with the program
        /// name and theVersion; the result is not used.
        /// </summary>
        public static void ShowMessageBox(string aString, string aCaption)
        {
            // Displays a MessageBox using OK.
            string message = aString,
                caption = "CineFrameCatcher " + theVersion + " - " + aCaption;
            MessageBoxButtons buttons = MessageBoxButtons.OK;

            DialogResult result;

            // Displays the MessageBox.
            result = MessageBox.Show(
            message,
            caption,
            buttons);
            if (result == DialogResult.OK)
            {
            }
        }

        /// <summary>
        /// Shows a status message and logs it when logging is on. Called from a non-UI thread, it
        /// calls itself again through Invoke, which waits until the UI thread has set the text. Any
        /// exception is swallowed, for example one from Invoke on a disposed form, so callers never
        /// see it fail.
        /// </summary>
        public void SetText(string aMsgText)
        {
            try
            {
                if (TbxMessages.InvokeRequired)
                {
                    SetTextDelegate s = new SetTextDelegate(SetText);
                    this.Invoke(s, new object[] {aMsgText});
                }
                else
                {
                    TbxMessages.Text = aMsgText;
                    if (loggingEnabled)
                    {
                        LogFile.WriteLogRecord(aMsgText);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread like SetText, but has no catch. stabilizeImg becomes true for
        /// any text longer than three characters or containing true; off gives false and active
        /// gives true.
        /// </summary>
        public void SetLabelStabil(string aLBLText)
        {
            if (lblStabilisation.InvokeRequired)
            {
                SetLabelStabilDelegate s = new SetLabelStabilDelegate(SetLabelStabil);
                this.Invoke(s, new object[] { aLBLText });
            }
            else
            {
                lblStabilisation.Text = aLBLText;
                if (aLBLText.Length > 3 || aLBLText.Contains ("true"))
                {
                    stabilizeImg = true;
                }
                else
                {
                    stabilizeImg = false;
                }
            }
        }
        /// <summary>
        /// Marshals to the UI thread like SetText, shows moveCount in TbxNFrames and sets the
        /// transport buttons; the stop button ends up disabled in both cases.
        /// </summary>
        public void SetTransportStatus(bool aTransStatus)
        {
            if (TbxNFrames.InvokeRequired)
            {
                SetTransportStatusDelegate t = new SetTransportStatusDelegate(SetTransportStatus);
                this.Invoke(t, new object[] { aTransStatus });
            }
            else
            {
                TbxNFrames.Text = moveCount;
                // true: the transport may be started here; false: it may not (the frame catcher
                // moves the film).
                if (aTransStatus)
                {
                    BtnStopTransport.Enabled = false;
                    BtnStartTransport.Enabled = true;
                }
                else
                {
                    BtnStopTransport.Enabled = false;
                    BtnStartTransport.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Switches to the project chosen in CbxPID. actPID is the id saved in the INI parameters
        /// before the switch, and projParmString is a snapshot of the current settings taken before
        /// theProjParms is replaced.
        /// </summary>
        void CbxPID_SelectedIndexChanged(object sender, EventArgs e)
        {
            string actPID = theINIParms.GetINIParmS("projId");
            string projParmString = theProjParms.GetProjParmString();
            projId = CbxPID.Text;

            iniFileProj = baseDir + bSl + projId + bSl + "INIProjFile.txt";

            // A project without INIProjFile.txt gets fresh parameters, and when it differs from
            // the previous project the snapshot is copied in so its settings carry over.
            if (!File.Exists(iniFileProj))
            {
                theProjParms = new INIProjParms();
                theProjParms.ReadProjParms();
                if (projId != actPID)
                {
                    theProjParms.SetProjParmString(projParmString);
                }
            }
            else if (projId != actPID)
            {
                // A project with its own INI file reads it, after the one left is saved.
                theProjParms.SaveProjParms();
                theProjParms = new INIProjParms();
                theProjParms.ReadProjParms();
                InitializeProjFields(baseDir, theProjParms, projId);
            }
            // Records the new id, rebuilds subDirPath with the unchanged subDir field, refills the
            // folder list and recomputes the start frame; message 135 appears only when the
            // project actually changed.
            theINIParms.SetINIParmS ("projId", projId);
            subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;
            FillSubDir(projId);
            BtnFindStartFrame_Click(this, null);
            if (projId != actPID)
            {
                SetText (langValues.GetM(135));
            }
        }

        #endregion
    }
}
