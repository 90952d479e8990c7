/*
 * Loads a project's parameters from the project parameter store into the form's fields and
 * controls. It also creates the log file and handles the menu items and the settings text boxes.
 * InitializeProjFields walks the parameters one at a time. For each one it reads the stored string
 * and fills a default when the string is empty. It then sets the matching field and control and
 * writes the value back. After all parameters it saves the store and looks for the start frame.
 * The change handlers parse a typed value into the integer field and store the string with
 * SetProjParmS. When parsing fails they show a message instead. The string field still holds the
 * rejected text, while the integer field and the store keep their earlier values. Both paths share
 * the form's fields, such as subDir, baseDir, loggingEnabled and the check boxes, with the rest of
 * the class.
 */
namespace CineFrameCatcher
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Media;
	using System.Threading;
	using Accord.Imaging.Filters;
	using Accord.Video.DirectShow;

  public partial class CineFrameCatcher : System.Windows.Forms.Form
  {

#region ---------- _File and Logging

    /// <summary>
    /// Returns noBaseDir, which is true when aBaseDir is empty or when baseDir or projId is blank
    /// at the end. aBaseDir is only checked and written to the INI store here. The frame path and
    /// the final check use the baseDir field instead. Most parameters go through the same steps:
    /// read, default if empty, set field and control, write back, log. A stored value that isn't a
    /// number reaches Convert.ToInt32 or Convert.ToDecimal outside any catch, so it throws out of
    /// this method.
    /// </summary>
    private bool InitializeProjFields( string aBaseDir, INIProjParms projParms, string aProjId, bool aVersionChanged )
    {
      projId = aProjId;
      Console.WriteLine("IPF 556 aBasDir = " + aBaseDir );
      // objInError is overwritten before each block with the name of the parameter being handled.
      // At the end it is left holding the final marker text.
      objInError = "aBaseDir";
      // An empty aBaseDir sets noBaseDir to true and moves focus to the find-base-directory
      // button. A non-empty one sets it to false and moves focus to the project combo box.
      if( aBaseDir.Length < 1 )
      {
        SetText(langValues.GetM(2));
        noBaseDir = true;
        BtnFindBD.Select();
        this.ActiveControl = BtnFindBD;
      }
      else
      {
        SetText("");
        noBaseDir = false;
        CbxPID.Select();
        this.ActiveControl = CbxPID;
      }
      // The base directory is written to the INI parameters even when it is empty.
      theINIParms.SetINIParmS("baseDir", aBaseDir);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 9) + aBaseDir );

      objInError = "subDir";
      subDir = projParms.GetProjParmS( "subDir" );
      // An empty subdirectory name becomes "0". That value is written back and shown in the
      // subdirectory combo box before the base-directory branch below.
      if (subDir.Length < 1) subDir = "0";
      projParms.SetProjParmS( "subDir", subDir );
      CbxSubdirs.Text = subDir;
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL(27) + subDir );

      if (!noBaseDir) // if there is a base directory
      {

        objInError = "projId";
        // fill the project ID combo box with existing project IDs
        if (aProjId.Length < 1)
        {
          if (CbxPID.Items.Count < 1)
          {
            subDir = "";
          }
        }
        else
        {
          FillProjId(baseDir); // This is used when the baseDir has just been changed.
          subDir = projParms.GetProjParmS("subDir");
        }

        if (subDir == null) subDir = "";

        if (subDir.Length < 1)   // if no image directory has been specified yet for this peoject
        {
          subDir = "0";
          projParms.SetProjParmS("subDir", subDir );
          // FillSubDir's result is stored here, but the store is overwritten with subDir after
          // the existence check below.
          string newSD = FillSubDir(aProjId);
          projParms.SetProjParmS("subDir", newSD);
        }

        // Example: subDir "3" in project "P1" gives baseDir, bSl, "P1", bSl, "FRAMES", bSl, "3"
        // joined into one path.
        subDirPath = baseDir + bSl + aProjId + bSl + "FRAMES" + bSl + subDir;
        // A missing directory is not created here. subDir just falls back to "0", and that value
        // is stored whatever the check found.
        if (!Directory.Exists(subDirPath)) // if this subdirextory does not exist
        {                             // reset to a usable subdirectory.
          subDir = "0";
          subDirPath = baseDir + bSl + aProjId + bSl + "FRAMES" + bSl + subDir;
        }
        projParms.SetProjParmS("subDir", subDir );

        if (noBaseDir)
        {
          CbxPID.Text = projId;
          CbxPID.SelectedItem = projId;
          subDir = FillSubDir(projId);
          CbxSubdirs.Text = subDir;
          if (loggingEnabled)
          {
            if (loggingEnabled) LogFile.WriteLogRecordCont(langValues.GetL(10) + subDir);
          }
        }
      }
      else
      {
        if (loggingEnabled) LogFile.WriteLogRecordCont( langValues.GetM(73));  // noBaseDir
      }
      string stBThr = "";
      // Only the working threshold gets the default 220 when the stored text is empty. The string
      // written back stays as it was read, so an empty entry stays empty in the store.
      stBThr = projParms.GetProjParmS("brightThresh");

      if (!(stBThr.Length > 0))
      {
        actBrightnessThreshold = 220;
      }
      else
      {
        actBrightnessThreshold = Convert.ToInt32(stBThr);
      }
      projParms.SetProjParmS("brightThresh", stBThr );
      if( loggingEnabled ) LogFile.WriteLogRecord( langValues.GetL( 2 ) + stBThr );

      objInError = "lrPointX";
      string aString;
      aString = "";
      // The shift values are parsed with invC, so the decimal separator follows that culture and
      // not the user's. The defaults 0.27 and 1.90 are used only in memory; the store keeps the
      // text as read.
      aString = projParms.GetProjParmS("lrPointX");
      if (!(aString.Length > 0))
      {
        actshiftX = 0.27m; // Vivitar S600
      }
      else
      {
        actshiftX = Convert.ToDecimal(aString, invC);
      }
      projParms.SetProjParmS("lrPointX", aString );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 4 ) + aString );

      objInError = "lrPointY";
      aString = "";

      aString = projParms.GetProjParmS("lrPointY");
      if (!(aString.Length > 0))
      {
        actshiftY = 1.90m;  // Vivitar S600
      }
      else
      {
        actshiftY = Convert.ToDecimal(aString, invC);
      }
      projParms.SetProjParmS("lrPointY", aString );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 5 ) + aString );

      objInError = "imgWidthR";
      // Width and height default to "0". Unlike the threshold and shift values, this default is
      // also written back to the store.
      actImgWidthS = projParms.GetProjParmS("imgWidthR");
      if (!(actImgWidthS.Length > 0))
      {
        actImgWidthS = "0";
      }
      actImgWidthI = Convert.ToInt32(actImgWidthS, invC);
      projParms.SetProjParmS("imgWidthR", actImgWidthS );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 6 ) + actImgWidthS );

      objInError = "imgHeigthR";
      actImgHeightS = projParms.GetProjParmS("imgHeightR");
      if (!(actImgHeightS.Length > 0))
      {
        actImgHeightS = "0";
      }
      actImgHeightI = Convert.ToInt32(actImgHeightS, invC);
      projParms.SetProjParmS("imgHeightR", actImgHeightS);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 7 ) + actImgHeightS );

      objInError = "imgRot";
      aString = "";
      // An empty rotation becomes "0" both in the store and as the decimal 0.0.
      aString = projParms.GetProjParmS("imgRot");
      if (!(aString.Length > 0))
      {
        aString = "0";
        actrotation = 0.0m;
      }
      else
      {
        actrotation = Convert.ToDecimal(aString, invC);
      }
      projParms.SetProjParmS("imgRot", aString );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 8 ) +
                                         actrotation.ToString() );

      if( loggingEnabled ) LogFile.WriteLogRecordSpace();

      if( loggingEnabled ) LogFile.WriteLogRecord( langValues.GetL( 41 ) );
      objInError = "movieType";

      // An empty movie type defaults to the localized text GetL(44). The checks below use Contains
      // and take the first match. The first two compare against localized texts and the last two
      // against validMovieTypes[2] and [3]. When nothing matches, the four check boxes keep their
      // current states.
      movieType = projParms.GetProjParmS("movieType");
      if (movieType.Length < 1)
      {
        movieType = langValues.GetL(44).Trim();
      }

      if (movieType.Contains(langValues.GetL(44).Trim()))
      {
        CbxS8.Checked = true;
        CbxN8.Checked = false;
        Cbx95.Checked = false;
        Cbx16.Checked = false;
      }
      else if (movieType.Contains(langValues.GetL(45).Trim()))
      {
        CbxS8.Checked = false;
        CbxN8.Checked = true;
        Cbx95.Checked = false;
        Cbx16.Checked = false;
      }
      else if (movieType.Contains(validMovieTypes[2]))
      {
        CbxS8.Checked = false;
        CbxN8.Checked = false;
        Cbx95.Checked = true;
        Cbx16.Checked = false;
      }
      else if (movieType.Contains(validMovieTypes[3]))
      {
        CbxS8.Checked = false;
        CbxN8.Checked = false;
        Cbx95.Checked = false;
        Cbx16.Checked = true;
      }
      projParms.SetProjParmS("movieType", movieType);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 11 ) +  movieType );

      objInError = "imgType";
      // Only an exact match with validImgTypes[0] selects JPG. Any other non-empty value selects
      // PNG, and that value is stored unchanged.
      actImgType = projParms.GetProjParmS("imgType");
      if (actImgType.Length < 1)
      {
        actImgType = validImgTypes[0];
      }
      if (actImgType == validImgTypes[0])
      {
        CbxJPG.Checked = true;
        CbxPNG.Checked = false;
      }
      else
      {
        CbxJPG.Checked = false;
        CbxPNG.Checked = true;
      }
      projParms.SetProjParmS("imgType", actImgType);

      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 11 ) +  actImgType  );

      objInError = "jpgQuality";

      // The quality is parsed as a double and cast to long, so any fractional part is cut toward
      // zero. Text that can't be parsed is replaced by "90", both in memory and in the store. No
      // range check is made here.
      jpgQuality = projParms.GetProjParmS("jpgQuality");
      if (jpgQuality.Length < 1)
      {
        jpgQuality = "90";
      }
      try
      {
        jpgQualityL = (long)Convert.ToDouble(jpgQuality);
      }
      catch (Exception)
      {
        jpgQuality = "90";
        jpgQualityL = (long)Convert.ToDouble(jpgQuality);
      }
      TbxJPGQuality.Text = jpgQuality;

      projParms.SetProjParmS("jpgQuality", jpgQuality );
      if (loggingEnabled) LogFile.WriteLogRecordCont(langValues.GetL(12) + jpgQuality);

      try
      {
        objInError = "comPort";

        // The handler is detached while FillComPorts refills the list, so changes made during the
        // fill do not invoke CbxCOMPorts_SelectedIndexChanged. It is attached again right after.
        CbxCOMPorts.SelectedIndexChanged -= new EventHandler(CbxCOMPorts_SelectedIndexChanged);
        FillComPorts();
        CbxCOMPorts.SelectedIndexChanged += new EventHandler(CbxCOMPorts_SelectedIndexChanged);

        // An empty stored port takes the first entry of portNames. Any exception in this block is
        // caught below.
        comPort = projParms.GetProjParmS("comPort");
        if (comPort.Length < 1)
        {
          comPort = portNames[0];
          projParms.SetProjParmS("comPort", comPort);
        }

        // When no connection is made, a message is shown, but the port is still selected in the
        // combo box and stored.
        if (!theSerialCOMPorts.GetConnection(comPort))
        {
          SetText(langValues.GetM(41));
        }
        else
        {
          theSerialCOMPorts.SetSelectedPortbyName(comPort);
        }
        CbxCOMPorts.SelectedItem = comPort;
        projParms.SetProjParmS("comPort", comPort);
        if( loggingEnabled ) LogFile.WriteLogRecordCont(langValues.GetL(17) + comPort );
      }
      catch (Exception)
      {
        // On failure the store gets "none", while the comPort field keeps whatever it held.
        SetText(langValues.GetM(55));
        projParms.SetProjParmS("comPort", "none"  );
        if( loggingEnabled ) LogFile.WriteLogRecordCont(langValues.GetL(17) + "none");
      }

      objInError = "noSprockets";

      // The sprocket count defaults to "1". The text goes into the combo box before it is parsed.
      noSprocketsS = projParms.GetProjParmS("noSprockets");
      if (noSprocketsS.Length < 1)
      {
        noSprocketsS = "1";
      }
      CbxNoSprockets.Text = noSprocketsS;
      noSprocketsI = Convert.ToInt32(noSprocketsS);
      projParms.SetProjParmS("noSprockets", noSprocketsS );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 18 ) + noSprocketsS );

      objInError = "sprocketPos";
      // The sprocket position defaults to "l". It is written back only when it was empty.
      actHolepos = projParms.GetProjParmS("sprocketPos");
      if (actHolepos.Length < 1)
      {
        actHolepos = "l";
        projParms.SetProjParmS("sprocketPos", actHolepos);
      }

      objInError = "boardType";
      // A board type beginning with "A" ticks the Arduino box, selects its button and sets
      // moveCommand to a single space. Any other value, including the default "StepRocker",
      // unticks the box. The button is enabled in both cases.
      boardType = projParms.GetProjParmS("boardType");
      if (boardType.Length < 1)
      {
        boardType = "StepRocker";
      }
      if (boardType.StartsWith("A"))
      {
        CbxArduino.Checked = true;
        BtnArduinoMC.Enabled = true;
        BtnArduinoMC.Select();
        moveCommand = " ";
      }
      else
      {
        CbxArduino.Checked = false;
        BtnArduinoMC.Enabled = true;
      }
      projParms.SetProjParmS("boardType", boardType);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 19 ) + boardType );

      objInError = "transSpeed";
      // transSpeedI is set here only when the stored text is empty, to 2047. The acceleration
      // block below follows the same pattern.
      transSpeed = projParms.GetProjParmS("transSpeed");
      if (transSpeed.Length < 1)
      {
        transSpeed = "2047";
        transSpeedI = 2047;
      }
      TbxSpeed.Text = transSpeed;
      projParms.SetProjParmS("transSpeed", transSpeed );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 20 ) + transSpeed );

      objInError = "transAcceleration";
      transAcceleration = projParms.GetProjParmS("transAcceleration");
      if (transAcceleration.Length < 1)
      {
        transAcceleration = "2047";
        transAccelerationI = 2047;
      }
      TbxAccel.Text = transAcceleration;
      projParms.SetProjParmS("transAcceleration", transAcceleration );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 21 ) + transAcceleration );

      objInError = "stepsRevolution";
      // Steps per revolution default to 200.
      stepsRevolutionS = projParms.GetProjParmS("stepsRevolution");
      if (stepsRevolutionS.Length < 1)
      {
        stepsRevolutionS = "200";
      }
      CBXStepRev.Text = stepsRevolutionS;
      stepsRevolutionI = Convert.ToInt32(stepsRevolutionS);
      projParms.SetProjParmS("stepsRevolution", stepsRevolutionS );
       if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 22 ) + stepsRevolutionS );

      objInError = "noMSperFS";
      // Microsteps per full step default to 256. The stored text is then parsed in both cases.
      msPerFS = projParms.GetProjParmS("noMSperFS");
      if (msPerFS.Length < 1)
      {
        msPerFS = "256";
        msPerFI = 256;
      }
      CBXNoMSPerFS.Text = msPerFS;
      msPerFI = Convert.ToInt32(msPerFS);
      projParms.SetProjParmS("noMSperFS", msPerFS );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 18 ) + msPerFS );

      objInError = "rotSpeedRPM";
      // The rotation speed defaults to "040". rotSpeedI is not set in this method.
      rotSpeedRPM = projParms.GetProjParmS("rotSpeedRPM");
      if (rotSpeedRPM.Length < 1)
      {
        rotSpeedRPM = "040";
      }
      TbxRotSpeed.Text = rotSpeedRPM;
      projParms.SetProjParmS("rotSpeedRPM", rotSpeedRPM );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 23 ) + rotSpeedRPM );

      objInError = "transDelay";
      // The transport delay defaults to "300". It is parsed into transDelayI after being shown.
      transDelay = projParms.GetProjParmS("transDelay");
      if (transDelay.Length < 1)
      {
        transDelay = "300";
      }
      TbxTransportDelay.Text = transDelay;
      transDelayI = Convert.ToInt32(transDelay);
      projParms.SetProjParmS("transDelay", transDelay );
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 24 )  + transDelay );

      objInError = "moveType";

      moveType = projParms.GetProjParmS("moveType");
      // The type is lowercased before the test. A value starting with "f" selects forward;
      // anything else selects backward, including an empty value, which becomes "backward".
      moveType = moveType.ToLower();
      if (moveType.Length < 1)
      {
        moveType = "backward";
      }
      if (moveType.StartsWith("f"))
      {
        CbxForward.Checked = true;
        CbxBackward.Checked = false;
      }
      else
      {
        CbxBackward.Checked = true;
        CbxForward.Checked = false;
      }
      projParms.SetProjParmS("moveType", moveType);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 25 ) + moveType );

      objInError = "transportBlocked";
      // torque mirrors the blocked flag as "1" for blocked and "0" otherwise.
      transportBlocked = projParms.GetProjParmB("transportBlocked");
      CbxBlock.Checked = transportBlocked;
      torque = transportBlocked ? "1" : "0";

      objInError = "stepType";
      // The three tests are independent. A value starting with none of "f", "h" or "m" leaves all
      // three check boxes unchanged and is stored as read.
      stepTypeS = projParms.GetProjParmS("stepType");
      if (stepTypeS.Length < 1)
      {
        stepTypeS = "fullstep";
      }
      if (stepTypeS.StartsWith("f"))
      {
        CbxFullstep.Checked = true;
        CbxHalfstep.Checked = false;
        CbxMicroSteps.Checked = false;
      }
      if (stepTypeS.StartsWith("h"))
      {
        CbxFullstep.Checked = false;
        CbxHalfstep.Checked = true;
        CbxMicroSteps.Checked = false;
      }
      if (stepTypeS.StartsWith("m"))
      {
        CbxMicroSteps.Checked = true;
        CbxFullstep.Checked = false;
        CbxHalfstep.Checked = false;
      }
      projParms.SetProjParmS("stepType", stepTypeS);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 26 ) + stepTypeS );

      objInError = "startFrame";

      // The start frame defaults to 0, and the frame and move counts default to 1. Each text box
      // is filled before its value is parsed.
      startFrame = projParms.GetProjParmS("startFrame");
      if (startFrame.Length < 1)
      {
        startFrame = "0";
        startFrameI = 0;
      }
      TbxStartFrameNo.Text = startFrame;
      startFrameI = Convert.ToInt32(startFrame);
      projParms.SetProjParmS("startFrame", startFrame);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 27 ) + startFrame );

      objInError = "frameCount";
      frameCount = projParms.GetProjParmS("frameCount");
      if (frameCount.Length < 1)
      {
        frameCount = "1";
        frameCountI = 1;
      }
      TbxFrameCount.Text = frameCount;
      frameCountI = Convert.ToInt32(frameCount);
      projParms.SetProjParmS("frameCount", frameCount);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 28 ) + frameCount );

      objInError = "moveCount";
      moveCount = projParms.GetProjParmS("moveCount");
      if (moveCount.Length < 1)
      {
        moveCount = "1";
        moveCountI = 1;
      }
      TbxNFrames.Text = moveCount;
      moveCountI = Convert.ToInt32(moveCount);
      projParms.SetProjParmS("moveCount", moveCount);
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 28 ) + moveCount );

      objInError = "flipImage";
      // flipImage is read as a boolean and shown directly in its check box.
      flipImg = projParms.GetProjParmB("flipImage");
      CbxFlipImg.Checked = flipImg;
      if( loggingEnabled ) LogFile.WriteLogRecordCont( langValues.GetL( 30 ) + flipImg.ToString() );

      objInError = "freqGC";

      // GC frequency defaults to "20". The text is trimmed only for parsing; the store keeps the
      // untrimmed form.
      freqGCS = projParms.GetProjParmS("freqGC");
      if (freqGCS.Length < 1)
      {
        freqGCS = "20";
      }
      freqGCI = Convert.ToInt32(freqGCS.Trim());
      TbxGCFreq.Text = freqGCS;
      projParms.SetProjParmS("freqGC", freqGCS);
      if( loggingEnabled ) LogFile.WriteLogRecordCont(langValues.GetL(38) + freqGCS);

      objInError = "FillTargetResolutions";
      FillTargetResolutions();
      imageAdjusted = false;

      // All defaults written back above reach the store in this one save, before the start-frame
      // search runs.
      projParms.SaveProjParms();

      // BtnFindStartFrame_Click is called directly with a null EventArgs. When baseDir or projId
      // is blank, noBaseDir is forced to true instead.
      if (baseDir.Trim().Length > 0 && projId.Trim().Length > 0)
      {
        objInError = "FindStartFrame";

        BtnFindStartFrame_Click(this, null);
      }
      else
      {
        noBaseDir = true;
      }
      // This check is independent of the one above. If startURL is still empty afterwards, the
      // handler runs a second time, and it also runs when the first call was skipped.
      if (startURL.Length < 1)
      {
        BtnFindStartFrame_Click(this, null);
      }
      BtnSelectDevice.Enabled = true;
      BtnSelectDevice.Select();

      objInError = "At end of InitializeFields";

      return noBaseDir;
    }

    /// <summary>
    /// Creates the log file at aLogFilePath and returns whether it worked. On failure a message is
    /// shown and the menu items stay as they were. On success the logging menu items follow
    /// loggingEnabled, and a header record is written: the enabled text and language when logging
    /// is on, the disabled text otherwise.
    /// </summary>
    public bool CreateTheLogFile(string aLogFilePath)
    {
      Program.actModule = "CineFrameCatcher  CreateTheLogFile";
      bool retval = false;

      // When a file already exists at the path, LogFile.CloseFile is called before the new
      // creation.
      if (File.Exists(aLogFilePath))
      {
        LogFile.CloseFile();
      }
      Program.actModule = "CineFrameCatcher 313";
      retval = LogFile.CreateLogFile(aLogFilePath);

      if (!retval)
      {
        actInstance.SetText(langValues.GetM(89));
      }
      else
      {
        if (loggingEnabled)
        {
          enableLoggingTSMI.Enabled = false;
          clearLogfileTSMI.Enabled = true;
          disableLoggingTSMI.Enabled = true;
        }
        else
        {
          clearLogfileTSMI.Enabled = false;
          enableLoggingTSMI.Enabled = true;
          disableLoggingTSMI.Enabled = false;
        }
        ShowLogfileContentTSMI.Enabled = loggingEnabled;
        {
          theLogRecord = langValues.GetL(1) + selLang;
          if (loggingEnabled)
          {
            LogFile.WriteLogRecord(langValues.GetL(35));
            LogFile.WriteLogRecord(theLogRecord);
          }
          else
          {
            LogFile.WriteLogRecord(langValues.GetL(34));
          }
        }
      }
      return retval;
    }

#endregion  ---------- _File and Logging

#region ---------- _Eventhandlers


    private void SelectLanguageTSMI_Click(Object sender, EventArgs e)
    {
      SelectLanguage();
    }

    /// <summary>
    /// Only shows and focuses the entry box for a new project id. The project itself is created
    /// when Return is pressed in TBXNewPID_KeyPress.
    /// </summary>
    private void CreateNewProjectTSMI_Click(Object sender, EventArgs e)
    {
      Program.actModule = "CineFrameCatcher  CreateNewProjectTSMI_Click";

      SetText(langValues.GetM(93));
      LBLNewPID.Visible = true;
      TBXNewPID.Visible = true;
      LBLNewPID.Text = langValues.GetC(168);
      LBLNewPID.ForeColor = Color.Blue;
      TBXNewPID.Enabled = true;
      TBXNewPID.ReadOnly = false;
      TBXNewPID.Select();
    }

    private void TBXNewPID_KeyPress(Object sender, KeyPressEventArgs e)
    {
      // Keys other than Return are ignored. subDir is reset to "0" and written to the current
      // store before CreateNewProject receives the trimmed id. An empty id is passed on as it is.
      if (e.KeyChar == (char)Keys.Return)
      {
        subDir = "0";
        theProjParms.SetProjParmS("subDir", subDir);
        CreateNewProject(TBXNewPID.Text.Trim());
        LBLNewPID.Visible = false;
        TBXNewPID.Visible = false;
      }
    }

    private void CineFrameCatcher_FormClosing(Object sender, FormClosingEventArgs e)
    {
      // FormClosing only sets the flag; FormClosed reads it.
      isClosing = true;
    }

    private void CineFrameCatcher_FormClosed(Object sender, FormClosingEventArgs e)
    {
      // When closing was flagged, the program waits one second before TerminateProgram and then
      // clears the flag.
      if (isClosing) Thread.Sleep(1000);
      isClosing = false;
      TerminateProgram();
    }

    /********   File menu Eventhandlers *******************************************/

    private void ExitTSMI_Click(Object sender, EventArgs e)
    {
      SetText(langValues.GetM(91));
      TerminateProgram();
    }

    /********   Tools menu Eventhandlers *******************************************/

    private void GenerateAVSFileForVirtualDubTSMI_Click(Object sender, EventArgs e)
    {
      GenerateAVSFile();
    }

    private void EraseAllImagesInTheImageSubdirectoryTSMI_Click(Object sender, EventArgs e)
    {
      bool retval = false;
      string aString = "";

      // On success the message's "&1" placeholder is replaced by the current subDirPath.
      retval = ClearSubdirectory();
      if (retval)
      {
        aString = langValues.GetM(62);
        aString = aString.Replace("&1", subDirPath);
        SetText(aString);
      }
      else
      {
        SetText(langValues.GetM(95));
      }
    }

    /********   Logging menu Eventhandlers *******************************************/

    private void ShowLogfileContentTSMI_Click(Object sender, EventArgs e)
    {
      string aString = "";

      // The content is read into a string before the window opens, so the window shows the file as
      // it was at that moment. LogFile.CreateLogFile then runs on the same path.
      aString = LogFile.GetFileContent(logFilePath);
      LogfileWindow theFrmLogfileWindow = new LogfileWindow(aString);
      theFrmLogfileWindow.Show();
      LogFile.CreateLogFile(logFilePath);
    }

    private void ClearLogfileTSMI_Click(Object sender, EventArgs e)
    {
      // Clearing happens only while a write stream exists; otherwise the click does nothing.
      if (LogFile.logWriteStream != null)
      {
        LogFile.ClearLogFile(logFilePath);
      }
    }

    private void EnableLoggingTSMI_Click(Object sender, EventArgs e)
    {
      // With an open stream, enabling only switches the menu items and the flag. Without one,
      // CreateTheLogFile is called, which does not itself set loggingEnabled. Its menu states
      // therefore follow the flag as it already stands.
      if (LogFile.logWriteStream != null)
      {
        enableLoggingTSMI.Enabled = false;
        disableLoggingTSMI.Enabled = true;
        clearLogfileTSMI.Enabled = true;
        ShowLogfileContentTSMI.Enabled = true;
        loggingEnabled = true;
        SetText("");
      }
      else
      {
        CreateTheLogFile(logFilePath);
      }
    }

    private void DisableLoggingTSMI_Click(Object sender, EventArgs e)
    {
        // Disabling leaves clear and show enabled and does not touch the stream.
        enableLoggingTSMI.Enabled = true;
        disableLoggingTSMI.Enabled = false;
        clearLogfileTSMI.Enabled = true;
        ShowLogfileContentTSMI.Enabled = true;
        loggingEnabled = false;
        SetText("");
    }

    /********   Help menu Eventhandlers *******************************************/

    private void ShowActualParametersTSMI_Click(Object sender, EventArgs e)
    {
      // Shows the INI parameter string and the project parameter string, separated by CRLF, in a
      // modal box.
      MessageBox.Show(this, theINIParms.GetINIParmString() +
          CRLF + theProjParms.GetProjParmString(), langValues.GetC(21),
          MessageBoxButtons.OK);
    }

    private void CineFrameCatcherHelpTSMI_Click(Object sender, EventArgs e)
    {
      // Each click creates a new window and replaces the field's reference. The height is 80
      // percent of the primary screen: a 1080 pixel screen gives 864. The right edge sits 60
      // pixels from the screen's right side, 10 pixels from the top.
      theHelpWindow = new HelpWindow();
      theHelpWindow.Show();
      theHelpWindow.Height = Screen.PrimaryScreen.Bounds.Height * 80 / 100;
      theHelpWindow.Location = new Point(
          Screen.PrimaryScreen.Bounds.Width - theHelpWindow.Width - 60, 10);
    }

    private void AboutCineFrameCatcherTSMI_Click(Object sender, EventArgs e)
    {
      AboutCineFrameCatcher();
    }

    private void TestForUpdatesTSMI_Click(Object sender, EventArgs e)
    {
      TestForUpdate();
    }


    /************************Eventhandlers of   top left area ***********************/

    private void BtnFindBD_Click(Object sender, EventArgs e)
    {
      FindBaseDirectory();
    }

    private void BtnNewSD_Click(Object sender, EventArgs e)
    {
      NewImageSubDir();
    }

    private void TbxJPGQuality_TextChanged(Object sender, EventArgs e)
    {
      // Parsed as Int64 here, whereas initialization parses via double. No range is checked. On
      // invalid text, jpgQualityL and the store keep their earlier values.
      jpgQuality = TbxJPGQuality.Text.Trim();
      try
      {
        jpgQualityL = Convert.ToInt64(jpgQuality);
        SetText(langValues.GetC(133) + " jpgQuality " + jpgQuality );

        theProjParms.SetProjParmS("jpgQuality", jpgQuality);
      }
      catch (Exception)
      {
        SetText(dQ + jpgQuality + dQ + langValues.GetC(131));
      }
    }

    private void CbxNoSprockets_SelectedIndexChanged(Object sender, EventArgs e)
    {
      // No catch surrounds this parse; the values come from the combo box items.
      noSprocketsS = CbxNoSprockets.SelectedItem.ToString();
      noSprocketsI = Convert.ToInt32(noSprocketsS);
      SetText(langValues.GetC(133) + noSprocketsS);

      theProjParms.SetProjParmS("noSprockets", noSprocketsS);

      // Sixteen sprockets with steps per revolution other than 400 shows a warning, replacing the
      // confirmation text.
      if (noSprocketsI == 16)
      {
        if (stepsRevolutionI != 400)
        {
          SetText(langValues.GetM(109));
        }
      }

      BtnSelectDevice.Select();
    }

    //  setting starting velocity
    private void TbxSpeed_TextChanged(Object sender, EventArgs e)
    {
      transSpeed = TbxSpeed.Text.Trim();
      try
      {
        transSpeedI = Convert.ToInt32(transSpeed);
        SetText(langValues.GetC(133) + " transSpeed " + transSpeed );

        theProjParms.SetProjParmS("transSpeed", transSpeed);
      }
      catch (Exception)
      {
        SetText(dQ + transSpeed + dQ + langValues.GetC(131));
      }
    }


    // setting starting acceleration
    private void TbxAccel_TextChanged(Object sender, EventArgs e)
    {
      transAcceleration = TbxAccel.Text.Trim();
      try
      {
        transAccelerationI = Convert.ToInt32(transAcceleration);
        SetText(langValues.GetC(133) + " transAcceleration " + transAcceleration);

        theProjParms.SetProjParmS("transAcceleration", transAcceleration);
      }
      catch (Exception)
      {
        SetText(dQ + transAcceleration + dQ + langValues.GetC(131));
      }
    }

    // Setting the rotational speed between FrameCatcher and transport movements
    private void TbxRotSpeed_TextChanged(Object sender, EventArgs e)
    {
      rotSpeedRPM = TbxRotSpeed.Text.Trim();
      try
      {
        // rotSpeedI holds the parsed number only while it is in range. Out-of-range and
        // unparseable text both bring rotSpeedRPM back from the store.
        rotSpeedI = Convert.ToInt32(rotSpeedRPM);
        // Out of the range 1-255, as with a value that is no number, the last stored value stays in force.
        if (!(rotSpeedI < 1 || rotSpeedI > 255))
        {
          SetText(langValues.GetC(133) + " rotSpeedRPM " + rotSpeedRPM);
          theProjParms.SetProjParmS("rotSpeedRPM", rotSpeedRPM);
        }
        else
        {
          SetText(dQ + rotSpeedRPM + dQ + langValues.GetC(131));
          rotSpeedRPM = theProjParms.GetProjParmS("rotSpeedRPM");
          rotSpeedI = Convert.ToInt32(rotSpeedRPM);
        }
      }
      catch (Exception)
      {
        SetText(dQ + rotSpeedRPM + dQ + langValues.GetC(131));
        rotSpeedRPM = theProjParms.GetProjParmS("rotSpeedRPM");
      }
    }

    // value for the time between completion of the movement and the start of the
    //   function monitoring sequence.
    private void TbxTransportDelay_TextChanged(Object sender, EventArgs e)
    {
      transDelay = TbxTransportDelay.Text.Trim();
      try
      {
        transDelayI = Convert.ToInt32(transDelay);
        SetText(langValues.GetC(133) + " transDelay " + transDelay);

        theProjParms.SetProjParmS("transDelay", transDelay);
      }
      catch (Exception)
      {
        SetText(dQ + transDelay + dQ + langValues.GetC(131));
      }
    }

    private void CBXStepRev_SelectedIndexChanged(Object sender, EventArgs e)
    {
      // Changing steps per revolution does not rerun the sixteen-sprocket check made in
      // CbxNoSprockets_SelectedIndexChanged.
      stepsRevolutionS = CBXStepRev.Text.Trim();
      try
      {
        stepsRevolutionI = Convert.ToInt32(stepsRevolutionS);
        SetText(langValues.GetC(133) + " stepsRevolution " + stepsRevolutionS);

        theProjParms.SetProjParmS("stepsRevolution", stepsRevolutionS);
      }
      catch (Exception)
      {
        SetText(dQ + stepsRevolutionS + dQ + langValues.GetC(131));
      }
    }

    private void CBXNoMSPerFS_SelectedIndexChanged(Object sender, EventArgs e)
    {
      // The combo box's text, not its selected item, is parsed, so typed text is handled as well.
      msPerFS = CBXNoMSPerFS.Text.Trim();
      try
      {
        msPerFI = Convert.ToInt32(msPerFS);
        SetText(langValues.GetC(133) + " noMSperFS " + msPerFS);

        theProjParms.SetProjParmS("noMSperFS", msPerFS);
      }
      catch (Exception)
      {
        SetText(dQ + msPerFS + dQ + langValues.GetC(131));
      }
    }

    private void TbxGCFreq_TextChanged(Object sender, EventArgs e)
    {
      // Any integer is accepted, including zero or a negative value.
      freqGCS = TbxGCFreq.Text.Trim();
      try
      {
        freqGCI = Convert.ToInt32(freqGCS);
        SetText(langValues.GetC(133) + " freqGC " + freqGCS);

        theProjParms.SetProjParmS("freqGC", freqGCS);
      }
      catch (Exception)
      {
        SetText(dQ + freqGCS + dQ + langValues.GetC(131));
      }
    }

    private void TbxStartFrameNo_TextChanged(Object sender, EventArgs e)
    {
      // Like the frame count below, any integer is accepted, including a negative one. Invalid
      // text keeps startFrameI and the store unchanged.
      startFrame = TbxStartFrameNo.Text.Trim();
      try
      {
        startFrameI = Convert.ToInt32(startFrame);
        SetText(langValues.GetC(133) + " startFrame " + startFrame);

        theProjParms.SetProjParmS("startFrame", startFrame);
      }
      catch (Exception)
      {
        SetText(dQ + startFrame + dQ + langValues.GetC(131));
      }
   }

    private void TbxFrameCount_TextChanged(Object sender, EventArgs e)
    {
      // Invalid text leaves frameCountI and the stored count at their last accepted values.
      frameCount = TbxFrameCount.Text.Trim();
      try
      {
        frameCountI = Convert.ToInt32(frameCount);
        SetText(langValues.GetC(133) + " frameCount " + frameCount);

        theProjParms.SetProjParmS("frameCount", frameCount);
      }
      catch (Exception)
      {
        SetText(dQ + frameCount + dQ + langValues.GetC(131));
      }
    }
#endregion  ---------- _Eventhandlers
  }
}
