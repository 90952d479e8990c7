using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Drawing;
using Accord.Video.DirectShow;
using Accord.Video;



namespace CineFrameCatcher
{
	public partial class CineFrameCatcher : Form
	{


        //  select Normal 8
        private void CbxN8_CheckedChanged(object sender, EventArgs e)

		{
			// Only ticking acts. Unticking the current type leaves movieType and the stored
			// parameter unchanged.
			if (CbxN8.Checked)
			{
				movieTypeIndex = 0;
				movieType = validMovieTypes[movieTypeIndex];
				theProjParms.SetProjParmS("movieType", movieType);
				// Handlers of the other film types are detached while they are unticked, so their
				// CheckedChanged runs no code and only this handler sets movieType. They are
				// reattached afterwards so that exactly one type stays selected.
				CbxS8.CheckedChanged  -= new EventHandler(CbxS8_CheckedChanged);
				Cbx95.CheckedChanged  -= new EventHandler(Cbx95_CheckedChanged);
				Cbx16.CheckedChanged  -= new EventHandler( Cbx16_CheckedChanged );
				CbxS8.Checked = false;
				Cbx95.Checked = false;
				Cbx16.Checked = false;
				CbxS8.CheckedChanged += new EventHandler(CbxS8_CheckedChanged);
				Cbx95.CheckedChanged += new EventHandler( Cbx95_CheckedChanged );
				Cbx16.CheckedChanged += new EventHandler(Cbx16_CheckedChanged);
			}
		}


        // select Super 8
		private void CbxS8_CheckedChanged(object sender, EventArgs e)

		{
			if (CbxS8.Checked)
			{
				movieTypeIndex = 1;
				movieType = validMovieTypes[movieTypeIndex];
				theProjParms.SetProjParmS("movieType", movieType);
				CbxN8.CheckedChanged  -= new EventHandler(CbxN8_CheckedChanged);
				Cbx95.CheckedChanged  -= new EventHandler(Cbx95_CheckedChanged);
				Cbx16.CheckedChanged  -= new EventHandler( Cbx16_CheckedChanged );
				CbxN8.Checked = false;
				Cbx95.Checked = false;
				Cbx16.Checked = false;
				CbxN8.CheckedChanged += new EventHandler(CbxN8_CheckedChanged);
				Cbx95.CheckedChanged += new EventHandler( Cbx95_CheckedChanged );
				Cbx16.CheckedChanged += new EventHandler(Cbx16_CheckedChanged);
			}
		}


        // select 9,5 mm
        private void Cbx95_CheckedChanged(object sender, EventArgs e)

		{
			if (Cbx95.Checked)
			{
				movieTypeIndex = 2;
				movieType = validMovieTypes[movieTypeIndex];
				theProjParms.SetProjParmS("movieType", movieType);
				CbxN8.CheckedChanged  -= new EventHandler(CbxN8_CheckedChanged);
				CbxS8.CheckedChanged  -= new EventHandler(CbxS8_CheckedChanged);
				Cbx16.CheckedChanged  -= new EventHandler( Cbx16_CheckedChanged );
				CbxN8.Checked = false;
				CbxS8.Checked = false;
				Cbx16.Checked = false;
				CbxN8.CheckedChanged += new EventHandler(CbxN8_CheckedChanged );
				CbxS8.CheckedChanged += new EventHandler(CbxS8_CheckedChanged );
				Cbx16.CheckedChanged += new EventHandler( Cbx16_CheckedChanged );
			}
		}

        // select 16mm
		private void Cbx16_CheckedChanged(object sender, EventArgs e)
		{
			if (Cbx16.Checked)
			{
				movieTypeIndex = 3;
				movieType = validMovieTypes[movieTypeIndex];
				theProjParms.SetProjParmS("movieType", movieType);
				CbxN8.CheckedChanged  -= new EventHandler(CbxN8_CheckedChanged );
				CbxS8.CheckedChanged  -= new EventHandler( CbxS8_CheckedChanged );
				Cbx95.CheckedChanged  -= new EventHandler(Cbx95_CheckedChanged);
				CbxN8.Checked = false;
				CbxS8.Checked = false;
				Cbx95.Checked = false;
				CbxN8.CheckedChanged += new EventHandler( CbxN8_CheckedChanged );
				CbxS8.CheckedChanged += new EventHandler( CbxS8_CheckedChanged );
				Cbx95.CheckedChanged += new EventHandler(Cbx95_CheckedChanged);
			}
		}

        // select PNG as image type / encoding
        private void CbxPNG_CheckedChanged(object sender, EventArgs e)

		{
			if (CbxPNG.Checked)
			{
				imgTypeIndex = 1;
				actImgType = validImgTypes[imgTypeIndex];
				theProjParms.SetProjParmS("imgType", actImgType);
				// PNG and JPG exclude each other. The other box is unticked with its handler
				// detached, so only this handler stores imgType.
				CbxJPG.CheckedChanged -= new EventHandler(CbxJPG_CheckedChanged);
				CbxJPG.Checked = false;
				CbxJPG.CheckedChanged += new EventHandler(CbxJPG_CheckedChanged);
			}
		}

        // select JPG as image type / encoding
        private void CbxJPG_CheckedChanged(object sender, EventArgs e)

		{
			if (CbxJPG.Checked)
			{
				imgTypeIndex = 0;
				actImgType = validImgTypes[imgTypeIndex];
				theProjParms.SetProjParmS("imgType", actImgType);
				CbxPNG.CheckedChanged -= new EventHandler(CbxPNG_CheckedChanged);
				CbxPNG.Checked = false;
				CbxPNG.CheckedChanged += new EventHandler(CbxPNG_CheckedChanged);
			}
		}



        /// <summary>
        /// fill the list of available Com Ports
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFindCOM_Click(object sender, EventArgs e)
		{
			FillComPorts();
		} // end of FindCOM_Click



        // //////////////////////////////////////////////////////////////////////
        // FindStartFrame scans the subDir directory for image files of the defined
        // type and finds the first , same named, but with any number  after  "ProjID_00000"
        // ------------------------------------------------------------------------
        public void BtnFindStartFrame_Click(object sender, EventArgs e)
		{
			string val = "";
			int retVal = 0;
			SetText(" ");
			subDir = CbxSubdirs.Text;
			if (projId.Length == 0) {  projId = CbxPID.Text; }
			// Subdir names must be exactly one character, because the frame file names and
			// FindStartFrame reserve a single character for them. Anything else falls back to "0".
			if (subDir.Length < 1 || subDir.Length > 1) {
				subDir = "0";
				SetText(langValues.GetM(98));
			}
			
			retVal = FindStartFrame(subDir);

			// Detached so that writing the found value back does not run the TextChanged handler
			// again.
			TbxStartFrameNo.TextChanged -= TbxStartFrameNo_TextChanged;
			val = System.Convert.ToString(retVal);
			theProjParms.SetProjParmS("startFrame", val);
			TbxStartFrameNo.Text = val.Trim();
			TbxStartFrameNo.TextChanged += TbxStartFrameNo_TextChanged;
		} // end of FindStarFrame_Click
        


        //  FindStartFrame action responds to theFrameDefiner to strat
        //  subDIr and frameCount is resetted after this action
        public void UpdateStartFrame()
		{
			startFrameI = FindStartFrame(subDir);
			frameCount = TbxFrameCount.Text.Trim();
			// Throws unless the frame count box holds a plain integer.
			frameCountI = System.Convert.ToInt32(frameCount);
		}



        // ////////////////////////////////////////////////////////////////////////////
        // user input test routine support
        // ////////////////////////////////////
        public void BtnSelectDevice_Click(object sender, EventArgs e)
		{
			SetText(langValues.GetM(75));
			StartSelectDevice();
		} // end BtnSelectDevice_Click()

        /// <summary>
        /// runs the device selection and shows a short progress bar afterwards
        /// </summary>
		public void StartSelectDevice() 
		{
			int i;
			SelectDevice();
			BtnStartTransport.Enabled = true;
			BtnArduinoMC.Enabled = true;
			actInstance.BtnStartTransport.Text = langValues.GetC(211);
			this.BringToFront();
			this.Validate();
			// visualize for 8 seconds
			i = 80;

			this.PGBar.Visible = true;
			// 80 steps of 100 ms give the 8 seconds. This runs on the UI thread, so the form
			// handles no other events meanwhile.
			while (i > 0)
			{
				PGBar.Value = i;
				System.Threading.Thread.Sleep(100);

				i = i - 1;
			} // end (while)
			PGBar.Visible = false;

			// invoke frame definition frame size dialog
			BtnDefineFrame.Text = langValues.GetC(126);
			BtnDefineFrame.Enabled = true;
			BtnDefineFrame.Select();
		} // end StartSelectDevice

        // ////////////////////////////////////////////////////////////////////////////
        // user input test routine support
        // ////////////////////////////////////
        ///
        /// <summary>
        /// BtnDefineFrame_click
        /// decouples theFrameDEfiner via picBoxSize with a defaut value
        /// </summary>
        private void BtnDefineFrame_Click(object sender, EventArgs e)
		{
			movieType = theProjParms.GetProjParmS("movieType");
			System.Drawing.Point pLoc = new System.Drawing.Point(Location.X + Width + 5, Location.Y);
			TbxMessages.Text = "";

			// check for older Disposal actions
			CineFilmFrame.DisposeImages();
			if (theFrameDefiner == null)
			{
				theFrameDefiner = new FrameDefiner(picBoxSize, movieType, pLoc);
				theFrameDefiner.Show();
			}
			else {
				// Any running frame catcher is disposed before a new FrameDefiner is built. A new
				// definer is created on every click.
				if (theFrameCatcher != null) { theFrameCatcher.Dispose(); 
					theFrameCatcher = null;
				}
				theFrameDefiner = new FrameDefiner(picBoxSize, movieType, pLoc);
				theFrameDefiner.Show();
				theFrameDefiner.BringToFront();
			} // end frameDefiner check
		} // end DefineFrame_Click

        /// <summary>
        /// handles the change of subdir with CbxSubdirs action
        /// changes new dir value to registry parameter store of INI file
        /// </summary>
		private void CbxSubdirs_SelectedIndexChanged(object sender, EventArgs e)
		{
			int actIndex = CbxSubdirs.SelectedIndex;
			changeSubDir(CbxSubdirs.Text);
		}

		private void changeSubDir(String subDirText)
        {
			try
			{
				theProjParms.SetProjParmS("subDir", subDirText);
				subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDirText;
				// The start frame is recomputed for the new subdir before the INI parameters are
				// saved.
				BtnFindStartFrame_Click(this, null);
				theINIParms.SaveINIParms();
				SetText(langValues.GetC(73) + " " + langValues.GetC(143) + " : " + subDirPath);
			} catch (Exception)
            {
				SetText(langValues.GetM(9));
			} // end try catch
		}


        // select a language for all texts
        private void SelectLanguage()
		{
			TbxMessages.Text = "";
			if (theSelLangDialog == null)
			{
				theSelLangDialog = new SelectLangDialog();
				theSelLangDialog.Show();
			} // 
		} // end selectLanguage

        // help about
        private void AboutCineFrameCatcher()
		{
			if (theAboutDialog == null)
			{
				theAboutDialog = new AboutDialog(langValues);
				theAboutDialog.Show();
			} // 
		} // end about
        // ////////////////////////////////

        //////////////////////////////////////////////

        /// <summary>
        /// handles find a BaseDirectory action
        /// </summary>
        private void FindBaseDirectory() {
			DialogResult result = folderBrowserDialogBD.ShowDialog();
			if (result == DialogResult.OK)
			{
				baseDir = folderBrowserDialogBD.SelectedPath;
				TbxBaseDirectory.Text = baseDir;
				theProjParms.SetProjParmS("baseDir", baseDir);
				theProjParms.SaveProjParms();
				FillProjId(baseDir);
				SetText( " ");
			}

		} // end of FindBaseDirectory




        // /////////////////////////////////////////


        /// <summary>
        /// Perform all actions whenever a new project is to be defined    LBLNewPID
        /// </summary>
        public void CreateNewProject(String aNewPID)

		{ if (aNewPID == null || aNewPID.Length == 0) {
				SetText(langValues.GetM(93));
				aNewPID = "";
			} else
			{
				string newPathName;

				// if project base directory doesn't end with the backslash character the backslash is appended for building the path string.
				if (baseDir.EndsWith(bSl)) { newPathName = baseDir + aNewPID; } else { newPathName = baseDir + bSl + aNewPID; }

				try
				{
					// For an existing project only the missing FRAMES and VIDEOS folders are
					// added. Existing folders and parameters are kept.
					if (System.IO.Directory.Exists(newPathName))
					{
						// create frame and video directory within the new projekt base directory

						if (System.IO.Directory.Exists(newPathName + bSl + "FRAMES") == false) System.IO.Directory.CreateDirectory(newPathName + bSl + "FRAMES");
						if (System.IO.Directory.Exists(newPathName + bSl + "VIDEOS") == false) System.IO.Directory.CreateDirectory(newPathName + bSl + "VIDEOS");

						FillSubDir(aNewPID);
						SetText(langValues.GetM(56));
					}
					else
					{
						System.IO.Directory.CreateDirectory(newPathName);
						// create frame and video directory within the new projekt base directory

						System.IO.Directory.CreateDirectory(newPathName + bSl + "FRAMES");
						System.IO.Directory.CreateDirectory(newPathName + bSl + "VIDEOS");

						// The current project's changes are saved before its parameters are read
						// afresh, so none of them is lost.
						theProjParms.SaveProjParms();
						theProjParms = new INIProjParms();
						theProjParms.ReadProjParms();                                 // section
						SetText(langValues.GetM(58) + " " + newPathName);
						FillProjId(baseDir);
						FillSubDir(aNewPID);
						CbxPID.Select();
					} // end if - else
				}

				catch (Exception)
				{
					SetText(langValues.GetM(57) + " " + newPathName);
				} // end try catch
				// The new-PID entry is locked after every attempt, whether it succeeded or failed.
				LBLNewPID.ForeColor = Color.LightSteelBlue;
				TBXNewPID.Text = "";
				TBXNewPID.Enabled = false;
				TBXNewPID.ReadOnly = true;
			}
		} // end CreateNewProject



        // //////////////////////////////////

        /// <summary>
        /// create a new subdir and forwards to the existing handling routine
        /// precondition is a defined baseDir, projID and subDIr names - the entries need to match the file structure on your disc
        /// </summary>
		private void NewImageSubDir()
		{
			string subDir = "0";
			string nextSubDir = "0";
			string actDir = "";
			int l;
			int ux;
			int i = 0;
			if (subDirPath == null || subDirPath.Length < 1)
			{
				subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl;
			} // end path is defined

			// If the path ends with a separator, no subdir is selected and a numbered one is
			// created. Otherwise the single character after the last separator is looked up in
			// alphabet, and the directory for the next letter is created.
			l = subDirPath.LastIndexOf(bSl);

			// select subDir is not the last element of the highlighted subDirPath
			if (l < (subDirPath.Length - 1))
			{
				if (Directory.Exists(subDirPath))
				{
					// Subdir names are one character, so only that one character is read.
					subDir = subDirPath.Substring(l + 1, 1);

					if (alphabet.Contains(subDir))
					{
						ux = alphabet.IndexOf(subDir);
						if (ux > -1) {
							// get the next alphabet element
							nextSubDir = alphabet.Substring(ux + 1, 1);
							actDir = subDirPath.Substring(0, l + 1) + nextSubDir;

							// An existing next-letter directory is not recreated, and subDirPath
							// then stays on the current one.
							if (!Directory.Exists(actDir))
							{
								Directory.CreateDirectory(actDir);
								subDirPath = actDir;
							}
						} else { SetText(langValues.GetM(92) +  subDir); } // end if - if directory wasn't found
					} else {
						// show alphabet wasn't detected as valid sequence.
						SetText(langValues.GetM(92) +  subDir);
					} 
				}
				else Directory.CreateDirectory(subDirPath);
			}
			else {
				// search index for existing directory levels
				subDirPath = subDirPath + bSl;
				// The count of existing subdirectories becomes the new name, e.g. with 3 present
				// the new folder is "3".
				i = System.IO.Directory.GetDirectories(subDirPath).Length;
				nextSubDir = System.Convert.ToString(i).Trim(' ');
				nextSubDir = nextSubDir.Trim('\0');
				actDir = subDirPath + nextSubDir;
				System.IO.Directory.CreateDirectory(actDir);
				subDirPath = actDir;
			}
			FillSubDir(projId);
		} // end

        /// <summary>
        /// create a new avs file to process the converted video
        /// the avs file founds the current basedirectory, projId, subDir and counts the created image files
        /// this defines the image source with start and endpoint for the conversion to mpeg format
        /// </summary>
		private void GenerateAVSFile()
		{
			if (subDirPath == null || subDirPath.Length < 1)
			{
				subDirPath = baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir;
			} // end path is defined

			String scriptPath = baseDir + bSl + projId + bSl + "VIDEOS" + bSl;    //  file to write the avs script
			string[] fileNames;
			int n;  
			String NoOfFrames = "0";
			String actScript = "not specified";
			String actScriptName = " ";

				// The VIDEOS folder is created on demand, so the script can be written even for
				// projects made without it.
				if (!Directory.Exists(scriptPath)) { Directory.CreateDirectory(scriptPath); }
				if (System.IO.Directory.Exists(subDirPath))
			{
				fileNames = System.IO.Directory.GetFiles(subDirPath);
			
				int numberOfFiles = fileNames.GetLength(0);
				if (numberOfFiles < 1) { n = 0; } else { n = numberOfFiles; }
				NoOfFrames = System.Convert.ToString(n);
				// The %06d pattern and the upper-cased extension must match the six-digit,
				// upper-case file names that FindStartFrame expects. The end value is the count of
				// all files in the folder, whatever their type.
				actScript = "ImageSource(" + dQ + subDirPath + bSl + projId + subDir.Trim() + "%06d." + actImgType.ToUpper() + dQ + ", start = 0, end = " + NoOfFrames + ", fps = 18, use_DevIL = false)";
				actScriptName = projId + "_" + subDir + ".avs";
			} else
			{
				SetText (langValues.GetM(46) +  subDirPath);
				return;
			} // end if directory exists
			using (System.IO.StreamWriter sw = new System.IO.StreamWriter(scriptPath + actScriptName, false))
			{
				sw.WriteLine(actScript);
			}
			SetText (dQ + actScript + dQ + " in " + dQ + scriptPath + actScriptName + dQ + langValues.GetC(163));

		} // end of GenerateAVSFile


		private void CbxCOMPorts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is passed on as-is and must match the order in which the port list was
			// filled.
			theSerialCOMPorts.SetSelectedPort(CbxCOMPorts.SelectedIndex);
			// The port name is trimmed before it is stored, so it matches the name used when
			// opening the port.
			comPort = (string) CbxCOMPorts.SelectedItem;
			comPort = comPort.Trim();
			theProjParms.SetProjParmS("comPort", comPort);
		}


		private void CbxForward_CheckedChanged(object sender, EventArgs e)
		{
			// move forward - up
			CbxBackward.CheckedChanged -= CbxBackward_CheckedChanged;
			if (CbxForward.Checked)
			{
				CbxBackward.Checked = false;
				// The strings "foreward" and "backWard" are stored as they are. Readers of the
				// "moveType" parameter must compare against this exact spelling.
				moveType = "foreward";
				
			}
			else {
				CbxBackward.Checked = true;
				moveType = "backWard";
			} // ticked

			theProjParms.SetProjParmS("moveType", moveType);	
			CbxBackward.CheckedChanged += CbxBackward_CheckedChanged;
		}

		private void CbxBackward_CheckedChanged(object sender, EventArgs e)
		{
			// move backward - down
			CbxForward.CheckedChanged -= CbxForward_CheckedChanged;
			if (CbxBackward.Checked)
			{
				CbxForward.Checked = false;
				moveType = "backWard";

			}
			else {
				CbxForward.Checked = true;
				moveType = "foreward";
			} // ticked

			theProjParms.SetProjParmS("moveType", moveType);
		    CbxForward.CheckedChanged += CbxForward_CheckedChanged;
		}

		private void CbxMicroSteps_CheckedChanged(object sender, EventArgs e)
		{
			// Detached so that unticking the other step types does not run their handlers.
			CbxFullstep.CheckedChanged -= CbxFullstep_CheckedChanged;
			CbxHalfstep.CheckedChanged -= CbxHalfstep_CheckedChanged;
			if (CbxMicroSteps.Checked)
			{
				stepTypeS = "microSteps";
				theProjParms.SetProjParmS("stepType", stepTypeS);
				CbxFullstep.Checked = false;
				CbxHalfstep.Checked = false;
			}
			CbxFullstep.CheckedChanged += CbxFullstep_CheckedChanged;
			CbxHalfstep.CheckedChanged += CbxHalfstep_CheckedChanged;
		}

		private void CbxHalfstep_CheckedChanged(object sender, EventArgs e)
		{
			CbxFullstep.CheckedChanged -= CbxFullstep_CheckedChanged;
			CbxMicroSteps.CheckedChanged -= CbxMicroSteps_CheckedChanged;
			if (CbxHalfstep.Checked)
			{
				stepTypeS = "halfstep";
				theProjParms.SetProjParmS("stepType", stepTypeS);
				CbxMicroSteps.Checked = false;
				CbxFullstep.Checked = false;
			}
			CbxFullstep.CheckedChanged += CbxFullstep_CheckedChanged;
			CbxMicroSteps.CheckedChanged += CbxMicroSteps_CheckedChanged;
		}

		private void CbxFullstep_CheckedChanged(object sender, EventArgs e)
		{
			CbxHalfstep.CheckedChanged -= CbxHalfstep_CheckedChanged;
			CbxMicroSteps.CheckedChanged -= CbxMicroSteps_CheckedChanged;
			// default
			if (CbxFullstep.Checked)
			{
				stepTypeS = "fullstep";
				theProjParms.SetProjParmS("stepType", stepTypeS);
				CbxMicroSteps.Checked = false;
				CbxHalfstep.Checked = false;
			}
			CbxMicroSteps.CheckedChanged += CbxMicroSteps_CheckedChanged;
			CbxHalfstep.CheckedChanged += CbxHalfstep_CheckedChanged;
		}


        // ///////////////////////////////////////////////////////////////////////////
        // device selection dialog responds to select available driver device
        private void SelectDevice()
		{
			
			movieType = theProjParms.GetProjParmS("movieType");
			VideoCaptureDeviceForm form = new VideoCaptureDeviceForm();

			FilterInfoCollection videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

			int videoDevCount = videoDevices.Count;
			String[] videoDevNames = new string[videoDevCount];
			String[] videoDevMonikers = new string[videoDevCount];
			int length;
			int i, j;
			string devId = "";
			string devMoniker = "";


			// create definition dialog boxes
			for (int d = 0; d < videoDevCount; d++)
			{
				videoDevNames[d] = videoDevices[d].Name;
				videoDevMonikers[d] = videoDevices[d].MonikerString;
			}
			actCaptureSizeS = theProjParms.GetProjParmS("captureSize");
			
			// The film type is passed on before the device dialog is shown.
			CineFilmFrame.SetFilmType( movieType);
			// if video device found
			if (videoDevCount > 0)
			{
				// A stored moniker or device id means the previous device and capture size are
				// reused to preset the dialog.
				devMoniker = theProjParms.GetProjParmS("devMoniker");
				devId = theProjParms.GetProjParmS("selDevice");

				// no device specified
				if (devMoniker.Length < 1 && devId.Length < 1)
				{
					devId = "";
					devMoniker = "";
				}
				else
				{
					for (int d = 0; d < videoDevCount; d++)
					{
						if (videoDevMonikers[d] == devMoniker)
						{
							devId = videoDevNames[d];
							actCaptureDevice = new VideoCaptureDevice(devMoniker);
							Accord.Video.DirectShow.VideoCapabilities[] videoCapabilities = new Accord.Video.DirectShow.VideoCapabilities[5];
							length = videoCapabilities.Length;
						}
					} // end device loop


					// The capture size string has the Size.ToString form "{Width=640,
					// Height=480}". Width lies between the first '=' and the last ','. Height runs
					// from the last '=' up to, but not including, the closing brace. Any other
					// stored format makes Convert.ToInt32 throw.
					i = actCaptureSizeS.IndexOf("=");
					j = actCaptureSizeS.LastIndexOf("=");
					int k = actCaptureSizeS.LastIndexOf(",");
					int width = Convert.ToInt32(actCaptureSizeS.Substring(i + 1, k - i - 1));
					// Length - 2 - j drops the closing '}'. In "{Width=640, Height=480}" the last
					// '=' is at 18 and the length is 23, giving Substring(19, 3) = "480".
					int height = Convert.ToInt32(actCaptureSizeS.Substring(j + 1, actCaptureSizeS.Length - 2 - j));
					captureSize = new Size(width, height);
					captureRect = new Rectangle(0, 0, width, height);
					CineFilmFrame.SetCaptureSize(captureSize);
					form.CaptureSize = captureSize;

					form.VideoDeviceMoniker = devMoniker;
				} // end port name <> none
			}

			form.StartPosition = FormStartPosition.CenterParent;
			msgText = langValues.GetM(82) + dQ + langValues.GetC(172) + dQ + langValues.GetM(83);
			// Removes the "&c" marker from the combined message text.
			msgText = msgText.Replace("&c", "");
			SetText(msgText);
			DialogResult result = DialogResult.None;
			result = form.ShowDialog();

			// if dialog result option == OK
			if (result == DialogResult.OK)
			{
				devMoniker = form.VideoDeviceMoniker;
				actCaptureSizeS = form.CaptureSize.ToString();
				i = actCaptureSizeS.IndexOf("=");
				j = actCaptureSizeS.LastIndexOf("=");
				int k = actCaptureSizeS.LastIndexOf(",");
				int width = Convert.ToInt32(actCaptureSizeS.Substring(i + 1, k - i - 1));
				int height = Convert.ToInt32(actCaptureSizeS.Substring(j + 1, actCaptureSizeS.Length - 2 - j));

				for (int i1 = 0; i1 < videoDevCount; i1++)
				{
					if (videoDevMonikers[i1] == devMoniker)
					{
						devId = videoDevNames[i1];
						actCaptureDevice = new VideoCaptureDevice(devMoniker);
						FrameGrabber.actVideoCaptureDevice = actCaptureDevice;
						resSizeLen = actCaptureDevice.VideoCapabilities.Length;
						resolution_size = new string[resSizeLen];
						for (int x = 0; x < resSizeLen; x++)
						{
							resolution_size[x] = actCaptureDevice.VideoCapabilities[x].FrameSize.ToString();
						} // end device loop
						theProjParms.SetProjParmS("devMoniker", devMoniker);
						theProjParms.SetProjParmS("selDevice", devId);
						TbxSelectedDevice.Text = devId;
						this.Validate();
					} // end device loop
				}

				//  look for the video resolution with the actCaptureSizeS 
				for (int x = 0; x < resSizeLen; x++)
				{
					// Only an exact text match against a device capability's FrameSize.ToString
					// sets the resolution. Otherwise the device keeps its own default.
					if (actCaptureSizeS ==  resolution_size[x])
					{
						// if found - use on videoCaptureDevice.VideoResolution
						actCaptureDevice.VideoResolution = actCaptureDevice.VideoCapabilities[x];
					} 
				} // end device loop



				// The size is applied twice: first as the dialog returned it, then rebuilt from
				// the parsed width and height. The definition box size is derived from the second
				// one.
				CineFilmFrame.SetCaptureSize(form.CaptureSize);
				captureSize = new Size(width, height);
				CineFilmFrame.SetCaptureSize(captureSize);
				CineFilmFrame.SetDefinitionBoxSize(picBoxSize, captureSize);
				if (loggingEnabled) LogFile.WriteLogRecord(langValues.GetC(81) + actCaptureSizeS);

				theProjParms.SetProjParmS("captureSize", actCaptureSizeS);
				if (loggingEnabled) LogFile.WriteLogRecord(langValues.GetC(81) + actCaptureSizeS);

				///  two things are set here :
				///  - the text image size display on the andvanced project settings
				///  - the image size project parameters
				msgText = actCaptureSizeS.Substring(i + 1, k - i - 1) + " x " + actCaptureSizeS.Substring(j + 1, actCaptureSizeS.Length - 2 - j);
				TbxVideoRes.Text = msgText;
				theProjParms.SetProjParmI("imageWidth", width);
				theProjParms.SetProjParmI("imageHeight", height);

				// initialize the video source
				videoGrabberStarted = StartVideoGrabber(actCaptureDevice);
				// The camera is only started after the grabber reports success, with one second in
				// between.
				if (videoGrabberStarted)
				{
					System.Threading.Thread.Sleep(1000);
					cameraStatus = FrameGrabber.actInstance.StartCamera();
				}// ok
				if (cameraStatus)
				{
					// When the camera is running, the movie type is re-read from whichever film
					// checkbox is ticked. A later tick wins if several are ticked.
					if (CbxN8.Checked) { movieType = validMovieTypes[0]; ; }
					if (CbxS8.Checked) { movieType = validMovieTypes[1]; ; }
					if (Cbx95.Checked) { movieType = validMovieTypes[2]; ; }
					if (Cbx16.Checked) { movieType = validMovieTypes[3]; ; }
				} // end camera ok 
				else
				{
					SetText(langValues.GetM(24) + deviceMoniker);
				} // end if cameraStatus ok
			} // end dialog Result = OK
			else { // change device failed
				SetText(langValues.GetM(24)); // change device failed

			} // end result = OK .. 
		} // end SelectDevice



        // ///////////////////////////////////////////////////////////////////


        public void BtnExit_Click(object sender, EventArgs e)
		{

			TerminateProgram();

		} // end BtnExit_click



        // ////////////////////////////////////////////
        // ////////////////////////////////////////////////
        // determine start frame from project directory
        // ------------------------------------------------------------

        public int FindStartFrame(string aSubDir)
		{
			bool mErr = false;
			string[] actFileList;
			string imgFileName, actFrameNo;
			int retVal = 0;
			subDir = aSubDir;
			subDirPath = (baseDir + bSl + projId + bSl + "FRAMES" + bSl + subDir);
			SetText("");

			if (System.IO.Directory.Exists(subDirPath))
			{
				actFileList = System.IO.Directory.GetFiles(subDirPath);
				string actFileName;
				int ptrFrom, t, len, ptrTo, actNoLen;
				int actFileCount = actFileList.GetLength(0);
				// Only the last name after sorting is examined. The highest frame is found only
				// while every file uses the zero-padded six-digit number, so that sort order
				// matches frame order.
				Array.Sort(actFileList);
				startFrameI = actFileCount;
				// An empty folder gives start frame 0. It is stored as "0" without padding, and
				// that value is still saved below.
				if (actFileCount < 1)
				{
					startFrameI = 0;
					startFrame = Convert.ToString(startFrameI);
				}
				else
				{
					// Mono on Linux joins the entry name with '/', so that separator is made a backslash.
					imgFileName = actFileList[startFrameI - 1].Replace("/", bSl);
					SetText(imgFileName);
					ptrFrom = imgFileName.LastIndexOf(bSl);
					len = imgFileName.Length;
					// The name after the last backslash must be exactly 16 characters including
					// the backslash: a 4-character project id, the 1-character subdir, six digits,
					// a dot and a 3-character extension. For example, "\ABCD0000123.JPG" passes.
					// Any other length stops the search and nothing is saved.
					if (len - ptrFrom != 16)
					{
						mErr = true;
						SetText(langValues.GetM(84));
					}
					else
					{
						// chk
						actNoLen = imgFileName.LastIndexOf(".");
						// Skips the backslash, the 4-character project id and the subdir
						// character, then takes everything up to the dot. For "\ABCD0000123.JPG"
						// this gives "000123", so the next start frame is 124.
						actFrameNo = imgFileName.Substring(ptrFrom + 6, actNoLen - ptrFrom - 6);
						startFrameI = Convert.ToInt32(actFrameNo);
						startFrameI = startFrameI + 1;
						retVal = startFrameI;
						// Left-pads to six digits by prefixing zeros and keeping the last six
						// characters, e.g. 124 becomes "000124". Above 999999 only the last six
						// digits are kept.
						startFrame = "000000" + Convert.ToString(startFrameI);
						startFrame = startFrame.Substring(startFrame.Length - 6);
						t = imgFileName.LastIndexOf(bSl);
						actFileName = projId + subDir + startFrame + "." + actImgType.ToUpper();
						startURL = subDirPath + bSl;
						SetText("Start File = " + startURL + bSl + actFileName);
						mErr = false;


					}
				}

				// On a name-format error, return 0 and do not persist subDir or startFrame.
				if (mErr == true)
				{
					retVal = 0;
					startFrameI = 0;
					startFrame = "000000" + Convert.ToString(startFrameI);
					startFrame = startFrame.Substring(startFrame.Length - 6);
				}
				else {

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
		} // end FindStartFrame

		private void TestForUpdate()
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
			if (updStatus == "not available") { msgText = Program.theMessage; }
			SetText(msgText);
		}


        /// <summary>
        /// flip image modus property from checked option value
        /// </summary>
		private void CbxFlipImg_CheckedChanged(object sender, EventArgs e)
		{
			// mutual rotateImg checkbox
			CBXRotate.CheckedChanged -= CBXRotate_CheckedChanged;
			// Flip and rotate exclude each other. Both flags are saved on every change, so the
			// stored pair never has both set.
			if (CbxFlipImg.Checked) {
				flipImg = true;
				CBXRotate.Checked = false;
				rotateImg = false;
			}
			else {
				flipImg = false;
			} // check box image flipping modus
			  // finally mutual checkedvent handling is set up
			theProjParms.SetProjParmB("flipImage", flipImg);
			theProjParms.SetProjParmB("rotateImage", rotateImg);
			theProjParms.SaveProjParms();
			CBXRotate.CheckedChanged += CBXRotate_CheckedChanged;
		}

        /// <summary>
        /// rotate image modus property from value of checkbox option
        /// </summary>
		private void CBXRotate_CheckedChanged(object sender, EventArgs e)
		{
			// mutual flipImage checkbox
			CbxFlipImg.CheckedChanged -= CbxFlipImg_CheckedChanged;
			if (CBXRotate.Checked)
			{
				rotateImg = true;
				CbxFlipImg.Checked = false;
				flipImg = false;
			}
			else {
				rotateImg = false;
			} // check box image flipping modus
			  // finally mutual checkedvent handling is set up
			theProjParms.SetProjParmB("rotateImage", rotateImg);
			theProjParms.SetProjParmB("flipImage", flipImg);
			theProjParms.SaveProjParms();
			CbxFlipImg.CheckedChanged += CbxFlipImg_CheckedChanged;
		}


        // convert from negative to positive option change handles CBXToPos
		private void CBXToPos_CheckedChanged(object sender, EventArgs e)
		{
			// check for virtual driver character
			driveLetter = TBXVirtDrive.Text.Trim().ToUpper();
			string virtualDrive = driveLetter + ":\\";  //   depended on the virtual print to file driver properties
			if (CBXToPos.Checked)
			{
				imgToPos = true;
				TbxMessages.Text = "convertions from negative to positive image not yet fully tested due to the lack of negative footage!";
				// check drive
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					// Drive names have the form "X:\", so a match on the letter marks the drive as
					// present.
					if (drive.Name.Contains(driveLetter)) { driveExists = true; }
				}
				if (driveExists == false)
				{
					msgText = langValues.GetM(142);
					msgText = msgText.Replace("&1", virtualDrive);
					TbxMessages.Text = msgText;
				}
			}
			else
			{
				imgToPos = false;
				TbxMessages.Text = "";
			}
			// Writing the same Checked value back does not raise CheckedChanged again.
			CBXToPos.Checked = imgToPos;
			theProjParms.SetProjParmB("imgToPos", imgToPos);
			theProjParms.SetProjParmS("virtDrive", driveLetter);
		}

		private void CbxStepRocker_CheckedChanged(object sender, EventArgs e)
		{
			CbxArduino.CheckedChanged -= CbxArduino_CheckedChanged;
			// Exactly one board type stays ticked. Unticking one ticks the other, and the choice
			// is saved at once.
			if (CbxStepRocker.Checked)
			{
				CbxArduino.Checked = false;
				boardType = "StepRocker";
				theProjParms.SetProjParmS("boardType", "StepRocker");
			}
			else
			{
				CbxArduino.Checked = true;
				boardType = "Arduino";
				theProjParms.SetProjParmS("boardType", "Arduino");
			}
			theProjParms.SaveProjParms();
			CbxArduino.CheckedChanged += CbxArduino_CheckedChanged;

		}


		private void CbxArduino_CheckedChanged(object sender, EventArgs e)
		{
			CbxStepRocker.CheckedChanged -= CbxStepRocker_CheckedChanged;
			if (CbxArduino.Checked)
			{
				boardType = "Arduino";
				theProjParms.SetProjParmS("boardType", "Arduino");
				CbxStepRocker.Checked = false;
			}
			else
			{
				boardType = "StepRocker";
				CbxStepRocker.Checked = true;
				theProjParms.SetProjParmS("boardType", "StepRocker");
			}
			theProjParms.SaveProjParms();
			CbxStepRocker.CheckedChanged += CbxStepRocker_CheckedChanged;
		}



        /// <summary>
        /// ShowMessageBox for OK / Cancel actions
        /// </summary>
        /// <param name="aString"></param>
        /// <param name="aCaption"></param>
        public static void ShowMessageBox(string aString, string aCaption)
		{
			string message = aString;
			string caption = "CineFrameCatcher " + theVersion + " - " + aCaption;
			// Buttons that will be shown on the Message Box  
			MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
			// Shows the MessageBox  
			DialogResult result = MessageBox.Show(message, caption, buttons);
			if (result == DialogResult.OK) { }
			// Cancel disposes the main form instance.
			if (result == DialogResult.Cancel) { actInstance.Dispose(); }
		} // end of ShowMessageBox

		// Delegate - function pointer - short version

		/// <summary>
		///  fast messaging routine - used for fast change of messages to minimize use of resources
		/// </summary>
		/// <param name="aMsgText"></param>
		public void SetText(string aMsgText)
		{
			try
			{
				// InvokeRequired required compares the thread ID of the 
				// calling thread to the thread ID of the creating thread. 
				// If these threads are different, it returns true.
				if (TbxMessages.InvokeRequired)
				{
					// short-hand version
					this.Invoke((SetTextDelegate)((aStr) => this.SetText(aStr)), aMsgText);
				}
				else
				{
					TbxMessages.Text = aMsgText;
					if (loggingEnabled) LogFile.WriteLogRecord(aMsgText);
				}
			} catch (Exception)
            {
				// continue silently with original err msg
			}
		}


		//   other invocation routine when a line label is to be updated


		public void SetLabelStabil(string aLBLText)
		{
			if (lblStabilisation.InvokeRequired)
			{
				//long-hand version looks better in code, because of syntax coloring
				SetLabelStabilDelegate d = new SetLabelStabilDelegate(SetLabelStabil);
				this.Invoke(d, new object[] { aLBLText });
			}
			else
			{
				lblStabilisation.Text = aLBLText;
				// Any label text longer than three characters turns stabilisation on. For example,
				// "off" turns it off, and "true" turns it on.
				if (aLBLText.Length > 3  || aLBLText.Contains("true"))
                {
					stabilizeImg = true;
                } 
				else { stabilizeImg = false; } 
			}
		}


		public void SetTransportStatus(bool aTransStatus)
		{
			if (TbxNFrames.InvokeRequired)
			{
				//long-hand version looks better in code, because of syntax coloring
				SetTransportStatusDelegate d = new SetTransportStatusDelegate(SetTransportStatus);
				this.Invoke(d, new object[] { aTransStatus });
			}
			else
			{
				// The moved-frame count is shown on every status update.
				TbxNFrames.Text = moveCount;
				// true: the transport may be started here; false: it may not (the frame catcher moves the film).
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

	} // end of class CineFrameCatcher
} // end of namespace CineFrameCatcher
