/*
 * Lets the user mark the part of a captured film frame that will be extracted, either by clicking
 * its corners in the 799x600 picture box or by stepping the X, Y, width and height spinners, and
 * then starts grabbing with that rectangle. The constructor fetches a frame through
 * CineFilmFrame.GetVideoFrame, loads the stored colour and sharpening values into CineFilmFrame's
 * static fields, and fills the spinners from the project parameters. Nearly all state is static
 * and shared with CineFilmFrame and CineFrameCatcher: the extraction rectangle in capture pixels
 * (extrImg*), the same rectangle in box pixels (destImg*, presImgRect) and two corner flags. Box
 * values are capture values divided by CineFilmFrame.shrinkRatio. The spinner handlers and a right
 * click rebuild "extrRect" and "definRect" and save the project parameters. Positioning mode runs
 * DoLoop on a worker thread that paints live frames until it ends, and StartGrabbing crops the
 * processed frame and opens or reshows the FrameCatcher.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using Accord.Imaging.Filters;
using Kaliko.ImageLibrary;

namespace CineFrameCatcher
{
/// <summary>
/// Implements IDisposable again on top of Form, so calls made through the interface reach the
/// parameterless Dispose below, which runs Dispose(true) once and then sets the disposed flag.
/// </summary>
public class FrameDefiner : Form, IDisposable
{
/// <summary>
/// Line break used in the error text that StartGrabbing writes to the main window.
/// </summary>
public static string CRLF = "\r\n";

/// <summary>
/// Set by the parameterless Dispose after its first run, so any later call does nothing.
/// </summary>
public bool disposed = false;

/// <summary>
/// Created on the first click of the apply button and reused on every later click; the grabbing
/// path makes its own temporary instance when no rotation value is stored.
/// </summary>
public FrameSettings theFrameSettings = null;

/// <summary>
/// Taken from the main window when the instance is built; GetC, GetM and GetL return the interface
/// texts by number.
/// </summary>
public Language langValues = CineFrameCatcher.langValues;

/// <summary>
/// Red draws the film-type guide lines in UpdateImageBox.
/// </summary>
public Pen redPen = new Pen(Color.Red);

/// <summary>
/// Yellow draws the corner mark after a left click and the outline after a right click or a spinner
/// change.
/// </summary>
public Pen yellowPen = new Pen(Color.Yellow);

/// <summary>
/// Green draws the finished definition rectangle, both in the constructor and for key "F" in
/// UpdateImageBox.
/// </summary>
public Pen greenPen = new Pen(Color.Green);

public string msgText = "";

/// <summary>
/// Shown in place of the frame when the darkness check returns -1 or any value not handled by the
/// constructor's switch.
/// </summary>
public Bitmap noImage = global::CineFrameCatcher.Properties.Resources.NoImageWarning;

/// <summary>
/// Passed to DrawImageBox by the Change* methods when there is no raw frame to draw.
/// </summary>
public Bitmap emptyBMP = new Bitmap(800, 600);

/// <summary>
/// Box size given to the constructor and handed to CineFilmFrame.SetDefinitionBoxSize.
/// </summary>
public static Size aPicBoxSize;
/// <summary>
/// Last constructed window; SetInvocationValues assigns it again, so it always points at the window
/// that last loaded its settings.
/// </summary>
public static FrameDefiner actInstance;

/// <summary>
/// Film type code; blank or null becomes "S8". UpdateImageBox draws guides for "S8", "N8", "16" and
/// "95" and none for other codes.
/// </summary>
public static string actMovieType;
/// <summary>
/// Read only in ChangeTopImgBorder, where 600 times this value gives the row limit; nothing in this
/// file changes it from 1.0.
/// </summary>
public static double CineFilmFrameshrinkRation = 1.0;
/// <summary>
/// Left edge of the extraction rectangle in capture pixels; the S field below holds the same number
/// as text for the project parameters.
/// </summary>
public static int extrImgTLXI = 0;
public static string extrImgTLXS = "0";
/// <summary>
/// Top edge of the extraction rectangle in capture pixels, with its text copy in the next field.
/// </summary>
public static int extrImgTLYI = 0;
public static string extrImgTLYS = "0";
/// <summary>
/// Brightness threshold; SetInitialValues replaces the starting 127 with the stored value, or with
/// 220 when none is stored.
/// </summary>
public static int brightThreshI = 127;
public static string brightThreshS = "127";
/// <summary>
/// Worker thread running DoLoop while positioning mode is on; a new one is created for every start.
/// </summary>
public static Thread doThread = null;
/// <summary>
/// After a left click this holds the top edge in capture pixels; after a right click it holds the
/// hole centre Y minus the bottom edge, which is also passed on to CineFilmFrame.tB2cHYDistance.
/// </summary>
public static int tB2HCy = 0;
/// <summary>
/// False while SetInitialValues runs inside SetInvocationValues and true once it has returned.
/// </summary>
public static bool initValSet = false;
/// <summary>
/// Worker state as ControlPositioningEnd sees it; cleared on each of its paths before its polling
/// loop.
/// </summary>
public static bool pThreadIsAlive = false;
/// <summary>
/// Loop condition of DoLoop. ControlPositioningStart and the dark-frame path in the constructor set
/// it, while ControlPositioningEnd or an exception inside DoLoop clears it.
/// </summary>
public static bool active = false;
/// <summary>
/// Snapshot of the worker's state taken right after Start and checked again in
/// ControlPositioningEnd.
/// </summary>
public static ThreadState aState;
/// <summary>
/// Box-scale rectangle built by SetStartSize; it is all zero whenever no complete rectangle could
/// be found.
/// </summary>
public static Rectangle destinationRect = new Rectangle(0, 0, 0, 0);
public static string imgWidthS = "";
public static int imgWidthI = 0;
public static string imgHeightS = "";
public static int imgHeightI = 0;
/// <summary>
/// Graphics object for the picture box, created in the constructor once the controls exist.
/// </summary>
public static Graphics gPBX;
/// <summary>
/// The four corner points are recomputed by UpdateImageBox from the rectangle it is given and used
/// to draw the yellow outline.
/// </summary>
public static Point ulPoint;
public static Point urPoint;
public static Point lrPoint;
public static Point llPoint;
/// <summary>
/// Both corner flags must be true before the grabbing button is enabled, both after a click and in
/// SetStartSize.
/// </summary>
public static bool cornerTLset = false;
public static bool cornerBRset = false;
/// <summary>
/// Bottom-right corner in capture pixels, set only by a right click; ChangeImgHeight lowers the Y
/// value to the height, and ChangeLeftImgBorder uses the X value to keep a right border.
/// </summary>
public static int extrImgBRXI = 0;
public static int extrImgBRYI = 0;
/// <summary>
/// The same rectangle in box pixels, where box value = capture value / shrinkRatio; with
/// shrinkRatio 2.0 a capture X of 400 becomes 200.
/// </summary>
public static int destImgTLXI = 0;
public static int destImgTLYI = 0;
public static int destImgBRXI = 0;
public static int destImgBRYI = 0;
public static int extrImgWidthI = 0;
public static int extrImgHeightI = 0;
public static int destImgWidthI = 0;
public static int destImgHeightI = 0;
/// <summary>
/// The rectangle actually drawn on the box; it is saved as "definRect" next to the capture-scale
/// "extrRect".
/// </summary>
public static Rectangle presImgRect;
public static Graphics picBoxGr;

public int holeCenterY;
/// <summary>
/// Capture-scale rectangle loaded from "extrRect" by the constructor and by SetInvocationValues;
/// SetStartSize uses it when the movie type matches the stored one.
/// </summary>
public Rectangle extractionRect;
/// <summary>
/// Box-scale rectangle loaded from "definRect"; the constructor and DrawImageBox draw it in green.
/// </summary>
public Rectangle definitionRect;
/// <summary>
/// Mouse button code: "L", "R" or "M" for the last pressed button, " " when no button is reported,
/// and cleared at the end of each click.
/// </summary>
public static string mouseKey;
/// <summary>
/// Signature used by SetVisibility to call itself again on the window's own thread.
/// </summary>
public delegate void SetVisibilityDel(bool isVisible, Point aLocation);
private System.Windows.Forms.Button BTNApplyChanges;
private System.Windows.Forms.Label LblLeftImgBorderAdjustment;
private System.Windows.Forms.Label LblTopImgBorderAdjustment;
private System.Windows.Forms.Label LblTrimImgHeight;
private System.Windows.Forms.NumericUpDown NUDHeightModification;
private System.Windows.Forms.Label LblTrimImgWidth;
private System.Windows.Forms.NumericUpDown NUDWidthModification;
private System.Windows.Forms.Label LblBrightnessThreshold;
private System.Windows.Forms.TextBox TbxBrightnessThreshold;
private System.Windows.Forms.Label LblExtractedSize;
private System.Windows.Forms.Label LblCalcSizeValue;
public System.Windows.Forms.Button BtnQuit;
private System.Windows.Forms.Label LblAdjustTopCorner1;
private System.Windows.Forms.Label LblAdjustTopCorner2;
private System.Windows.Forms.TextBox TBXMessages;
public System.Windows.Forms.PictureBox PBXFrame;
public System.Windows.Forms.NumericUpDown NUDLeftImgBorder;
public System.Windows.Forms.NumericUpDown NUDTopImgBorder;
private System.Windows.Forms.Button BtnStartGrabbing;
private System.Windows.Forms.Label LblImgRatio;
private System.Windows.Forms.CheckBox Cbx4to3;
private System.Windows.Forms.Button BtnMove;
private System.Windows.Forms.Button BTNUndoChanges;
public System.Windows.Forms.Button BTNControlPositioning;
public System.Windows.Forms.Button BTNSetStartSize;
private System.ComponentModel.IContainer components = null;

/// <summary>
/// Fetches up to 15 frames, 20 ms apart, until one is not dark, then branches on the final darkness
/// value: 0 sets up editing, 1 draws the frame and hides the window, and -1 or any other value
/// shows the no-image picture. The message box below appears when the fetch leaves no usable frame.
/// </summary>
public FrameDefiner(Size picBoxSize, string movieType, Point locPoint)
{
    string boxText = "";

    actInstance = this;
    Location = locPoint;
    actMovieType = movieType;
    aPicBoxSize = picBoxSize;
    // The step number returned by SetInvocationValues is kept in invocationSt; the starting value
    // is only a placeholder.
    int looper = 0, invocationSt = 104;
    // Cleared first so that a darkness value from an earlier window does not decide the branch
    // when no FrameGrabber is running.
    CineFilmFrame.isDark = 0;

    InitializeComponent();
    // Must follow InitializeComponent, because the picture box only exists after that call.
    gPBX = PBXFrame.CreateGraphics();

    // Needs the controls from InitializeComponent; it also resets the sharpening values in
    // CineFilmFrame before SetInvocationValues loads the stored ones.
    SetLables();
    if ((actMovieType == null)
        || (actMovieType.Trim().Length == 0))
    {
        actMovieType = "S8";
    }

    // Without a FrameGrabber instance no frame is fetched, and the message goes to both the main
    // window and this window.
    if (FrameGrabber.actInstance != null)
    {
        // Darkness value 1 means try again; the loop stops at the first other value, or after 15
        // tries, about 300 ms of sleeping, keeping the last frame.
        for (; looper < 15; looper++)
        {
            Thread.Sleep(20);
            ImgRetParm frameValues = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, FrameGrabber.allowGrabbing);
            CineFilmFrame.isDark = frameValues.GetDarkVal();
            CineFilmFrame.rawBitmap = frameValues.GetBitmap();
            if (CineFilmFrame.isDark == 1)
            {
                continue;
            }
            else
            {
                break;
            }
        }
        // Warns with an OK box when the fetch gave nothing or returned the no-image resource.
        if ((CineFilmFrame.rawBitmap == global::CineFrameCatcher.Properties.Resources.NoImageWarning)
            || (CineFilmFrame.rawBitmap == null))
        {
            MessageBoxButtons boxButton = MessageBoxButtons.OK;
            DialogResult retVal = MessageBox.Show(CineFrameCatcher.langValues.GetM(36), "Information - PGM", boxButton);
        }

        // When a camera is reported and there is still no frame, one more fetch is made with the
        // last argument true instead of FrameGrabber.allowGrabbing.
        if (CineFrameCatcher.cameraStatus)
        {
            if (CineFilmFrame.rawBitmap == null)
            {
                ImgRetParm frameValues = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
                CineFilmFrame.isDark = frameValues.GetDarkVal();
                CineFilmFrame.rawBitmap = frameValues.GetBitmap();
            }
        }

        switch (CineFilmFrame.isDark)
        {
            case -1:
                CineFilmFrame.rawBitmap = noImage;
                TBXMessages.Text = langValues.GetM(43);
                break;

            // Writing the real frame size into "imageWidth" and "imageHeight" comes before
            // SetInvocationValues, because SetInitialValues reads those keys back when "extrRect"
            // holds no size.
            case 0:
                CineFrameCatcher.theProjParms.SetProjParmI("imageWidth", CineFilmFrame.rawBitmap.Width);
                CineFrameCatcher.theProjParms.SetProjParmI("imageHeight", CineFilmFrame.rawBitmap.Height);
                // Loads colour, brightness, contrast and sharpening values and fills the spinners;
                // the corner flags are then cleared so the user has to confirm the rectangle
                // again.
                invocationSt = SetInvocationValues(CineFrameCatcher.movieType);
                cornerTLset = false;
                cornerBRset = false;
                CineFilmFrame.SetDefinitionBoxSize(aPicBoxSize, CineFrameCatcher.captureSize);
                definitionRect = CineFrameCatcher.theProjParms.GetProjParmR("definRect");
                extractionRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
                // Capture pixels per box pixel, for example 1598 / 799 = 2.0; every conversion
                // between extr* and dest* values in this class uses it.
                CineFilmFrame.shrinkRatio = (double)CineFrameCatcher.captureSize.Width / (double)PBXFrame.Width;
                Graphics gr1 = PBXFrame.CreateGraphics();
                gr1.DrawImage(CineFilmFrame.rawBitmap, 0, 0, PBXFrame.Width, PBXFrame.Height);
                // An all-zero definition rectangle means nothing is stored yet, so no green frame
                // is drawn.
                if ((definitionRect.X == 0) && (definitionRect.Y == 0) && (definitionRect.Width == 0) && (definitionRect.Height == 0))
                {
                    // do nothing
                }
                else
                {
                    gr1.DrawRectangle(greenPen, definitionRect);
                }
                if ((extractionRect.X < 1) && (extractionRect.Y < 1) && (extractionRect.Width < 1) && (extractionRect.Height < 1))
                {
                    extractionRect.X = (int)Math.Round(extractionRect.X * CineFilmFrame.shrinkRatio);
                    extractionRect.Y = (int)Math.Round(extractionRect.Y * CineFilmFrame.shrinkRatio);
                    extractionRect.Width = (int)Math.Round(extractionRect.Width * CineFilmFrame.shrinkRatio);
                    extractionRect.Height = (int)Math.Round(extractionRect.Height * CineFilmFrame.shrinkRatio);
                }
                // The grabbing button stays disabled here; it is enabled only once both corners
                // are set by a click or by SetStartSize.
                BTNSetStartSize.Enabled = true;
                BtnStartGrabbing.Enabled = false;
                BTNApplyChanges.Enabled = true;
                BTNControlPositioning.Enabled = true;
                BTNControlPositioning.Select();
                // Builds the preview chain from the last grabbed frame: rotation, then sharpening,
                // then colour, brightness and contrast with gamma fixed at 1.0, each step working
                // on the result of the one before.
                CineFilmFrame.changedBitmap = AuxiliaryFunctions.SetRotationResult(CineFilmFrame.lastGrabbedFrame, CineFilmFrame.rotangle);
                CineFilmFrame.changedBitmap = AuxiliaryFunctions.ShowSharpeningResult(CineFilmFrame.changedBitmap, CineFilmFrame.radius,
                                                                                      CineFilmFrame.strengthF, CineFilmFrame.threshold);
                CineFilmFrame.changedBitmap = AuxiliaryFunctions.ShowColorChangeResult(CineFilmFrame.changedBitmap, CineFilmFrame.deltaRedI, CineFilmFrame.deltaGreenI, 
                                                                                  CineFilmFrame.deltaBlueI, CineFilmFrame.brightnessF, CineFilmFrame.contrastI, 1.0f);
                // Stores a copy, so later changes to changedBitmap leave the tested image as it
                // is.
                CineFilmFrame.fullyTestedImage = (Bitmap)CineFilmFrame.changedBitmap.Clone();
                break;

            // Still dark after the retries: UpdateImageBox with key "M" paints
            // CineFilmFrame.rawBitmap without any marks, whatever bitmap is passed in.
            case 1:
                boxText = UpdateImageBox(noImage, "M", Rectangle.Empty );
                BTNControlPositioning.Enabled = true;
                BTNControlPositioning.Select();
                TBXMessages.Text = "";
                cornerTLset = false;
                cornerBRset = false;
                BTNUndoChanges.Enabled = true;
                BTNApplyChanges.Enabled = false;
                BTNSetStartSize.Enabled = false;
                BtnStartGrabbing.Enabled = false;
                // Puts the positioning button into the same state ControlPositioningStart gives
                // it, so its next click goes to ControlPositioningEnd.
                BTNControlPositioning.Text = CineFrameCatcher.langValues.GetC(210);
                active = true;
                BtnQuit.Enabled = true;
                // Saves the project parameters, re-enables the main window's define button and
                // hides this window.
                BtnQuit_Click(this, null);
                TBXMessages.Text = langValues.GetM(85);
                BTNControlPositioning.Enabled = true;
                BTNControlPositioning.Select();
                break;

            // Any darkness value other than -1, 0 or 1 is handled like -1.
            default:
                CineFilmFrame.rawBitmap = noImage;
                TBXMessages.Text = langValues.GetM(43);
                break;
        }
    }
    else
    {
        CineFrameCatcher.actInstance.SetText(langValues.GetM(145));
        TBXMessages.Text = langValues.GetM(145);
    }
}

/// <summary>
/// Loads the stored image adjustments into CineFilmFrame, then fills the spinners and rectangles
/// from the project parameters with their change handlers detached, and returns the last step
/// marker, 423 after a normal run. Each empty stored text gets a default in both fields: 0 for
/// colour and contrast, brightness 1.0, radius 3.0, strength 0.55 and threshold 3.
/// </summary>
public int SetInvocationValues(string movieType)
{
    int st = 221;

    CineFilmFrame.deltaRedS = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed");
    // Non-empty texts go through Convert.ToInt32, which throws on text that is not a whole number;
    // nothing in this method catches it.
    if (CineFilmFrame.deltaRedS.Length == 0)
    {
        CineFilmFrame.deltaRedS = "0";
        CineFilmFrame.deltaRedI = 0;
    }
    else
    {
        CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS);
    }

    st = 232;
    CineFilmFrame.deltaGreenS = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen");
    if (CineFilmFrame.deltaGreenS.Length == 0)
    {
        CineFilmFrame.deltaGreenS = "0";
        CineFilmFrame.deltaGreenI = 0;
    }
    else
    {
        CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS);
    }

    st = 243;
    CineFilmFrame.deltaBlueS = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue");
    if (CineFilmFrame.deltaBlueS.Length == 0)
    {
        CineFilmFrame.deltaBlueS = "0";
        CineFilmFrame.deltaBlueI = 0;
    }
    else
    {
        CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS);
    }

    st = 254;
    CineFilmFrame.brightnessS = CineFrameCatcher.theProjParms.GetProjParmS("brightness");
    if (CineFilmFrame.brightnessS.Length == 0)
    {
        CineFilmFrame.brightnessS = "1.0";
        CineFilmFrame.brightnessF = 1.0f;
    }
    else
    {
        // Brightness is stored as a percentage ("100" gives 1.0) and parsed with the current
        // culture. Radius and strength below swap ',' for '.' and parse invariantly, so "0,55" and
        // "0.55" both give 0.55.
        CineFilmFrame.brightnessF = (float)(Convert.ToDouble(CineFilmFrame.brightnessS) / 100.0);
    }

    st = 272;
    CineFilmFrame.contrastS = CineFrameCatcher.theProjParms.GetProjParmS("deltaContr");
    if (CineFilmFrame.contrastS.Length == 0)
    {
        CineFilmFrame.contrastS = "0";
        CineFilmFrame.contrastI = 0;
    }
    else
    {
        CineFilmFrame.contrastI = Convert.ToInt32(CineFilmFrame.contrastS);
    }

    st = 276;
    // Unlike the integer values, the default text is stored and then parsed by the common line
    // below, so radius and strength always come from their text fields.
    CineFilmFrame.radiusS = CineFrameCatcher.theProjParms.GetProjParmS("shRadius");
    if (CineFilmFrame.radiusS.Length == 0)
    {
        CineFilmFrame.radiusS = "3.0";
    }
    CineFilmFrame.radius = (float)double.Parse(CineFilmFrame.radiusS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

    CineFilmFrame.strengthS = CineFrameCatcher.theProjParms.GetProjParmS("shStrength");
    if (CineFilmFrame.strengthS.Length == 0)
    {
        CineFilmFrame.strengthS = "0.55";
    }
    CineFilmFrame.strengthF = (float)double.Parse(CineFilmFrame.strengthS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

    st = 290;
    // The key is spelled "shTreshold" here and in BTNUndoChanges_Click; both places must use the
    // same key.
    CineFilmFrame.thresholdS = CineFrameCatcher.theProjParms.GetProjParmS("shTreshold");
    if (CineFilmFrame.thresholdS.Length == 0)
    {
        CineFilmFrame.thresholdS = "3";
        CineFilmFrame.threshold = 3;
    }
    else
    {
        CineFilmFrame.threshold = Convert.ToInt32(CineFilmFrame.thresholdS);
    }

    st = 301;
    actInstance = this;

    msgText = "";

    initValSet = false;
    SetInitialValues(movieType, CineFilmFrame.GetCaptureSize());
    initValSet = true;
    extractionRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
    // Detaches the four spinner handlers, so that setting spinner values below does not run the
    // Change* methods and save the parameters; ManagerImgParmRecognition(true) at the end attaches
    // them again.
    ManagerImgParmRecognition(false);
    // Width and height both at most 1 mean no extraction is stored: the whole frame becomes the
    // size and the size label shows "? x ?".
    if ((extractionRect.Width <= 1) && (extractionRect.Height <= 1))
    {
        TBXMessages.Text = langValues.GetM(104);
        LblCalcSizeValue.Text = " ? x ? ";
        extrImgTLXI = 0;
        extrImgTLYI = 0;
        extrImgWidthI = CineFilmFrame.rawBitmap.Width;
        NUDWidthModification.Value = 0;
        extrImgHeightI = CineFilmFrame.rawBitmap.Height;
        NUDHeightModification.Value = 0;
        st = 320;
    }
    else  // already defined image size and position
    {
        BTNSetStartSize.Enabled = true;
        BTNSetStartSize.Select();
        definitionRect = CineFrameCatcher.theProjParms.GetProjParmR("definRect");
        // An X of 0 or 1 counts as unset, and the stored "ulPointX" is used instead; values
        // outside 0 to 800 become 0, which keeps them inside the left spinner's maximum of 800.
        if (definitionRect.X <= 1)
        {
            definitionRect.X = 0;
        }
        if (definitionRect.X <= 1)
        {
            extrImgTLXI = CineFrameCatcher.theProjParms.GetProjParmI("ulPointX");
            if ((extrImgTLXI < 0) || (extrImgTLXI > 800))
            {
                extrImgTLXI = 0;
            }
        }
        else
        {
            extrImgTLXI = definitionRect.X;
        }
        NUDLeftImgBorder.ValueChanged -= new System.EventHandler(NUDLeftImgBorder_ValueChanged);
        NUDLeftImgBorder.Value = extrImgTLXI;
        NUDLeftImgBorder.ValueChanged -= new System.EventHandler(NUDLeftImgBorder_ValueChanged);

        st = 343;
        // Same rule for Y with the limit 600, the top spinner's maximum; a larger value assigned
        // to the spinner would throw.
        if (definitionRect.Y <= 0)
        {
            extrImgTLYI = CineFrameCatcher.theProjParms.GetProjParmI("ulPointY");
            if ((extrImgTLYI < 0) || (extrImgTLYI > 600))
            {
                extrImgTLYI = 0;
            }
        }
        else
        {
            extrImgTLYI = definitionRect.Y;
        }
        NUDTopImgBorder.ValueChanged -= new System.EventHandler(NUDTopImgBorder_ValueChanged);
        NUDTopImgBorder.Value = extrImgTLYI;
        NUDTopImgBorder.ValueChanged += new System.EventHandler(NUDTopImgBorder_ValueChanged);
        st = 259;
        // A width of 0 or less falls back to "imageWidth", and values outside 0 to the frame width
        // become the frame width.
        if (definitionRect.Width <= 0)
        {
            extrImgWidthI = CineFrameCatcher.theProjParms.GetProjParmI("imageWidth");
            if ((extrImgWidthI < 0) || (extrImgWidthI > CineFilmFrame.rawBitmap.Width))
            {
                extrImgWidthI = CineFilmFrame.rawBitmap.Width;
            }
        }
        else
        {
            extrImgWidthI = definitionRect.Width;
        }
        NUDWidthModification.ValueChanged -= new System.EventHandler(NUDWidthModification_ValueChanged);
        // The width spinner accepts up to 6000; the width comes from definRect or is capped at the
        // frame width.
        NUDWidthModification.Value = extrImgWidthI;
        NUDWidthModification.ValueChanged += new System.EventHandler(NUDWidthModification_ValueChanged);
        st = 375;
        // Height follows the same rule as width, with "imageHeight" and the frame height as the
        // limit.
        if (definitionRect.Height <= 0)
        {
            extrImgHeightI = CineFrameCatcher.theProjParms.GetProjParmI("imageHeight");
            if ((extrImgHeightI < 0) || (extrImgHeightI > CineFilmFrame.rawBitmap.Height))
            {
                extrImgHeightI = CineFilmFrame.rawBitmap.Height;
            }
        }
        else
        {
            extrImgHeightI = definitionRect.Height;
        }
        NUDHeightModification.ValueChanged -= new System.EventHandler(NUDHeightModification_ValueChanged);
        NUDHeightModification.Value = 0;            // allow user to change height and width for the 4/3 adjustment
        NUDHeightModification.ValueChanged += new System.EventHandler(NUDHeightModification_ValueChanged);

        st = 391;
        // The resolved values are saved as the new "definRect"; for example, a stored rectangle
        // (0, 0, 0, 0) with ulPointX 40 and ulPointY 20 becomes (40, 20, frame width, frame
        // height) when the stored sizes are within the frame.
        definitionRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI, extrImgHeightI);
        CineFrameCatcher.theProjParms.SetProjParmR("definRect", definitionRect);
        CineFrameCatcher.theProjParms.SaveProjParms();
    }

    st = 396;
    // The top-left flag is true when either edge is positive; the bottom-right flag depends only
    // on extrImgBRXI and extrImgBRYI, which only a right click sets.
    if ((extrImgTLXI <= 0) && (extrImgTLYI <= 0))
    {
        cornerTLset = false;
    }
    else
    {
        cornerTLset = true;
        cornerBRset = false;
    }
    if ((extrImgBRXI <= 0) && (extrImgBRYI <= 0))
    {
        cornerBRset = false;
    }
    else
    {
        cornerBRset = true;
    }
    st = 416;
    // Stretching makes the frame fill the box whatever its pixel size, which is why box and
    // capture coordinates differ by shrinkRatio.
    PBXFrame.SizeMode = PictureBoxSizeMode.StretchImage;
    PBXFrame.Image = CineFilmFrame.rawBitmap;

    BTNSetStartSize.Enabled = true;
    BTNControlPositioning.Enabled = true;
    BTNControlPositioning.Select();

    ManagerImgParmRecognition(true);
    st = 423;
    return st;
}

/// <summary>
/// Runs Dispose(true) and suppresses finalization only on the first call; the flag is set after
/// both calls, so an exception in Dispose(true) leaves it false.
/// </summary>
public void Dispose()
{
    if (!this.disposed)
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        this.disposed = true;
    }
}

/// <summary>
/// Finalizer path: Dispose(false) skips the container and only calls the base class.
/// </summary>
~FrameDefiner()
{
    Dispose(false);
}

/// <summary>
/// Copies the raw frame into fullyTestedImage, draws it, and then acts on the positioning button's
/// label: a text starting with "E" shows message 148, and a text starting with "S" prepares the
/// image and runs SetStartSize when the frame is not dark.
/// </summary>
public void BTNSetStartSize_Click(object sender, EventArgs e)
{
    if (CineFilmFrame.rawBitmap == null)
    {
        // The result is not used; the copy below relies on GetVideoFrame storing the new frame in
        // CineFilmFrame.rawBitmap.
        CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
    }
    CineFilmFrame.fullyTestedImage = (Bitmap)CineFilmFrame.rawBitmap.Clone();
    TBXMessages.Text = "";
    DrawImageBox(ref CineFilmFrame.rawBitmap);
    this.Validate();
    //now continue with normal processing
    if (BTNControlPositioning.Text.StartsWith("E"))
    {
        TBXMessages.Text = CineFrameCatcher.langValues.GetM(148);
    }
    else if (BTNControlPositioning.Text.StartsWith("S"))
    {
        TBXMessages.Text = "";
        mouseKey = "M";
        // PrepareAppearence works on the copy made above; SetStartSize then only reads its width
        // and height, and only when the movie type differs from the stored one.
        CineFilmFrame.fullyTestedImage = CineFilmFrame.PrepareAppearence(CineFilmFrame.fullyTestedImage, true);
        if (CineFilmFrame.isDark == 0)
        {
            mouseKey = "M";
            SetStartSize(CineFilmFrame.fullyTestedImage);
        }
    }
}

/// <summary>
/// Works out the extraction rectangle and returns its box-scale size, or Size.Empty. It uses
/// extractionRect or the stored corner and size when the movie type matches the stored one, and the
/// whole bitmap when it does not. Only when all four values are positive are the spinners, the
/// Change* methods and destinationRect updated.
/// </summary>
public Size SetStartSize(Bitmap newBitmap)
{
    Size chosenSize = Size.Empty;

    // For a board type starting with "A" the main window's handler for that board is called;
    // otherwise the sprocket count is read, and a blank value counts as 1.
    if (CineFrameCatcher.boardType.StartsWith("A"))
    {
        CineFrameCatcher.actInstance.BtnArduinoMC_Click(this, null);
    }
    else
    {
        string noSpStr = CineFrameCatcher.theProjParms.GetProjParmS("noSprockets").Trim();
        if (noSpStr.Length < 1)
        {
            noSpStr = "1";
        }
        CineFrameCatcher.noSprocketsI = Convert.ToInt32(noSpStr);
    }

    if (CineFrameCatcher.movieType == CineFrameCatcher.theProjParms.GetProjParmS("movieType"))
    {
        // An all-zero extractionRect is rebuilt from the stored keys. Values of 1 or less become
        // 0, and positive sizes lose the offset plus a 5-pixel margin; for example, imageWidth
        // 1280 and ulPointX 40 give a width of 1235.
        if ((extractionRect.X == 0) && (extractionRect.Y == 0) && (extractionRect.Width == 0) && (extractionRect.Height == 0))
        {
            extrImgTLXI = CineFrameCatcher.theProjParms.GetProjParmI("ulPointX");
            if (extrImgTLXI <= 1)
            {
                extrImgTLXI = 0;
            }
            extrImgTLYI = CineFrameCatcher.theProjParms.GetProjParmI("ulPointY");
            if (extrImgTLYI <= 1)
            {
                extrImgTLYI = 0;
            }
            extrImgWidthI = CineFrameCatcher.theProjParms.GetProjParmI("imageWidth");
            if (extrImgWidthI <= 1)
            {
                extrImgWidthI = 0;
            }
            if (extrImgWidthI > 0)
            {
                extrImgWidthI = extrImgWidthI - extrImgTLXI - 5;
            }
            extrImgHeightI = CineFrameCatcher.theProjParms.GetProjParmI("imageHeight");
            if (extrImgHeightI <= 1)
            {
                extrImgHeightI = 0;
            }
            if (extrImgHeightI > 0)
            {
                extrImgHeightI = extrImgHeightI - extrImgTLYI - 5;
            }
        }
        else
        {
            extrImgTLXI = extractionRect.X;
            extrImgTLYI = extractionRect.Y;
            extrImgWidthI = extractionRect.Width;
            extrImgHeightI = extractionRect.Height;
        }
    }
    else
    {
        extrImgTLXI = 0;
        extrImgTLYI = 0;
        extrImgWidthI = newBitmap.Width;
        extrImgHeightI = newBitmap.Height;
    }

    // The top-left flag needs an X or Y above 1.
    if ((extrImgTLXI <= 1) && (extrImgTLYI <= 1))
    {
        cornerTLset = false;
    }
    else
    {
        cornerTLset = true;
    }
    if ((extrImgBRXI <= 0) && (extrImgBRYI <= 0))
    {
        cornerBRset = true;
    }
    else
    {
        cornerBRset = false;
    }

    try
    {
        TBXMessages.Text = "actImgTLXI  " + extrImgTLXI.ToString() + " actImgTLYI " + extrImgTLYI.ToString() + " actImgWidthI " + extrImgWidthI.ToString() + " actImgHeightI " + extrImgHeightI.ToString();

        // All four values must be positive, so an extraction starting at X 0 or Y 0 is treated as
        // undefined here and everything is reset to zero.
        if ((extrImgTLXI > 0) && (extrImgTLYI > 0) && (extrImgWidthI > 0) && (extrImgHeightI > 0))
        {
            if (extrImgTLXI > 0)
            {
                // Setting a spinner raises ValueChanged when the value changes, so with the
                // handlers attached the matching Change* method can run once from the event and
                // once from the explicit call.
                NUDLeftImgBorder.Value = extrImgTLXI;
                ChangeLeftImgBorder(extrImgTLXI, extrImgTLYI);
                // Converts to box pixels: with shrinkRatio 2.0, a left edge of 100 becomes 50.
                destImgTLXI = Convert.ToInt32(Math.Round(extrImgTLXI / CineFilmFrame.shrinkRatio));
            }
            if (extrImgTLYI > 0)
            {
                NUDTopImgBorder.Value = extrImgTLYI;
                ChangeTopImgBorder(extrImgTLXI, extrImgTLYI);
                destImgTLYI = Convert.ToInt32(Math.Round(extrImgTLYI / CineFilmFrame.shrinkRatio));
            }
            if (extrImgWidthI > 0)
            {
                NUDWidthModification.Value = extrImgWidthI;
                ChangeImgWidth(extrImgWidthI);
                destImgWidthI = Convert.ToInt32(Math.Round(extrImgWidthI / CineFilmFrame.shrinkRatio));
            }
            if (extrImgHeightI > 0)
            {
                NUDHeightModification.Value = extrImgHeightI;
                ChangeImgHeight(extrImgHeightI);
                destImgHeightI = Convert.ToInt32(Math.Round(extrImgHeightI / CineFilmFrame.shrinkRatio));
            }
            destinationRect = new Rectangle(destImgTLXI, destImgTLYI, destImgWidthI, destImgHeightI);
            cornerTLset = true;
            cornerBRset = true;
            chosenSize = new Size(destImgWidthI, destImgHeightI);
        }
        else
        {
            cornerTLset = false;
            cornerBRset = false;
            extrImgTLXI = 0;
            extrImgTLYI = 0;
            extrImgWidthI = 0;
            extrImgHeightI = 0;
            NUDLeftImgBorder.Value = extrImgTLXI;
            NUDTopImgBorder.Value = extrImgTLYI;
            NUDWidthModification.Value = extrImgWidthI;
            NUDHeightModification.Value = extrImgHeightI;
            destinationRect = new Rectangle(0, 0, 0, 0);
            chosenSize = Size.Empty;
            TBXMessages.Text = langValues.GetM(104);
        }
    }
    catch (Exception ex)
    {
        CineFrameCatcher.actInstance.SetText(langValues.GetM(113));
        TBXMessages.Text = langValues.GetM(113);
        cornerTLset = false;
        cornerBRset = false;
        extrImgTLXI = 0;
        extrImgTLYI = 0;
        extrImgWidthI = 960;
        extrImgHeightI = 720;
        NUDLeftImgBorder.Value = extrImgTLXI;
        NUDTopImgBorder.Value = extrImgTLYI;
        NUDWidthModification.Value = 0;
        NUDHeightModification.Value = 0;
        destinationRect = new Rectangle(0, 0, 0, 0);
        chosenSize = Size.Empty;
    }
    // Both flags decide the button state, and with both set the returned size is rebuilt from the
    // destImg* fields.
    if ((cornerTLset) && (cornerBRset))
    {
        chosenSize = new Size(destImgWidthI, destImgHeightI);
        BtnStartGrabbing.Enabled = true;
        BtnStartGrabbing.Select();
    }
    else
    {
        BtnStartGrabbing.Enabled = false;
        TBXMessages.Text = CineFrameCatcher.langValues.GetM(140);
    }
    return chosenSize;
}

/// <summary>
/// Unchecking the 4:3 box has no effect on the width, because its handler only acts on a checked
/// box.
/// </summary>
private void BtnStartGrabbing_Click(object sender, EventArgs e)
{
    Cbx4to3.Checked = false;
    StartGrabbing();
}

/// <summary>
/// Crops the processed frame to the stored extraction rectangle, fixes the grabbing start point at
/// the rectangle's centre, and shows the FrameCatcher, reusing the shared instance when there is
/// one. Any exception is caught and reported in the main window.
/// </summary>
public void StartGrabbing()
{
    string msg = "";

    if (CineFrameCatcher.boardType.StartsWith("A"))
    {
        CineFrameCatcher.actInstance.BtnArduinoMC_Click(this, null);
        CineFrameCatcher.actInstance.SetText("Arduino Cmd = " + CineFrameCatcher.individualMoveCommand);
    }
    else
    {
        CineFrameCatcher.actInstance.SetText("");
    }

    try
    {
        // A project whose frame settings window never opened gets the defaults that window's load writes.
        if (CineFrameCatcher.theProjParms.GetProjParmS("rotValue").Length < 1) { new FrameSettings(this, Location).BTNReturn_Click(this, null); }
        // The rectangle is taken from the saved "extrRect", so spinner and click changes only
        // count once they have been saved.
        CineFilmFrame.orgExtractRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
        // Goes ahead unless a stored dimension is negative; otherwise message 104 is shown.
        if ((CineFilmFrame.orgExtractRect.Width >= 0) && (CineFilmFrame.orgExtractRect.Height >= 0))
        {
            AuxiliaryFunctions.SetBitmap(CineFilmFrame.changedBitmap);

            // Key "F" draws the green rectangle and moves the focus to the start-size button.
            msg = UpdateImageBox(CineFilmFrame.changedBitmap, "F", presImgRect);   // changedBitmap
            // The cropped bitmap is shared by FrameGrabber.targetBMP and CineFilmFrame.targetBMP.
            FrameGrabber.targetBMP = AuxiliaryFunctions.TrimBitmap(CineFilmFrame.changedBitmap, CineFilmFrame.orgExtractRect);
            FrameCatcher theFrameCatcher = CineFrameCatcher.theFrameCatcher;
            CineFrameCatcher.startURL = CineFrameCatcher.subDirPath;
            CineFilmFrame.targetBMP = FrameGrabber.targetBMP;
            // The start path must end with the separator in bSl before it is handed to the
            // FrameCatcher.
            if (CineFrameCatcher.startURL.EndsWith(CineFrameCatcher.bSl) == false)
            {
                CineFrameCatcher.startURL = CineFrameCatcher.subDirPath + CineFrameCatcher.bSl;
            }
            // Refreshes the main window's start frame before startFrameI is passed on below.
            CineFrameCatcher.actInstance.UpdateStartFrame();

            CineFilmFrame.xLeftBorderStart = 0;
            // Centre of the extraction rectangle in capture pixels; for example, (100, 50, 800,
            // 600) gives (500, 350).
            CineFilmFrame.xImageCenterStart = CineFilmFrame.orgExtractRect.X + (CineFilmFrame.orgExtractRect.Width / 2);
            CineFilmFrame.yImageCenterStart = CineFilmFrame.orgExtractRect.Y + (CineFilmFrame.orgExtractRect.Height / 2);

            if (theFrameCatcher != null)
            {
                theFrameCatcher.ReshowCatcher(CineFrameCatcher.startURL, CineFrameCatcher.actTargetSize,
                                              CineFrameCatcher.startFrameI, CineFrameCatcher.frameCountI, 
                                              CineFrameCatcher.actImgType);
            }
            else
            {
                //start single instance of frameCatcher
                bool parmsOK = FrameCatcherParmsOK();
                if (parmsOK)
                {
                    theFrameCatcher = new FrameCatcher(CineFrameCatcher.startURL, CineFrameCatcher.actTargetSize, CineFrameCatcher.startFrameI, 
                                                       CineFrameCatcher.frameCountI, CineFrameCatcher.actImgType);
                }
                else
                {
                    theFrameCatcher = null;
                    CineFrameCatcher.theFrameCatcher = theFrameCatcher;
                    CineFrameCatcher.actInstance.SetText(CineFrameCatcher.langValues.GetM(101));
                }
            }
        }
        else
        {
            TBXMessages.Text = langValues.GetM(104);
        }
    }
    catch (Exception exFI)
    {
        // A null subDirPath is replaced by "0" so the error text below can be built.
        if ((CineFrameCatcher.subDirPath == null) || (CineFrameCatcher.subDirPath == null))
        {
            CineFrameCatcher.subDirPath = "0";
        }
        CineFrameCatcher.actInstance.SetText("Error in module FrameDesigner.StartGrabbing() - stmts 440 to 492. subdirPath set to 0." + CRLF +
            "Check for orrect subDirPath = " + CineFrameCatcher.subDirPath);
    }
}

/// <summary>
/// Counts failed checks on the shared catcher values: an empty start path, a null target size, and
/// a negative start frame or frame count. Any failure makes the result false.
/// </summary>
public static bool FrameCatcherParmsOK()
{
    int parmsMissing = 0;
    bool retVal = true;

    if (CineFrameCatcher.startURL.Length < 1)
    {
        parmsMissing++;
    }

    if (CineFrameCatcher.actTargetSize == null)
    {
        parmsMissing++;
    }
    if (CineFrameCatcher.startFrameI < 0)
    {
        parmsMissing++;
    }

    if (CineFrameCatcher.frameCountI < 0)
    {
        parmsMissing++;
    }

    if (CineFrameCatcher.actImgType.Length < 0)
    {
        parmsMissing++;
    }

    if (parmsMissing > 0)
    {
        retVal = false;
    }

    return retVal;
}

/// <summary>
/// Resets rotation, colour and contrast to zero and brightness to 100 % and saves them. The
/// sharpening values are written back unchanged.
/// </summary>
private void BTNUndoChanges_Click(object sender, EventArgs e)
{
    string msgText = "";
    // A fresh frame is fetched before the values are reset, so the redraw at the end shows the
    // current picture.
    CineFilmFrame.GetVideoFrame(actMovieType, true, true);

    CineFilmFrame.rotangle = 0.0;
    CineFilmFrame.rotangleS = "0";
    CineFrameCatcher.theProjParms.SetProjParmS("rotValue", CineFilmFrame.rotangleS);
    CineFilmFrame.deltaRedS = "0";
    CineFilmFrame.deltaRedI = 0;
    CineFrameCatcher.theProjParms.SetProjParmS("deltaRed", CineFilmFrame.deltaRedS);
    CineFilmFrame.deltaGreenS = "0";
    CineFilmFrame.deltaGreenI = 0;
    CineFrameCatcher.theProjParms.SetProjParmS("deltaGreen", CineFilmFrame.deltaGreenS);
    CineFilmFrame.deltaBlueS = "0";
    CineFilmFrame.deltaBlueI = 0;
    CineFrameCatcher.theProjParms.SetProjParmS("deltaBlue", CineFilmFrame.deltaBlueS);
    CineFilmFrame.brightnessS = "100";
    CineFilmFrame.brightnessF = 1f;
    CineFrameCatcher.theProjParms.SetProjParmS("brightness", CineFilmFrame.brightnessS);
    CineFilmFrame.contrastS = "0";
    CineFilmFrame.contrastI = 0;
    CineFrameCatcher.theProjParms.SetProjParmS("deltaContr", CineFilmFrame.contrastS);
    CineFrameCatcher.theProjParms.SetProjParmS("shRadius", CineFilmFrame.radiusS);
    CineFrameCatcher.theProjParms.SetProjParmS("shStrength", CineFilmFrame.strengthS);
    CineFrameCatcher.theProjParms.SetProjParmS("shTreshold", CineFilmFrame.thresholdS);
    // All reset values are saved in one write before the frame is redrawn.
    CineFrameCatcher.theProjParms.SaveProjParms();
    // Key "M" redraws the raw frame without marks.
    msgText = UpdateImageBox(CineFilmFrame.rawBitmap, "M", presImgRect);
}

/// <summary>
/// Saves, re-enables the main window's define button and only hides the window, so the instance and
/// its static state remain for SetVisibility to show again.
/// </summary>
private void BtnQuit_Click(object sender, EventArgs e)
{
    CineFrameCatcher.theProjParms.SaveProjParms();
    CineFrameCatcher.actInstance.BtnDefineFrame.Enabled = true;
    this.Hide();
}

/// <summary>
/// Moves the left edge to the spinner value, passing the top spinner's value along; any exception
/// is swallowed, leaving whatever fields were already changed.
/// </summary>
private void NUDLeftImgBorder_ValueChanged(object sender, EventArgs e)
{
    try
    {
        Int32 imgTLXI;
        Int32 imgTLYI;
        imgTLXI = Convert.ToInt32(NUDLeftImgBorder.Value);
        imgTLYI = Convert.ToInt32(NUDTopImgBorder.Value);
        extrImgTLXI = Convert.ToInt32(imgTLXI);
        ChangeLeftImgBorder(imgTLXI, imgTLYI);
    }
    catch (Exception ex1)
    {
    }
}

/// <summary>
/// ChangeTopImgBorder stores "ulPointY" as text and this handler stores it again as a number.
/// </summary>
private void NUDTopImgBorder_ValueChanged(object sender, EventArgs e)
{
    try
    {
        extrImgTLYI = Convert.ToInt32(NUDTopImgBorder.Value);
        ChangeTopImgBorder(extrImgTLXI, extrImgTLYI);
        CineFrameCatcher.theProjParms.SetProjParmI("ulPointY", extrImgTLYI);
    }
    catch (Exception ex2)
    {
    }
}

/// <summary>
/// The decimal spinner value is truncated to an integer, and the height is also stored as
/// "imageHeight", which ChangeLeftImgBorder and ChangeTopImgBorder read back.
/// </summary>
private void NUDHeightModification_ValueChanged(object sender, EventArgs e)
{
    try
    {
        decimal imgHeight = (decimal)(int)NUDHeightModification.Value;
        extrImgHeightI = Convert.ToInt32(imgHeight);
        ChangeImgHeight(extrImgHeightI);
        CineFrameCatcher.theProjParms.SetProjParmI("imageHeight", extrImgHeightI);
    }
    catch (Exception ex3)
    {
    }
}

/// <summary>
/// Width counterpart of the height handler: the value goes through ChangeImgWidth and is stored as
/// "imageWidth".
/// </summary>
private void NUDWidthModification_ValueChanged(object sender, EventArgs e)
{
    try
    {
        decimal imgWidth = (decimal)(int)NUDWidthModification.Value;
        extrImgWidthI = Convert.ToInt32(imgWidth);
        ChangeImgWidth(extrImgWidthI);
        CineFrameCatcher.theProjParms.SetProjParmI("imageWidth", extrImgWidthI);
    }
    catch (Exception ex3)
    {
    }
}

/// <summary>
/// Adds or removes all four spinner handlers together. Adds and removes must stay in pairs, because
/// adding a handler that is already attached makes it run twice per change.
/// </summary>
private void ManagerImgParmRecognition(bool recognize)
{
    if (recognize == true)
    {
        NUDLeftImgBorder.ValueChanged += new System.EventHandler(NUDLeftImgBorder_ValueChanged);
        NUDTopImgBorder.ValueChanged += new System.EventHandler(NUDTopImgBorder_ValueChanged);
        NUDWidthModification.ValueChanged += new System.EventHandler(NUDWidthModification_ValueChanged);
        NUDHeightModification.ValueChanged += new System.EventHandler(NUDHeightModification_ValueChanged);
    }

    if (recognize == false)
    {
        NUDLeftImgBorder.ValueChanged -= new System.EventHandler(NUDLeftImgBorder_ValueChanged);
        NUDTopImgBorder.ValueChanged -= new System.EventHandler(NUDTopImgBorder_ValueChanged);
        NUDWidthModification.ValueChanged -= new System.EventHandler(NUDWidthModification_ValueChanged);
        NUDHeightModification.ValueChanged -= new System.EventHandler(NUDHeightModification_ValueChanged);
    }
}

/// <summary>
/// Sets a new left edge and derives the rest from the stored size. If the rectangle would reach 800
/// box pixels' worth of capture width, the width is cut to the frame, keeping a right border from
/// extrImgBRXI, and the height is forced to 4:3 in box pixels. Example with shrinkRatio 2.0, frame
/// width 1598, left 100 and stored width 1560: 1660 &gt;= 1600, so the width becomes 1498, the box
/// rectangle 749 x 561, and the extraction height 1122.
/// </summary>
private void ChangeLeftImgBorder(int leftImgBrdShiftI, int topImgBrdShiftI)
{
    string msgText = "";
    // The copy is only passed to UpdateImageBox, which draws CineFilmFrame.rawBitmap itself.
    Bitmap iconImgBM = new Bitmap(CineFilmFrame.rawBitmap);

    try
    {
        if (iconImgBM != null)
        {
            extrImgTLXI = leftImgBrdShiftI;
            extrImgTLXS = Convert.ToString(extrImgTLXI).Trim();
            destImgTLXI = (int)Math.Round(extrImgTLXI / CineFilmFrame.shrinkRatio);

            extrImgWidthI = Convert.ToInt32(CineFrameCatcher.theProjParms.GetProjParmI("imageWidth"));
            extrImgHeightI = Convert.ToInt32(CineFrameCatcher.theProjParms.GetProjParmI("imageHeight"));
            CineFrameCatcher.actInstance.SetText("");
            CineFrameCatcher.theProjParms.SetProjParmS("ulPointX", extrImgTLXS);
            // The limit is 800 box pixels in capture pixels; a stored width that still fits keeps
            // its value.
            if (extrImgWidthI + extrImgTLXI >= (800.0 * CineFilmFrame.shrinkRatio))
            {
                int rightImgBorder;
                if ((extrImgBRXI != 0) && (extrImgBRXI < CineFilmFrame.rawBitmap.Width))
                {
                    rightImgBorder = CineFilmFrame.rawBitmap.Width - extrImgBRXI;
                }
                else
                {
                    rightImgBorder = 0;
                }
                extrImgWidthI = (CineFilmFrame.rawBitmap.Width - extrImgTLXI) - rightImgBorder;
                CineFrameCatcher.theProjParms.SetProjParmS("imageWidth", Convert.ToString(extrImgWidthI).Trim());
            }
            destImgWidthI = Convert.ToInt32(Math.Round(extrImgWidthI / CineFilmFrame.shrinkRatio));
            // Integer arithmetic truncates: 749 * 3 / 4 gives 561.
            destImgHeightI = destImgWidthI * 3 / 4;
            presImgRect = new Rectangle(destImgTLXI, destImgTLYI, destImgWidthI, destImgHeightI);
            // The extraction height comes from the truncated box height times shrinkRatio, cast
            // down to a whole number.
            CineFilmFrame.orgExtractRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI,
                                                         (int)(destImgHeightI * CineFilmFrame.shrinkRatio));

            CineFrameCatcher.theProjParms.SetProjParmR("definRect", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("extrRect", CineFilmFrame.orgExtractRect);
            CineFrameCatcher.theProjParms.SaveProjParms();
            LblCalcSizeValue.Text = Convert.ToString(extrImgWidthI) + "x" + Convert.ToString(extrImgHeightI);

            msgText = UpdateImageBox(iconImgBM, "F", presImgRect);
            this.Validate();
        }
        else
        {
            DrawImageBox(ref CineFilmFrame.rawBitmap);
        }
    }
    catch (Exception ex1)
    {
    }
}

/// <summary>
/// Sets a new top edge and rebuilds both rectangles with the stored width and height, then draws
/// the yellow outline and saves. The box left edge is the current destImgTLXI, set earlier by
/// ChangeLeftImgBorder or a click.
/// </summary>
private void ChangeTopImgBorder(int leftImgBrdShiftI, int topImgBrdShiftI)
{
    string msgText = "";
    Bitmap iconImgBM = new Bitmap(CineFilmFrame.rawBitmap);
    int rawHeight = Convert.ToInt32(Math.Round(600.0 * CineFilmFrameshrinkRation));


    try
    {
        if (iconImgBM != null)
        {
            extrImgTLYI = topImgBrdShiftI;

            extrImgTLYS = Convert.ToString(extrImgTLYI).Trim();
            destImgTLYI = (int)Math.Round(extrImgTLYI / CineFilmFrame.shrinkRatio);
            int preYI = extrImgTLYI;
            int diff2Bottom = 0;

            extrImgWidthI = Convert.ToInt32(CineFrameCatcher.theProjParms.GetProjParmI("imageWidth"));
            extrImgHeightI = Convert.ToInt32(CineFrameCatcher.theProjParms.GetProjParmI("imageHeight"));
            CineFrameCatcher.actInstance.SetText("");
            CineFrameCatcher.theProjParms.SetProjParmS("ulPointY", extrImgTLYS);
            if ((extrImgHeightI + extrImgTLYI) >= rawHeight)
            {
                diff2Bottom = 0;
            }
            else
            {
                diff2Bottom = rawHeight - extrImgTLYI - extrImgHeightI;
            }
            destImgWidthI = (int)Math.Round(extrImgWidthI / CineFilmFrame.shrinkRatio);
            destImgHeightI = (int)Math.Round(extrImgHeightI / CineFilmFrame.shrinkRatio);
            presImgRect = new Rectangle(destImgTLXI, destImgTLYI, destImgWidthI, destImgHeightI);
            CineFilmFrame.orgExtractRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI, extrImgHeightI);
            msgText = UpdateImageBox(iconImgBM, "R", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("definRect", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("extrRect", CineFilmFrame.orgExtractRect);
            CineFrameCatcher.theProjParms.SaveProjParms();
            LblCalcSizeValue.Text = Convert.ToString(extrImgWidthI) + "x" + Convert.ToString(extrImgHeightI);
        }
        else
        {
            DrawImageBox(ref emptyBMP);
        }
    }
    catch (Exception ex2)
    {
    }
}

/// <summary>
/// Sets the extraction height and saves both rectangles. The bottom corner Y is lowered to the
/// height, and 0 means the height itself. The value stored under "imgHeight", not "imageHeight", is
/// the height minus the gap below that corner minus the top edge; for example, height 600, corner Y
/// 550 and top 40 give 600 - 50 - 40 = 510.
/// </summary>
private void ChangeImgHeight(int imgHeightI)
{
    int diff2Bottom;
    string msgText = "";

    try
    {
        if (CineFilmFrame.rawBitmap != null)
        {
            extrImgHeightI = imgHeightI;
            imgHeightS = Convert.ToString(extrImgHeightI).Trim();
            destImgHeightI = (int)Math.Round(extrImgHeightI / CineFilmFrame.shrinkRatio);
            if (extrImgBRYI > extrImgHeightI)
            {
                extrImgBRYI = extrImgHeightI;
            }
            if (extrImgBRYI == 0)
            {
                extrImgBRYI = extrImgHeightI;
            }
            diff2Bottom = extrImgHeightI - extrImgBRYI;
            imgHeightI = extrImgHeightI - diff2Bottom - extrImgTLYI;
            imgHeightS = Convert.ToString(imgHeightI).Trim();
            CineFrameCatcher.actInstance.SetText("");
            CineFrameCatcher.theProjParms.SetProjParmS("imgHeight", imgHeightS);
            // The saved rectangle keeps the full height argument; the 510 of the example only goes
            // into "imgHeight".
            CineFilmFrame.orgExtractRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI, extrImgHeightI);
            presImgRect = new Rectangle(destImgTLXI, destImgTLYI, destImgWidthI, destImgHeightI);
            msgText = UpdateImageBox(CineFilmFrame.rawBitmap, "R", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("definRect", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("extrRect", CineFilmFrame.orgExtractRect);
            CineFrameCatcher.theProjParms.SaveProjParms();
            LblCalcSizeValue.Text = Convert.ToString(extrImgWidthI) + "x" + Convert.ToString(extrImgHeightI);
        }
        else
        {
            DrawImageBox(ref emptyBMP);
        }
    }
    catch (Exception ex3)
    {
    }
}

/// <summary>
/// Sets the extraction width and saves "imgWidth" and both rectangles, using the current top-left
/// and height fields as they stand.
/// </summary>
private void ChangeImgWidth(int imgWidthI)
{
    string msgText = "";

    try
    {
        if (CineFilmFrame.rawBitmap != null)
        {
            extrImgWidthI = imgWidthI;
            imgWidthS = Convert.ToString(extrImgWidthI).Trim();
            destImgWidthI = (int)Math.Round(extrImgWidthI / CineFilmFrame.shrinkRatio);
            CineFrameCatcher.actInstance.SetText("");
            CineFrameCatcher.theProjParms.SetProjParmS("imgWidth", imgWidthS);
            CineFilmFrame.orgExtractRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI, extrImgHeightI);
            presImgRect = new Rectangle(destImgTLXI, destImgTLYI, destImgWidthI, destImgHeightI);
            msgText = UpdateImageBox(CineFilmFrame.rawBitmap, "R", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("definRect", presImgRect);
            CineFrameCatcher.theProjParms.SetProjParmR("extrRect", CineFilmFrame.orgExtractRect);
            CineFrameCatcher.theProjParms.SaveProjParms();
            LblCalcSizeValue.Text = Convert.ToString(extrImgWidthI) + "x" + Convert.ToString(extrImgHeightI);
        }
        else
        {
            DrawImageBox(ref emptyBMP);
            LblCalcSizeValue.Text = " ? x ? ";
        }
    }
    catch (Exception ex3)
    {
    }
}

/// <summary>
/// A checked box sets the width to 4/3 of the current height in integer arithmetic, 720 giving 960,
/// without moving the width spinner; unchecking changes nothing.
/// </summary>
private void Cbx4to3_CheckedChanged(object sender, System.EventArgs e)
{
    int newWidth = 0;
    if (Cbx4to3.Checked)
    {
        newWidth = (extrImgHeightI * 4) / 3;
        ChangeImgWidth(newWidth);
    }
}

/// <summary>
/// Fills every caption from the language tables by number, enables the four spinners, keeps Move
/// and Undo disabled, and resets the sharpening values in CineFilmFrame.
/// </summary>
public void SetLables()
{
    this.Text = langValues.GetC(124);
    BTNSetStartSize.Text = langValues.GetC(188);
    BtnStartGrabbing.Text = langValues.GetC(127);
    BTNApplyChanges.Text = langValues.GetC(182);
    BTNControlPositioning.Text = langValues.GetC(172);
    BtnMove.Text = langValues.GetC(229);
    BtnMove.Enabled = false;
    BTNUndoChanges.Text = langValues.GetL(60);
    BTNUndoChanges.Enabled = false;
    BtnQuit.Text = langValues.GetC(215);
    LblAdjustTopCorner1.Text = langValues.GetC(203);
    LblAdjustTopCorner2.Text = langValues.GetC(159);
    LblAdjustTopCorner1.Text = langValues.GetC(203);
    LblAdjustTopCorner2.Text = langValues.GetC(159);
    LblLeftImgBorderAdjustment.Text = langValues.GetC(190);
    LblTopImgBorderAdjustment.Text = langValues.GetC(194);
    LblTrimImgHeight.Text = langValues.GetC(165);
    LblTrimImgWidth.Text = langValues.GetC(166);
    LblBrightnessThreshold.Text = langValues.GetC(193);
    LblExtractedSize.Text = langValues.GetC(134);
    LblCalcSizeValue.Text = langValues.GetC(175);

    NUDHeightModification.Enabled = true;
    NUDWidthModification.Enabled = true;
    NUDLeftImgBorder.Enabled = true;
    NUDTopImgBorder.Enabled = true;
    CineFilmFrame.ResetImgSharpness();
}

/// <summary>
/// Puts the capture size into the window title and fills the spinners. A stored "extrRect" with
/// positive size sets both corner flags and the position spinners. Otherwise the stored corner and
/// size keys are read, blanks are written back as "0", and values out of range become 0. The width
/// and height spinners are set to 0 on both paths, and a blank brightness threshold is stored as
/// 220.
/// </summary>
private void SetInitialValues(string aMovieType, Size theCapturedImageSize)
{
    this.Text = langValues.GetC(124) + Convert.ToString(theCapturedImageSize.Width) + " x "
        + Convert.ToString(theCapturedImageSize.Height) + " " + langValues.GetC(167);
    extractionRect = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
    if ((extractionRect.Width > 0) && (extractionRect.Height > 0))
    {
        cornerTLset = true;
        cornerBRset = true;
        extrImgTLXI = extractionRect.X;
        NUDLeftImgBorder.Value = extrImgTLXI;
        extrImgTLYI = extractionRect.Y;
        NUDTopImgBorder.Value = extrImgTLYI;
        imgHeightI = extractionRect.Height;
        imgHeightS = Convert.ToString(imgHeightI).Trim();
        NUDHeightModification.Value = 0;
        imgWidthI = extractionRect.Width;
        imgWidthS = Convert.ToString(imgWidthI).Trim();
        NUDWidthModification.Value = 0;
        LblCalcSizeValue.Text = Convert.ToString(extractionRect.Width).Trim() + "x" + Convert.ToString(extractionRect.Height).Trim();
    }
    else
    {
        cornerTLset = false;
        cornerBRset = true;
        extrImgTLXS = CineFrameCatcher.theProjParms.GetProjParmS("ulPointX").Trim();
        if (extrImgTLXS.Length < 1)
        {
            extrImgTLXS = "0";
            extrImgTLXI = Convert.ToInt32(extrImgTLXS);
            CineFrameCatcher.theProjParms.SetProjParmS("ulPointX", extrImgTLXS);
        }
        else
        {
            extrImgTLXI = Convert.ToInt32(extrImgTLXS);
        }
        // The stored left edge must lie between 0 and 130; a stored 150, for example, becomes 0.
        if ((extrImgTLXI < 0) || (extrImgTLXI > 130))
        {
            extrImgTLXI = 0;
        }
        NUDLeftImgBorder.Value = extrImgTLXI;
        extrImgTLYS = CineFrameCatcher.theProjParms.GetProjParmS("ulPointY").Trim();
        if (extrImgTLYS.Length < 1)
        {
            extrImgTLYS = "0";
            extrImgTLYI = 0;
            CineFrameCatcher.theProjParms.SetProjParmS("ulPointY", extrImgTLYS);
        }
        else
        {
            extrImgTLYI = Convert.ToInt32(extrImgTLYS);
        }
        if (CineFilmFrame.rawBitmap == null)
        {
            extrImgTLYI = 0;
        }
        else
        {
            // The top edge may be at most half the frame height; with a 720-row frame a stored 400
            // becomes 0.
            if ((extrImgTLYI < 0) || (extrImgTLYI > (CineFilmFrame.rawBitmap.Height / 2)))
            {
                extrImgTLYI = 0;
            }
        }
        NUDTopImgBorder.Value = extrImgTLYI;
        imgHeightS = CineFrameCatcher.theProjParms.GetProjParmS("imageHeight").Trim();
        if (imgHeightS.Length < 1)
        {
            imgHeightS = "0";
            imgHeightI = 0;
            CineFrameCatcher.theProjParms.SetProjParmS("imageHeight", imgHeightS);
        }
        else
        {
            imgHeightI = Convert.ToInt32(imgHeightS);
            if (imgHeightI < 0)
            {
                imgHeightI = 0;
                imgHeightS = "0";
                CineFrameCatcher.theProjParms.SetProjParmS("imageHeight", imgHeightS);
            }
        }
        NUDHeightModification.Value = 0;
        imgWidthS = CineFrameCatcher.theProjParms.GetProjParmS("imageWidth").Trim();
        if (imgWidthS.Length < 1)
        {
            imgWidthS = "0";
            imgWidthI = 0;
            CineFrameCatcher.theProjParms.SetProjParmS("imageWidth", imgWidthS);
        }
        else
        {
            imgWidthI = Convert.ToInt32(imgWidthS);
            if (imgWidthI < 0)
            {
                imgWidthI = 0;
                imgWidthS = "0";
                CineFrameCatcher.theProjParms.SetProjParmS("imageWidth", imgWidthS);
            }
        }
        NUDWidthModification.Value = 0;
        LblCalcSizeValue.Text = imgWidthS + "x" + imgHeightS;
    }
    brightThreshS = CineFrameCatcher.theProjParms.GetProjParmS("brightThresh").Trim();
    if (brightThreshS.Length < 1)
    {
        brightThreshS = "220";
        brightThreshI = 220;
        CineFrameCatcher.theProjParms.SetProjParmS("brightThresh", brightThreshS);
    }
    else
    {
        brightThreshI = Convert.ToInt32(brightThreshS);
    }
    TbxBrightnessThreshold.Text = brightThreshS;
}

/// <summary>
/// Switches the button to its end text, locks the size controls, makes sure a frame exists, and
/// starts DoLoop on a new thread with active set to true.
/// </summary>
public void ControlPositioningStart()
{
    BTNControlPositioning.Text = CineFrameCatcher.langValues.GetC(210);  // end img positioning
    TBXMessages.Text = CineFrameCatcher.langValues.GetM(146);
    BTNSetStartSize.Enabled = false;
    NUDWidthModification.Enabled = false;
    NUDHeightModification.Enabled = false;
    NUDTopImgBorder.Enabled = false;
    NUDLeftImgBorder.Enabled = false;
    BTNApplyChanges.Enabled = false;
    BtnMove.Enabled = true;
    if (CineFilmFrame.rawBitmap == null)
    {
        CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, false, true);
        CineFilmFrame.fullyTestedImage = CineFilmFrame.rawBitmap;
    }

    active = true;
    doThread = new Thread(DoLoop);
    doThread.Start();
    pThreadIsAlive = true;
    try
    {
        // The thread state is captured once, right after Start. It reads Running or, once DoLoop
        // has reached its first sleep, WaitSleepJoin; ControlPositioningEnd waits for the thread
        // unless it reads Stopped.
        aState = doThread.ThreadState;
    }
    catch
    {
        pThreadIsAlive = false;
    }
}

/// <summary>
/// Stops live display and resets the rectangles: both are set to zero, DoLoop is stopped by
/// clearing active and joined, and a fresh frame is fetched and returned. Setting the four spinners
/// to 0 raises their ValueChanged handlers when the values change, so the Change* methods may run
/// and save rectangles built from those zeros.
/// </summary>
public Bitmap ControlPositioningEnd()
{
    BTNControlPositioning.Text = CineFrameCatcher.langValues.GetC(172);   // start img positioning
    CineFilmFrame.orgExtractRect = new Rectangle(0, 0, 0, 0);
    presImgRect = new Rectangle(0, 0, 0, 0);
    NUDHeightModification.Value = CineFilmFrame.orgExtractRect.Height;
    NUDWidthModification.Value = CineFilmFrame.orgExtractRect.Width;
    NUDTopImgBorder.Value = CineFilmFrame.orgExtractRect.Y;
    NUDLeftImgBorder.Value = CineFilmFrame.orgExtractRect.X;
    NUDWidthModification.Enabled = true;
    NUDHeightModification.Enabled = true;
    NUDTopImgBorder.Enabled = true;
    NUDLeftImgBorder.Enabled = true;
    BtnMove.Enabled = false;
    BtnStartGrabbing.Enabled = true;
    BTNApplyChanges.Enabled = true;
    // Clearing active lets DoLoop leave its loop by itself; it is waited for below.
    active = false;

    // Gives the loop a moment to see the cleared flag before the join.
    Thread.Sleep(20);
    try
    {
        // Uses the snapshot taken at start; unless it read Stopped, the call waits for DoLoop to
        // return.
        if (aState != ThreadState.Stopped)
        {
            if (doThread != null)
            {
                pThreadIsAlive = false;
                // Aborting DoLoop inside a drawing call crashed Mono, so its own end is awaited.
                doThread.Join();
            }
            else
            {
                pThreadIsAlive = false;
            }
        }
        else
        {
            pThreadIsAlive = false;
        }
    }
    catch
    {
        pThreadIsAlive = false;
        active = false;
    }

    while (pThreadIsAlive)
    {
        aState = doThread.ThreadState;
        if (aState == ThreadState.Stopped)
        {
            pThreadIsAlive = false;
        }
        Thread.Sleep(5);
    }
    TBXMessages.Text = CineFrameCatcher.langValues.GetM(147);
    BTNSetStartSize.Enabled = true;
    BTNSetStartSize.Select();

    // The caller applies the colour settings to this frame before showing it.
    ImgRetParm frameValues = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
    return frameValues.GetBitmap();
}

/// <summary>
/// The label's first letter chooses the action: "S" starts positioning, and anything else ends it.
/// The returned frame is then colour-adjusted with the current gamma, stored as the raw frame and
/// drawn once, resized to the box.
/// </summary>
public void BTNControlPositioning_Click(object sender, EventArgs e)
{
    BtnStartGrabbing.Enabled = false;
    if (BTNControlPositioning.Text.StartsWith("S"))
    {
        ControlPositioningStart();
    }
    else
    {
        Bitmap preBM = ControlPositioningEnd();
        preBM = AuxiliaryFunctions.ShowColorChangeResult(preBM, CineFilmFrame.deltaRedI, CineFilmFrame.deltaGreenI, CineFilmFrame.deltaBlueI,
                                                         CineFilmFrame.brightnessF, CineFilmFrame.contrastI, CineFilmFrame.gammaF);
        CineFilmFrame.rawBitmap = preBM;

        Graphics gr2 = PBXFrame.CreateGraphics();
        // Bicubic resize from the imaging library; Apply returns a new bitmap of the box size.
        ResizeBicubic fltR1 = new ResizeBicubic(PBXFrame.Width, PBXFrame.Height);
        Bitmap resImage = fltR1.Apply(preBM);

        if (resImage != null)
        {
            gr2.DrawImage(resImage, 0, 0);
        }
    }
}

/// <summary>
/// Worker-thread loop that draws live frames onto the box while active is true. The frames are
/// not disposed, as the first is the box's Image and each is the shared CineFilmFrame.rawBitmap.
/// The next one is read from CineFilmFrame.rawBitmap after GetVideoFrame returns.
/// </summary>
public void DoLoop()
{
    Graphics gr1;
    Bitmap oldBM = CineFilmFrame.rawBitmap;
    Bitmap newBM = null;

    Thread.Sleep(10);
    // One Graphics object, created on the worker thread, is used for the whole loop.
    gr1 = PBXFrame.CreateGraphics();
    while (active)
    {
        try
        {
            // Each frame is scaled to the box size before drawing.
            newBM = AuxiliaryFunctions.ResizeBitmap(oldBM, PBXFrame.Width, PBXFrame.Height);
            if (newBM != null)
            {
                gr1.DrawImage(newBM, 0, 0);
                gr1.Flush();   // under Mono the drawing otherwise waits unsent in the X queue
                this.Validate();
            }
            this.Validate();
        }
        catch (Exception ex4)
        {
            // Any exception stops the loop by clearing the shared flag, the same flag
            // ControlPositioningEnd clears.
            active = false;
        }
        Thread.Sleep(5);
        // The next frame is fetched at the end of each pass, so the flag is checked again before
        // it is drawn.
        CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, false, true);
        oldBM = CineFilmFrame.rawBitmap;
    }
}

/// <summary>
/// Without a bitmap, the size label is cleared and the definition rectangle's X and Y are copied
/// into CineFilmFrame.xLeftBorder and yHoleCenter. With a bitmap, it is scaled into a new box-sized
/// bitmap and the green definition rectangle is drawn onto that bitmap.
/// </summary>
public void DrawImageBox(ref Bitmap aBitmap)
{
    if (aBitmap != null)
    {
        Bitmap tmpBM = new Bitmap(PBXFrame.Width, PBXFrame.Height);
        Graphics gr = Graphics.FromImage(tmpBM);

        gr.DrawImage(aBitmap, 0, 0, PBXFrame.Width, PBXFrame.Height);
        gr.DrawRectangle(greenPen, definitionRect);
    }
    else
    {
        LblCalcSizeValue.Text = "";
        CineFilmFrame.xLeftBorder = definitionRect.X;
        CineFilmFrame.yHoleCenter = definitionRect.Y;
    }
}

/// <summary>
/// Paints CineFilmFrame.rawBitmap stretched over the box, because aBitmap is replaced by it before
/// drawing. It then marks the given rectangle by key, when the rectangle is wider and taller than 1
/// pixel, and draws red film-type guides. Key "L" draws a 20-pixel corner, "R" a yellow outline,
/// "F" a green rectangle plus a focus change, and "M" nothing. It returns the key it was given;
/// drawing errors are caught.
/// </summary>
public string UpdateImageBox(Bitmap aBitmap, string mouseKey, Rectangle aDefRect)
{
    Point xRow;
    Point yRow;
    Rectangle rawDefRect = Rectangle.Empty;
    if (aDefRect == Rectangle.Empty)
    {
        rawDefRect = new Rectangle(0, 0, 0, 0);
    }
    else
    {
        rawDefRect = aDefRect;
    }
    string msgText = "";
    
    if (aBitmap != null)
    {
        try
        {
            
            xRow = new Point((PBXFrame.Width * 45) / 1000, 10);
            yRow = new Point(xRow.X, PBXFrame.Height - 10);

            ulPoint = new Point(rawDefRect.X, rawDefRect.Y);
            urPoint = new Point(rawDefRect.X + rawDefRect.Width, rawDefRect.Y);
            lrPoint = new Point(rawDefRect.X + rawDefRect.Width, rawDefRect.Y + rawDefRect.Height);
            llPoint = new Point(rawDefRect.X, rawDefRect.Y + rawDefRect.Height);

            Graphics gr = PBXFrame.CreateGraphics();
            aBitmap = CineFilmFrame.rawBitmap;
            gr.DrawImage(aBitmap, 0, 0, PBXFrame.Width, PBXFrame.Height);
            if ((rawDefRect.Width > 1) && (rawDefRect.Height > 1))
            {
                switch (mouseKey)
                {
                    case "L":
                        //draw upper left corner
                        gr.DrawLine(yellowPen, ulPoint, new Point(ulPoint.X + 20, ulPoint.Y));
                        gr.DrawLine(yellowPen, ulPoint, new Point(ulPoint.X, ulPoint.Y + 20));
                        break;
                    case "R":
                        gr.DrawLine(yellowPen, ulPoint, urPoint);
                        gr.DrawLine(yellowPen, ulPoint, llPoint);
                        gr.DrawLine(yellowPen, llPoint, lrPoint);
                        gr.DrawLine(yellowPen, urPoint, lrPoint);
                        break;
                    case "M":
                        break;
                    case "F":
                        gr.DrawRectangle(greenPen, rawDefRect);
                        BTNSetStartSize.Select();
                        break;
                    default:
                        break;
                }
            }

            // Guards the two divisions just below, which would otherwise divide by zero.
            if (CineFilmFrame.shrinkRatio == 0.0)
            {
                // temporary solution
                CineFilmFrame.shrinkRatio = 1.0;
            }

            // Guide positions are fractions of the box: a twentieth of 600 rows is 30, and a
            // twenty-fifth of 799 columns is 31.
            int pbY20=PBXFrame.Height/20;
            int pbHy2pbY20=PBXFrame.Height-pbY20;
            int zero=0;
            int pb2500=PBXFrame.Width/25;

            int pbRw1 = PBXFrame.Width-1;
            int pbWdt2=PBXFrame.Width/2;
            int pbHOf2=PBXFrame.Height/2;
            int yLBx = (int)(CineFilmFrame.xLeftBorder / CineFilmFrame.shrinkRatio);
            int yHCy = (int)(CineFilmFrame.yHoleCenter / CineFilmFrame.shrinkRatio);

            Point zeroPoint = new Point(0, 0);
            Point pb1P = new Point(0, 0);
            Point pb2P = new Point(0, 0);
            Point pb3P = new Point(0, 0);
            Point pb4P = new Point(0, 0);

            // For "95" the guides are horizontal lines a twentieth of the height from top and
            // bottom, each with a short tick at mid-width. Every other type gets a vertical line
            // at x 35 from row 0 to 599, and "S8" adds a short horizontal tick at mid-height.
            if (actMovieType == "95")
            {
                pb1P = new Point(zero, pbY20);
                pb2P = new Point(pbRw1, pbY20);
                pb3P = new Point(zero, pbHy2pbY20);
                pb4P = new Point(pbRw1, pbHy2pbY20);
            }
            else
            {
                // 8 mm
                zeroPoint = new Point(35, 0);
            }
            Point zeroPointBottom = new Point(35, 599);
            Point pb1PRight = new Point(790, 45);

            switch (actMovieType)
            {
                case "S8":
                    gr.DrawLine(redPen, zeroPoint, zeroPointBottom);
                    gr.DrawLine(redPen, new Point(0, pbHOf2), new Point(pb2500, pbHOf2));
                    break;

                case "N8":
                case "16":
                    gr.DrawLine(redPen, zeroPoint, zeroPointBottom);
                    break;

                case "95":
                    gr.DrawLine(redPen, pb1P, pb2P);
                    gr.DrawLine(redPen, new Point(pbWdt2, 0), new Point(pbWdt2, pbY20));
                    gr.DrawLine(redPen, pb3P, pb4P);
                    gr.DrawLine(redPen, new Point(pbWdt2, pbHy2pbY20), new Point(pbWdt2, PBXFrame.Height));
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex2)
        {
            msgText = "outside" + ex2;
        }
    }
    return mouseKey;
}

/// <summary>
/// Handles clicks on the box, with a fresh frame fetched first. The left button sets the top-left
/// corner, the right button sets the bottom-right corner, computes the size and saves all values,
/// and the middle button clears everything. Example with shrinkRatio 2.0, a left click at (50, 40)
/// and a right click at (450, 340): box size 400 x 300, extraction rectangle (100, 80, 800, 600).
/// </summary>
private void PBxFrame_MouseClick(object sender, MouseEventArgs e)
{
    string msgText = "";
    Bitmap fTestedBmp = null;

    int eX = e.X;
    int eY = e.Y;
    CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
    fTestedBmp = CineFilmFrame.fullyTestedImage;
    if (fTestedBmp == null)
    {
        fTestedBmp = CineFilmFrame.rawBitmap;
    }

    Point resPoint = new Point(0, 0);
    MouseButtons pressedButton = e.Button;
    if (pressedButton != MouseButtons.None)
    {
        Rectangle theRect = new Rectangle(0, 0, 0, 0);
        // Image stabilisation stays off while corners are being picked; only a completed right
        // click turns it on again.
        CineFrameCatcher.stabilizeImg = false;
        if (pressedButton == MouseButtons.Left)
        {
            mouseKey = "L";
        }
        if (pressedButton == MouseButtons.Right)
        {
            mouseKey = "R";
        }
        if (pressedButton == MouseButtons.Middle)
        {
            mouseKey = "M";
        }
        pressedButton = MouseButtons.None;
    }
    else
    {
        mouseKey = " ";
    }
    try
    {
        switch (mouseKey)
        {
            case "L":
                TBXMessages.Text = "";

                destImgTLXI = eX;
                destImgTLYI = eY;
                destImgBRXI = 0;
                destImgBRYI = 0;
                destImgWidthI = 0;
                destImgHeightI = 0;
                // Box pixels become capture pixels by multiplying by shrinkRatio, the reverse of
                // the conversion used elsewhere.
                extrImgTLXI = (int)Math.Round(destImgTLXI * CineFilmFrame.shrinkRatio);
                extrImgTLYI = (int)Math.Round(destImgTLYI * CineFilmFrame.shrinkRatio);
                presImgRect = new Rectangle(destImgTLXI, destImgTLYI, 20, 20);
                cornerTLset = true;
                cornerBRset = false;
                tB2HCy = extrImgTLYI;
                if (cornerTLset)
                {
                    msgText = UpdateImageBox(fTestedBmp, mouseKey, presImgRect);
                }
                break;
            case "R":
                cornerBRset = false;
                destImgBRXI = eX;
                destImgBRYI = eY;
                extrImgBRXI = (int)Math.Round(destImgBRXI * CineFilmFrame.shrinkRatio);
                extrImgBRYI = (int)Math.Round(destImgBRYI * CineFilmFrame.shrinkRatio);
                // The size is measured from the last left click; without one, the box top-left
                // fields are whatever they held before.
                destImgWidthI = destImgBRXI - destImgTLXI;
                extrImgWidthI = Convert.ToInt32(Math.Round(destImgWidthI * CineFilmFrame.shrinkRatio));
                destImgHeightI = destImgBRYI - destImgTLYI;
                extrImgHeightI = Convert.ToInt32(Math.Round(destImgHeightI * CineFilmFrame.shrinkRatio));
                cornerBRset = true;
                CineFilmFrame.orgExtractRect = new Rectangle(extrImgTLXI, extrImgTLYI, extrImgWidthI, extrImgHeightI);
                CineFrameCatcher.stabilizeImg = true;
                // Distance from the hole centre to the bottom edge in capture pixels, passed on to
                // CineFilmFrame.
                tB2HCy = CineFilmFrame.yHoleCenter - extrImgBRYI;
                CineFilmFrame.tB2cHYDistance = tB2HCy;
                presImgRect = new Rectangle(presImgRect.X, presImgRect.Y, destImgWidthI, destImgHeightI);
                resPoint = new Point(destImgTLXI, destImgTLYI);
                // "ulPoint", "resImgW" and "resImgH" hold box pixels, while "ulPointX",
                // "ulPointY", the image sizes and "lrPoint*" hold capture pixels.
                CineFrameCatcher.theProjParms.SetProjParmP("ulPoint", resPoint);
                CineFrameCatcher.theProjParms.SetProjParmI("resImgW", destImgWidthI);
                CineFrameCatcher.theProjParms.SetProjParmI("resImgH", destImgHeightI);
                CineFrameCatcher.theProjParms.SetProjParmI("ulPointX", extrImgTLXI);
                CineFrameCatcher.theProjParms.SetProjParmI("ulPointY", extrImgTLYI);
                CineFrameCatcher.theProjParms.SetProjParmI("imageWidth", extrImgWidthI);
                CineFrameCatcher.theProjParms.SetProjParmI("imageHeight", extrImgHeightI);
                CineFrameCatcher.theProjParms.SetProjParmI("lrPointX", extrImgBRXI);
                CineFrameCatcher.theProjParms.SetProjParmI("lrPointY", extrImgBRYI);
                CineFrameCatcher.theProjParms.SetProjParmR("extrRect", CineFilmFrame.orgExtractRect);
                CineFrameCatcher.theProjParms.SetProjParmR("definRect", presImgRect);
                CineFrameCatcher.theProjParms.SaveProjParms();

                TBXMessages.Text = langValues.GetM(105) + "  CineFilmFrame.orgExtractRect="
                                    + CineFilmFrame.orgExtractRect.ToString();
                if (cornerTLset)
                {
                    if (cornerBRset)
                    {
                        try
                        {
                            msgText = UpdateImageBox(fTestedBmp, mouseKey, presImgRect);
                        }
                        catch (Exception exUpd)
                        {
                        }
                    }
                }
                // The spinners receive capture-scale values, and their handlers may then run the
                // Change* methods with them.
                NUDLeftImgBorder.Value = (int)Math.Round(resPoint.X * CineFilmFrame.shrinkRatio);
                NUDTopImgBorder.Value = (int)Math.Round(resPoint.Y * CineFilmFrame.shrinkRatio);
                NUDWidthModification.Value = extrImgWidthI;
                NUDHeightModification.Value = extrImgHeightI;
                break;
            case "M":
                tB2HCy = 0;
                destImgTLXI = 0;
                destImgTLYI = 0;
                destImgBRXI = 0;
                destImgBRYI = 0;
                destImgHeightI = 0;
                destImgWidthI = 0;
                cornerTLset = false;
                cornerBRset = false;
                presImgRect = new Rectangle(0, 0, 0, 0);
                TBXMessages.Text = langValues.GetM(106);
                CineFrameCatcher.stabilizeImg = false;
                CineFrameCatcher.theProjParms.SaveProjParms();
                msgText = UpdateImageBox(fTestedBmp, mouseKey, presImgRect);
                CineFilmFrame.orgExtractRect = new Rectangle(0, 0, 0, 0);
                break;

            default://nothing to do
                break;
        }
    }
    catch (Exception ex1)
    {
        Console.WriteLine("FD 1899 ex=" + ex1);
    }

    // With both corners set, grabbing is enabled and the size is shown; otherwise a prompt for the
    // missing corner appears and the size label reads "? x ?".
    if ((cornerTLset) && (cornerBRset))
    {
        BtnStartGrabbing.Enabled = true;
        BtnStartGrabbing.Select();
        LblCalcSizeValue.Text = Convert.ToString(extrImgWidthI) + "x" + Convert.ToString(extrImgHeightI);
    }
    else
    {
        if (cornerTLset)
        {
            TBXMessages.Text = langValues.GetM(108);
        }
        if (cornerBRset)
        {
            TBXMessages.Text = langValues.GetM(107);
        }
        LblCalcSizeValue.Text = " ? x ? ";
        BTNSetStartSize.Select();
    }
    // Cleared so the next click starts without a button code.
    mouseKey = "";
}
/// <summary>
/// Builds the controls and wires their events. The spinner maxima (left 800, top 600, height 4000,
/// width 6000) bound every value the code assigns to them, and the 799x600 box at (4, 45) sets the
/// box scale. The four ValueChanged handlers attached here are the ones ManagerImgParmRecognition
/// removes and adds.
/// </summary>
private void InitializeComponent()
{
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameDefiner));
    this.BTNSetStartSize = new System.Windows.Forms.Button();
    this.BTNApplyChanges = new System.Windows.Forms.Button();
    this.LblLeftImgBorderAdjustment = new System.Windows.Forms.Label();
    this.NUDLeftImgBorder = new System.Windows.Forms.NumericUpDown();
    this.LblTopImgBorderAdjustment = new System.Windows.Forms.Label();
    this.NUDTopImgBorder = new System.Windows.Forms.NumericUpDown();
    this.LblTrimImgHeight = new System.Windows.Forms.Label();
    this.NUDHeightModification = new System.Windows.Forms.NumericUpDown();
    this.LblTrimImgWidth = new System.Windows.Forms.Label();
    this.NUDWidthModification = new System.Windows.Forms.NumericUpDown();
    this.LblBrightnessThreshold = new System.Windows.Forms.Label();
    this.TbxBrightnessThreshold = new System.Windows.Forms.TextBox();
    this.LblExtractedSize = new System.Windows.Forms.Label();
    this.LblCalcSizeValue = new System.Windows.Forms.Label();
    this.BtnQuit = new System.Windows.Forms.Button();
    this.LblAdjustTopCorner1 = new System.Windows.Forms.Label();
    this.LblAdjustTopCorner2 = new System.Windows.Forms.Label();
    this.BTNControlPositioning = new System.Windows.Forms.Button();
    this.TBXMessages = new System.Windows.Forms.TextBox();
    this.BtnStartGrabbing = new System.Windows.Forms.Button();
    this.LblImgRatio = new System.Windows.Forms.Label();
    this.Cbx4to3 = new System.Windows.Forms.CheckBox();
    this.PBXFrame = new System.Windows.Forms.PictureBox();
    this.BtnMove = new System.Windows.Forms.Button();
    this.BTNUndoChanges = new System.Windows.Forms.Button();
    ((System.ComponentModel.ISupportInitialize)(this.NUDLeftImgBorder)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDTopImgBorder)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDHeightModification)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDWidthModification)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.PBXFrame)).BeginInit();
    this.SuspendLayout();

    this.BTNSetStartSize.ForeColor = System.Drawing.Color.Black;
    this.BTNSetStartSize.Location = new System.Drawing.Point(3, 651);
    this.BTNSetStartSize.Name = "BTNSetStartSize";
    this.BTNSetStartSize.Size = new System.Drawing.Size(141, 23);
    this.BTNSetStartSize.TabIndex = 2;
    this.BTNSetStartSize.Text = "img pos & size";
    this.BTNSetStartSize.UseVisualStyleBackColor = true;
    this.BTNSetStartSize.Click += new System.EventHandler(this.BTNSetStartSize_Click);

    this.BTNApplyChanges.ForeColor = System.Drawing.Color.Black;
    this.BTNApplyChanges.Location = new System.Drawing.Point(331, 732);
    this.BTNApplyChanges.Name = "BTNApplyChanges";
    this.BTNApplyChanges.Size = new System.Drawing.Size(141, 23);
    this.BTNApplyChanges.TabIndex = 4;
    this.BTNApplyChanges.Text = "apply image adjustments";
    this.BTNApplyChanges.UseVisualStyleBackColor = true;
    this.BTNApplyChanges.Click += new System.EventHandler(this.BTNApplyChanges_Click);

    this.LblLeftImgBorderAdjustment.AutoSize = true;
    this.LblLeftImgBorderAdjustment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblLeftImgBorderAdjustment.ForeColor = System.Drawing.Color.Blue;
    this.LblLeftImgBorderAdjustment.Location = new System.Drawing.Point(290, 659);
    this.LblLeftImgBorderAdjustment.Name = "LblLeftImgBorderAdjustment";
    this.LblLeftImgBorderAdjustment.Size = new System.Drawing.Size(37, 15);
    this.LblLeftImgBorderAdjustment.TabIndex = 6;
    this.LblLeftImgBorderAdjustment.Text = "X + -";

    this.NUDLeftImgBorder.Location = new System.Drawing.Point(346, 656);
    this.NUDLeftImgBorder.Maximum = new decimal(new int[] {
    800,
    0,
    0,
    0});
    this.NUDLeftImgBorder.Name = "NUDLeftImgBorder";
    this.NUDLeftImgBorder.Size = new System.Drawing.Size(50, 20);
    this.NUDLeftImgBorder.TabIndex = 7;
    this.NUDLeftImgBorder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.NUDLeftImgBorder.ValueChanged += new System.EventHandler(this.NUDLeftImgBorder_ValueChanged);

    this.LblTopImgBorderAdjustment.AutoSize = true;
    this.LblTopImgBorderAdjustment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblTopImgBorderAdjustment.ForeColor = System.Drawing.Color.Blue;
    this.LblTopImgBorderAdjustment.Location = new System.Drawing.Point(290, 683);
    this.LblTopImgBorderAdjustment.Name = "LblTopImgBorderAdjustment";
    this.LblTopImgBorderAdjustment.Size = new System.Drawing.Size(36, 15);
    this.LblTopImgBorderAdjustment.TabIndex = 8;
    this.LblTopImgBorderAdjustment.Text = "Y + -";

    this.NUDTopImgBorder.Location = new System.Drawing.Point(346, 682);
    this.NUDTopImgBorder.Maximum = new decimal(new int[] {
    600,
    0,
    0,
    0});
    this.NUDTopImgBorder.Name = "NUDTopImgBorder";
    this.NUDTopImgBorder.Size = new System.Drawing.Size(50, 20);
    this.NUDTopImgBorder.TabIndex = 9;
    this.NUDTopImgBorder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.NUDTopImgBorder.ValueChanged += new System.EventHandler(this.NUDTopImgBorder_ValueChanged);

    this.LblTrimImgHeight.AutoSize = true;
    this.LblTrimImgHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblTrimImgHeight.ForeColor = System.Drawing.Color.Blue;
    this.LblTrimImgHeight.Location = new System.Drawing.Point(411, 682);
    this.LblTrimImgHeight.Name = "LblTrimImgHeight";
    this.LblTrimImgHeight.Size = new System.Drawing.Size(114, 15);
    this.LblTrimImgHeight.TabIndex = 10;
    this.LblTrimImgHeight.Text = "set image height";

    this.NUDHeightModification.Location = new System.Drawing.Point(540, 682);
    this.NUDHeightModification.Maximum = new decimal(new int[] {
    4000,
    0,
    0,
    0});
    this.NUDHeightModification.Name = "NUDHeightModification";
    this.NUDHeightModification.Size = new System.Drawing.Size(50, 20);
    this.NUDHeightModification.TabIndex = 11;
    this.NUDHeightModification.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.NUDHeightModification.ValueChanged += new System.EventHandler(this.NUDHeightModification_ValueChanged);

    this.LblTrimImgWidth.AutoSize = true;
    this.LblTrimImgWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblTrimImgWidth.ForeColor = System.Drawing.Color.Blue;
    this.LblTrimImgWidth.Location = new System.Drawing.Point(411, 658);
    this.LblTrimImgWidth.Name = "LblTrimImgWidth";
    this.LblTrimImgWidth.Size = new System.Drawing.Size(108, 15);
    this.LblTrimImgWidth.TabIndex = 12;
    this.LblTrimImgWidth.Text = "set image widht";

    this.NUDWidthModification.Location = new System.Drawing.Point(540, 656);
    this.NUDWidthModification.Maximum = new decimal(new int[] {
    6000,
    0,
    0,
    0});
    this.NUDWidthModification.Name = "NUDWidthModification";
    this.NUDWidthModification.Size = new System.Drawing.Size(50, 20);
    this.NUDWidthModification.TabIndex = 13;
    this.NUDWidthModification.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.NUDWidthModification.ValueChanged += new System.EventHandler(this.NUDWidthModification_ValueChanged);

    this.LblBrightnessThreshold.AutoSize = true;
    this.LblBrightnessThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblBrightnessThreshold.ForeColor = System.Drawing.Color.Blue;
    this.LblBrightnessThreshold.Location = new System.Drawing.Point(596, 657);
    this.LblBrightnessThreshold.Name = "LblBrightnessThreshold";
    this.LblBrightnessThreshold.Size = new System.Drawing.Size(138, 15);
    this.LblBrightnessThreshold.TabIndex = 14;
    this.LblBrightnessThreshold.Text = "brightness threshold";

    this.TbxBrightnessThreshold.Location = new System.Drawing.Point(743, 657);
    this.TbxBrightnessThreshold.Name = "TbxBrightnessThreshold";
    this.TbxBrightnessThreshold.Size = new System.Drawing.Size(44, 20);
    this.TbxBrightnessThreshold.TabIndex = 15;
    this.TbxBrightnessThreshold.Text = "245";
    this.TbxBrightnessThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.TbxBrightnessThreshold.Click += new System.EventHandler(this.TbxBrightnessThreshold_Click);

    this.LblExtractedSize.AutoSize = true;
    this.LblExtractedSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblExtractedSize.ForeColor = System.Drawing.Color.Blue;
    this.LblExtractedSize.Location = new System.Drawing.Point(596, 683);
    this.LblExtractedSize.Name = "LblExtractedSize";
    this.LblExtractedSize.Size = new System.Drawing.Size(104, 15);
    this.LblExtractedSize.TabIndex = 16;
    this.LblExtractedSize.Text = "extraction size:";

    this.LblCalcSizeValue.AutoSize = true;
    this.LblCalcSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblCalcSizeValue.ForeColor = System.Drawing.Color.Red;
    this.LblCalcSizeValue.Location = new System.Drawing.Point(718, 684);
    this.LblCalcSizeValue.Name = "LblCalcSizeValue";
    this.LblCalcSizeValue.Size = new System.Drawing.Size(70, 15);
    this.LblCalcSizeValue.TabIndex = 17;
    this.LblCalcSizeValue.Text = "1280x960";

    this.BtnQuit.ForeColor = System.Drawing.Color.Black;
    this.BtnQuit.Location = new System.Drawing.Point(659, 732);
    this.BtnQuit.Name = "BtnQuit";
    this.BtnQuit.Size = new System.Drawing.Size(141, 23);
    this.BtnQuit.TabIndex = 38;
    this.BtnQuit.Text = "to the Main Window";
    this.BtnQuit.UseVisualStyleBackColor = true;
    this.BtnQuit.Click += new System.EventHandler(this.BtnQuit_Click);

    this.LblAdjustTopCorner1.AutoSize = true;
    this.LblAdjustTopCorner1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblAdjustTopCorner1.ForeColor = System.Drawing.Color.Blue;
    this.LblAdjustTopCorner1.Location = new System.Drawing.Point(161, 656);
    this.LblAdjustTopCorner1.Name = "LblAdjustTopCorner1";
    this.LblAdjustTopCorner1.Size = new System.Drawing.Size(70, 15);
    this.LblAdjustTopCorner1.TabIndex = 42;
    this.LblAdjustTopCorner1.Text = "Adjust top";

    this.LblAdjustTopCorner2.AutoSize = true;
    this.LblAdjustTopCorner2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblAdjustTopCorner2.ForeColor = System.Drawing.Color.Blue;
    this.LblAdjustTopCorner2.Location = new System.Drawing.Point(161, 674);
    this.LblAdjustTopCorner2.Name = "LblAdjustTopCorner2";
    this.LblAdjustTopCorner2.Size = new System.Drawing.Size(48, 15);
    this.LblAdjustTopCorner2.TabIndex = 44;
    this.LblAdjustTopCorner2.Text = "corner";

    this.BTNControlPositioning.ForeColor = System.Drawing.Color.Black;
    this.BTNControlPositioning.Location = new System.Drawing.Point(3, 732);
    this.BTNControlPositioning.Name = "BTNControlPositioning";
    this.BTNControlPositioning.Size = new System.Drawing.Size(141, 23);
    this.BTNControlPositioning.TabIndex = 51;
    this.BTNControlPositioning.Text = "start img positioning";
    this.BTNControlPositioning.UseVisualStyleBackColor = true;
    this.BTNControlPositioning.Click += new System.EventHandler(this.BTNControlPositioning_Click);

    this.TBXMessages.BackColor = System.Drawing.Color.White;
    this.TBXMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.TBXMessages.ForeColor = System.Drawing.Color.Red;
    this.TBXMessages.Location = new System.Drawing.Point(3, 3);
    this.TBXMessages.Multiline = true;
    this.TBXMessages.Name = "TBXMessages";
    this.TBXMessages.ReadOnly = true;
    this.TBXMessages.Size = new System.Drawing.Size(800, 40);
    this.TBXMessages.TabIndex = 52;
    this.TBXMessages.Text = " messages";

    this.BtnStartGrabbing.ForeColor = System.Drawing.Color.Black;
    this.BtnStartGrabbing.Location = new System.Drawing.Point(4, 681);
    this.BtnStartGrabbing.Name = "BtnStartGrabbing";
    this.BtnStartGrabbing.Size = new System.Drawing.Size(141, 23);
    this.BtnStartGrabbing.TabIndex = 56;
    this.BtnStartGrabbing.Text = "start grabbing";
    this.BtnStartGrabbing.UseVisualStyleBackColor = true;
    this.BtnStartGrabbing.Click += new System.EventHandler(this.BtnStartGrabbing_Click);

    this.LblImgRatio.AutoSize = true;
    this.LblImgRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LblImgRatio.ForeColor = System.Drawing.Color.Blue;
    this.LblImgRatio.Location = new System.Drawing.Point(263, 705);
    this.LblImgRatio.Name = "LblImgRatio";
    this.LblImgRatio.Size = new System.Drawing.Size(63, 15);
    this.LblImgRatio.TabIndex = 57;
    this.LblImgRatio.Text = "force 4:3";

    this.Cbx4to3.AutoSize = true;
    this.Cbx4to3.Location = new System.Drawing.Point(381, 707);
    this.Cbx4to3.Name = "Cbx4to3";
    this.Cbx4to3.Size = new System.Drawing.Size(15, 14);
    this.Cbx4to3.TabIndex = 58;
    this.Cbx4to3.UseVisualStyleBackColor = true;
    this.Cbx4to3.CheckedChanged += new System.EventHandler(this.Cbx4to3_CheckedChanged);

    this.PBXFrame.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
    this.PBXFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.PBXFrame.ErrorImage = ((System.Drawing.Image)(resources.GetObject("PBXFrame.ErrorImage")));
    this.PBXFrame.InitialImage = ((System.Drawing.Image)(null));
    this.PBXFrame.Location = new System.Drawing.Point(4, 45);
    this.PBXFrame.Name = "PBXFrame";
    this.PBXFrame.Size = new System.Drawing.Size(799, 600);
    this.PBXFrame.TabIndex = 1;
    this.PBXFrame.TabStop = false;
    this.PBXFrame.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PBxFrame_MouseClick);

    this.BtnMove.ForeColor = System.Drawing.Color.Black;
    this.BtnMove.Location = new System.Drawing.Point(167, 732);
    this.BtnMove.Name = "BtnMove";
    this.BtnMove.Size = new System.Drawing.Size(141, 23);
    this.BtnMove.TabIndex = 59;
    this.BtnMove.Text = "move stepper";
    this.BtnMove.UseVisualStyleBackColor = true;
    this.BtnMove.Click += new System.EventHandler(this.BtnMove_Click);

    this.BTNUndoChanges.ForeColor = System.Drawing.Color.Black;
    this.BTNUndoChanges.Location = new System.Drawing.Point(495, 732);
    this.BTNUndoChanges.Name = "BTNUndoChanges";
    this.BTNUndoChanges.Size = new System.Drawing.Size(141, 23);
    this.BTNUndoChanges.TabIndex = 63;
    this.BTNUndoChanges.Text = "undo image adjustements";
    this.BTNUndoChanges.UseVisualStyleBackColor = true;
    this.BTNUndoChanges.Click += new System.EventHandler(this.BTNUndoChanges_Click);

    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackColor = System.Drawing.SystemColors.Window;
    this.ClientSize = new System.Drawing.Size(805, 765);
    this.Controls.Add(this.BTNUndoChanges);
    this.Controls.Add(this.BtnMove);
    this.Controls.Add(this.Cbx4to3);
    this.Controls.Add(this.LblImgRatio);
    this.Controls.Add(this.BtnStartGrabbing);
    this.Controls.Add(this.TBXMessages);
    this.Controls.Add(this.BTNControlPositioning);
    this.Controls.Add(this.LblAdjustTopCorner2);
    this.Controls.Add(this.LblAdjustTopCorner1);
    this.Controls.Add(this.BtnQuit);
    this.Controls.Add(this.LblCalcSizeValue);
    this.Controls.Add(this.LblExtractedSize);
    this.Controls.Add(this.TbxBrightnessThreshold);
    this.Controls.Add(this.LblBrightnessThreshold);
    this.Controls.Add(this.NUDWidthModification);
    this.Controls.Add(this.LblTrimImgWidth);
    this.Controls.Add(this.NUDHeightModification);
    this.Controls.Add(this.LblTrimImgHeight);
    this.Controls.Add(this.NUDTopImgBorder);
    this.Controls.Add(this.LblTopImgBorderAdjustment);
    this.Controls.Add(this.NUDLeftImgBorder);
    this.Controls.Add(this.LblLeftImgBorderAdjustment);
    this.Controls.Add(this.BTNApplyChanges);
    this.Controls.Add(this.BTNSetStartSize);
    this.Controls.Add(this.PBXFrame);
    this.ForeColor = System.Drawing.SystemColors.Window;
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.Location = new System.Drawing.Point(490, 10);
    this.Name = "FrameDefiner";
    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    this.Text = "Define CineFrame properties ( grabbed frame size = 800x600 pixels)";
    this.TransparencyKey = System.Drawing.Color.Purple;
    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrameDefiner_FormClosing);
    ((System.ComponentModel.ISupportInitialize)(this.NUDLeftImgBorder)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDTopImgBorder)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDHeightModification)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.NUDWidthModification)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.PBXFrame)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
}

/// <summary>
/// Disposes the shared FrameCatcher and clears the reference, so the next StartGrabbing builds a
/// new one.
/// </summary>
private void FrameDefiner_FormClosing(object sender, FormClosingEventArgs e)
{
    if (CineFrameCatcher.theFrameCatcher != null)
    {
        CineFrameCatcher.theFrameCatcher.Dispose();
        CineFrameCatcher.theFrameCatcher = null;
    }
}

/// <summary>
/// Copies the frame count from the main window's text box and runs its transport handler as if its
/// button had been clicked.
/// </summary>
private void BtnMove_Click(object sender, System.EventArgs e)
{
    CineFrameCatcher.moveCount = CineFrameCatcher.actInstance.TbxNFrames.Text;
    CineFrameCatcher.actInstance.BtnStartTransport_Click(CineFrameCatcher.actInstance, null);
}

/// <summary>
/// Callable from any thread: off the window's thread it calls itself through Invoke. Hiding only
/// hides the window, while showing first moves it to the given location; exceptions are swallowed.
/// </summary>
public void SetVisibility(bool isVisible, Point aLocation)
{
    try
    {
        if (InvokeRequired)
        {
            SetVisibilityDel d = new SetVisibilityDel(SetVisibility);
            Invoke(d, new object[] { isVisible, aLocation });

        }
        else
        {
            if (!isVisible)
            {
                this.Hide();
            }
            else
            {
                Location = aLocation;
                this.Show();
            }
        }
    }
    catch (Exception exIVIS)
    {
    }
}


/// <summary>
/// Checked when the text box is clicked, not when its text changes. Text that is not a number
/// becomes -1, and any value outside 0 to 255 is replaced by 150; for example, "300" becomes 150.
/// </summary>
private void TbxBrightnessThreshold_Click(object sender, EventArgs e)
{
    int enteredThreshold;
    if (!int.TryParse(TbxBrightnessThreshold.Text.Trim(), out enteredThreshold))
    {
        enteredThreshold = -1;
    }
    CineFrameCatcher.actBrightnessThreshold = enteredThreshold;
    if ((CineFrameCatcher.actBrightnessThreshold < 0) || (CineFrameCatcher.actBrightnessThreshold > 255))
    {
        CineFrameCatcher.actBrightnessThreshold = 150;
        TbxBrightnessThreshold.Text = "150";
    }
}

/// <summary>
/// Makes sure a processed bitmap exists, using the raw frame and fetching one if needed, then shows
/// the single settings window on top.
/// </summary>
private void BTNApplyChanges_Click(object sender, EventArgs e)
{
    TBXMessages.Text = langValues.GetC(234);
    if (CineFilmFrame.changedBitmap == null)
    {
        if (CineFilmFrame.rawBitmap == null)
        {
            ImgRetParm frameValues = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
            CineFilmFrame.rawBitmap = frameValues.GetBitmap();
        }
        CineFilmFrame.changedBitmap = CineFilmFrame.rawBitmap;
    }

    if (theFrameSettings == null)
    {
        theFrameSettings = new FrameSettings(this, this.Location);
    }
    theFrameSettings.Show();
    theFrameSettings.TopMost = true;
}
/// <summary>
/// Disposes the designer's component container when called with true, then lets the base class
/// release the form.
/// </summary>
protected override void Dispose(bool disposing)
{
    if (disposing && (components != null))
    {
        components.Dispose();
    }
    base.Dispose(disposing);
}
}
}
