/*
 * Lets the user tune how grabbed cine film frames are corrected. Each setting is kept both as text
 * and as a number in static fields of CineFilmFrame, and also in the project parameters. Most
 * controls change one setting and then run FinalTest. FinalTest rotates, sharpens and
 * colour-corrects the unaltered grabbed frame in startBMP, then shows the result through
 * TriggerDraw, which applies gamma in place. Stored values come in through GetImageValues, which
 * is the only step that parses text into the numeric fields, and go out through SaveImageValues.
 * Clicking the preview samples a spot to derive colour deltas, and returning hands the last tested
 * image to CineFilmFrame.
 */
using Accord.Imaging.Filters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CineFrameCatcher
{
    /// <summary>
    /// A settings window opened from a FrameDefiner and placed at a given screen location. It
    /// becomes visible from inside its own constructor, and BTNReturn_Click disposes it after
    /// showing the parent again.
    /// </summary>
    public class FrameSettings : Form
    {
        public static string CRLF = "\r\n";
        /// <summary>
        /// Points at the most recently constructed instance. The constructor sets it, and nothing
        /// in this class clears it.
        /// </summary>
        public static object actInstance = null;

        /// <summary>
        /// The window that opened this one. It is shown again on return, and its theFrameSettings
        /// reference is cleared then.
        /// </summary>
        public FrameDefiner theParent = null;
        /// <summary>
        /// The grabbed frame, never modified here, that every test starts from. It is static, so it
        /// keeps its value from one instance of the window to the next. FinalTest uses it whenever
        /// it is not null.
        /// </summary>
        public static Bitmap startBMP = null;
        /// <summary>
        /// A copy of the grabbed frame built from the preview box's width and height.
        /// ColorVerification samples it with mouse coordinates taken on that box.
        /// </summary>
        public Bitmap resizedBMP = null;
        public Bitmap rotationTest = null;
        /// <summary>
        /// The image accepted on return. It is copied from CineFilmFrame.fullyTestedImage.
        /// </summary>
        public static Bitmap approvedImage = null;

        private System.ComponentModel.IContainer components = null;

        private Label LBLRotation;

        private Button BTNRetrun;

        private Button BTNResetImage;

        private Button BTNFinalTest;

        private Label LBLRotAngle;

        private TextBox TBXRotAngle;

        private HScrollBar HSBRot;

        private Label LBLRed;

        private Label LBLGreen;

        private Label LBLBlue;

        private TextBox TBXRedCorrVal;

        private TextBox TBXGreenCorrVal;

        private TextBox TBXBlueCorrVal;

        private Label LblAdjustColor;

        private Label LBLRadius;

        private Label LBLSharpening;

        private TextBox TBXRadius;

        private Label LBLStrength;

        private TextBox TBXStrength;

        private Label LBLThreshold;

        private TextBox TBXThreshold;

        private Label LBLChroma;

        private HScrollBar HSBRadius;

        private HScrollBar HSBStrength;

        private HScrollBar HSBThreshold;

        private Button BTNGetSavedValues;

        private Button BTNSaveValues;

        private Label LBLAppearanceCorr;

        private Label LBLBrightness;

        private TextBox TBXBrightness;

        private Label LBLContrast;

        private TextBox TBXContrast;

        private Button BTNRm10;

        private Button BTNRm1;

        private Button BTNRp10;

        private Button BTNGp10;

        private Button BTNGp1;

        private Button BTNGM1;

        private Button BTNGm10;

        private Button button6;

        private Button BTNBp1;

        private Button BTNBm1;

        private Button BTNBM10;

        private Button BTNCp10;

        private Button BTNCp1;

        private Button BTNCm1;

        private Button BTNCm10;

        private Button BTNRp1;

        private PictureBox PBXColorVerification;

        private TextBox TBXMessages;

        private Button BTNResetImg;

        private Button BTNReload;

        private TextBox TBXGamma;

        private TextBox textBox2;

        private Label LBLGammaCorr;

        private Button BTMBP10;

        private Button BTNGetSaved;

        private Button BTNBrp10;

        private Button BTNBrp1;

        private Button BTNBrm1;

        private Button BTNBrm10;

        private Button BTNGap10;

        private Button BTNGap1;

        private Button BTNGam1;

        private Button BTNGam10;

        /// <summary>
        /// The order matters. The controls must exist before the labels and values are written into
        /// them, and stored values are parsed before the first test and the image load. The window
        /// is shown only at the end.
        /// </summary>
        public FrameSettings(FrameDefiner aParent, Point aLocation)
        {
            this.theParent = aParent;
            FrameSettings.actInstance = this;
            this.InitializeComponent();
            base.Location = new Point(aLocation.X, aLocation.Y);
            this.InitializeLables();
            this.InitializeStartValues();
            // The designer subscribes the click handler. Removing it here means that clicks reach
            // ColorVerification only after MouseEnter has attached the handler again.
            this.PBXColorVerification.MouseClick -= new MouseEventHandler(this.PBXColorVerification_MouseClick);
            this.rotationTest = null;
            ImgRetParm videoFrame = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
            // Loads and parses the stored values, then runs the full correction chain once.
            this.BTNGetSaved_Click(this, null);
            // Grabs a fresh frame into startBMP and shows its resized preview. The preview then
            // replaces the image that FinalTest put into the picture box a moment earlier.
            this.BTNLoadReloadImage_Click(this, null);
            base.Show();
        }

        /// <summary>
        /// Fills the captions from the language table by fixed index. GetC is used for all captions
        /// except the gamma label, which uses GetL, and the message box starts as " - ".
        /// </summary>
        public void InitializeLables()
        {
            this.TBXMessages.Text = " - ";
            this.LBLRotation.Text = CineFrameCatcher.langValues.GetC(42);
            this.LBLSharpening.Text = CineFrameCatcher.langValues.GetC(31);
            this.LBLChroma.Text = CineFrameCatcher.langValues.GetC(250);
            this.LblAdjustColor.Text = CineFrameCatcher.langValues.GetC(223);
            this.LBLAppearanceCorr.Text = CineFrameCatcher.langValues.GetC(43);
            this.LBLRotAngle.Text = CineFrameCatcher.langValues.GetC(33);
            this.LBLRadius.Text = CineFrameCatcher.langValues.GetC(37);
            this.LBLStrength.Text = CineFrameCatcher.langValues.GetC(38);
            this.LBLThreshold.Text = CineFrameCatcher.langValues.GetC(39);
            this.LBLRed.Text = CineFrameCatcher.langValues.GetC(34);
            this.LBLGreen.Text = CineFrameCatcher.langValues.GetC(35);
            this.LBLBlue.Text = CineFrameCatcher.langValues.GetC(36);
            this.LBLBrightness.Text = CineFrameCatcher.langValues.GetC(40);
            this.LBLGammaCorr.Text = CineFrameCatcher.langValues.GetL(62);
            this.BTNResetImage.Text = CineFrameCatcher.langValues.GetC(247);
            this.BTNGetSavedValues.Text = CineFrameCatcher.langValues.GetC(239);
            this.BTNFinalTest.Text = CineFrameCatcher.langValues.GetC(240);
            this.BTNRetrun.Text = CineFrameCatcher.langValues.GetC(241);
            this.BTNSaveValues.Text = CineFrameCatcher.langValues.GetC(251);
        }

        /// <summary>
        /// An empty "rotValue" entry is taken to mean that the project has no stored image
        /// settings, so defaults are written first. GetImageValues then parses whatever is stored,
        /// and SaveImageValues writes the text boxes back and persists them.
        /// </summary>
        public void InitializeStartValues()
        {
            if (CineFrameCatcher.theProjParms.GetProjParmS("rotValue").Length < 1) { SetDefaultImageValues(); }
            GetImageValues();
            SaveImageValues();
        }

        /// <summary>
        /// Saves the settings first, so the persisted values match the approved image. It then
        /// publishes the last tested image, re-enables the start-size button on FrameDefiner, hands
        /// control back to the parent and disposes this window.
        /// </summary>
        public void BTNReturn_Click(object sender, EventArgs e)
        {
            SaveImageValues();
            approvedImage = CineFilmFrame.fullyTestedImage;
            CineFilmFrame.changedBitmap = approvedImage;
            // This goes through FrameDefiner.actInstance rather than theParent.
            FrameDefiner.actInstance.BTNSetStartSize.Enabled = true;
            FrameDefiner.actInstance.BTNSetStartSize.Select();
            theParent.Show();
            theParent.theFrameSettings = null;
            Dispose();
        }

        /// <summary>
        /// Copies the trimmed text of every box into the matching CineFilmFrame string field and
        /// project parameter, then persists all of them with one SaveProjParms call. Only the
        /// string fields change. Numbers typed by hand into a box reach the numeric fields only
        /// through GetImageValues or a step button that reads that box.
        /// </summary>
        public void SaveImageValues()
        {
            CineFilmFrame.rotangleS = TBXRotAngle.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("rotValue", CineFilmFrame.rotangleS);
            CineFilmFrame.deltaRedS = TBXRedCorrVal.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaRed", CineFilmFrame.deltaRedS);
            CineFilmFrame.deltaGreenS = TBXGreenCorrVal.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaGreen", CineFilmFrame.deltaGreenS);
            CineFilmFrame.deltaBlueS = TBXBlueCorrVal.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaBlue", CineFilmFrame.deltaBlueS);
            CineFilmFrame.brightnessS = TBXBrightness.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("brightness", CineFilmFrame.brightnessS);
            CineFilmFrame.contrastS = TBXContrast.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("deltaContr", CineFilmFrame.contrastS);
            CineFilmFrame.radiusS = TBXRadius.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("shRadius", CineFilmFrame.radiusS);
            CineFilmFrame.strengthS = TBXStrength.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("shStrength", CineFilmFrame.strengthS);
            CineFilmFrame.thresholdS = TBXThreshold.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("shTreshold", CineFilmFrame.thresholdS);
            CineFilmFrame.gammaS = TBXGamma.Text.Trim();
            CineFrameCatcher.theProjParms.SetProjParmS("gammaCorr", CineFilmFrame.gammaS);
            CineFrameCatcher.theProjParms.SaveProjParms();
        }

        /// <summary>
        /// Loads every setting from the project parameters into the CineFilmFrame statics and the
        /// text boxes. Stored text is parsed with Convert, so non-numeric text throws
        /// FormatException, and gamma is parsed in the current culture.
        /// </summary>
        public void GetImageValues()
        {
            CineFilmFrame.rotangleS = CineFrameCatcher.theProjParms.GetProjParmS("rotValue").Trim();
            TBXRotAngle.Text = CineFilmFrame.rotangleS;
            // A comma is turned into a point before the invariant parse, so the "-2,5" text
            // written by HSBRot_Scroll reads back as -2.5.
            CineFilmFrame.rotangle = double.Parse(CineFilmFrame.rotangleS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.deltaRedS = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed").Trim();
            TBXRedCorrVal.Text = CineFilmFrame.deltaRedS;
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS);
            CineFilmFrame.deltaGreenS = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen").Trim();
            TBXGreenCorrVal.Text = CineFilmFrame.deltaGreenS;
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS);
            CineFilmFrame.deltaBlueS = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue").Trim();
            TBXBlueCorrVal.Text = CineFilmFrame.deltaBlueS;
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS);
            CineFilmFrame.brightnessS = CineFrameCatcher.theProjParms.GetProjParmS("brightness").Trim();
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS);
            // Brightness is kept in percent: a stored "100" gives brightnessF 1.0, and "85" gives
            // 0.85.
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100.0);
            CineFilmFrame.contrastS = CineFrameCatcher.theProjParms.GetProjParmS("deltaContr").Trim();
            TBXContrast.Text = CineFilmFrame.contrastS;
            CineFilmFrame.contrastI = Convert.ToInt32(CineFilmFrame.contrastS);
            CineFilmFrame.gammaS = CineFrameCatcher.theProjParms.GetProjParmS("gammaCorr").Trim();
            TBXGamma.Text = CineFilmFrame.gammaS;
            CineFilmFrame.gammaF = (float)Convert.ToDouble(CineFilmFrame.gammaS);
            // Gamma is also kept in hundredths for the step buttons: 1.0 gives gammaI 100, and
            // 0.85 gives 85.
            CineFilmFrame.gammaI = (int)Math.Round(CineFilmFrame.gammaF * 100.0);
            CineFilmFrame.radiusS = CineFrameCatcher.theProjParms.GetProjParmS("shRadius").Trim();
            TBXRadius.Text = CineFilmFrame.radiusS;
            // Radius is stored as shown, "3.0" or "3,0" giving 3.0, into the radius FinalTest uses.
            CineFilmFrame.radius = (float)double.Parse(CineFilmFrame.radiusS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.strengthS = CineFrameCatcher.theProjParms.GetProjParmS("shStrength").Trim();
            TBXStrength.Text = CineFilmFrame.strengthS;
            // Strength is stored as shown as well: "0.55" or "0,55" gives 0.55.
            CineFilmFrame.strengthF = (float)double.Parse(CineFilmFrame.strengthS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            CineFilmFrame.thresholdS = CineFrameCatcher.theProjParms.GetProjParmS("shTreshold").Trim();
            TBXThreshold.Text = CineFilmFrame.thresholdS;
            CineFilmFrame.threshold = Convert.ToInt32(CineFilmFrame.thresholdS);
        }

        /// <summary>
        /// Writes the defaults into the string fields, the text boxes and the project parameters,
        /// but into no numeric field and not to disk. Callers follow it with GetImageValues to
        /// parse the values, and with SaveImageValues if the defaults should persist.
        /// </summary>
        public void SetDefaultImageValues()
        {
            CineFilmFrame.rotangleS = "0";
            TBXRotAngle.Text = CineFilmFrame.rotangleS;
            CineFrameCatcher.theProjParms.SetProjParmS("rotValue", CineFilmFrame.rotangleS);
            CineFilmFrame.deltaRedS = "0";
            TBXRedCorrVal.Text = CineFilmFrame.deltaRedS;
            CineFrameCatcher.theProjParms.SetProjParmS("deltaRed", CineFilmFrame.deltaRedS);
            CineFilmFrame.deltaGreenS = "0";
            TBXGreenCorrVal.Text = CineFilmFrame.deltaGreenS;
            CineFrameCatcher.theProjParms.SetProjParmS("deltaGreen", CineFilmFrame.deltaGreenS);
            CineFilmFrame.deltaBlueS = "0";
            TBXBlueCorrVal.Text = CineFilmFrame.deltaBlueS;
            CineFrameCatcher.theProjParms.SetProjParmS("deltaBlue", CineFilmFrame.deltaBlueS);
            CineFilmFrame.brightnessS = "100";
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            CineFrameCatcher.theProjParms.SetProjParmS("brightness", CineFilmFrame.brightnessS);
            CineFilmFrame.contrastS = "0";
            TBXContrast.Text = CineFilmFrame.contrastS;
            CineFrameCatcher.theProjParms.SetProjParmS("deltaContr", CineFilmFrame.contrastS);
            CineFilmFrame.gammaS = "1.0";
            TBXGamma.Text = CineFilmFrame.gammaS;
            CineFrameCatcher.theProjParms.SetProjParmS("gammaCorr", CineFilmFrame.gammaS);
            CineFilmFrame.radiusS = "3.0";
            TBXRadius.Text = CineFilmFrame.radiusS;
            CineFrameCatcher.theProjParms.SetProjParmS("shRadius", CineFilmFrame.radiusS);
            CineFilmFrame.strengthS = "0.55";
            TBXStrength.Text = CineFilmFrame.strengthS;
            CineFrameCatcher.theProjParms.SetProjParmS("shStrength", CineFilmFrame.strengthS);
            CineFilmFrame.thresholdS = "3";
            TBXThreshold.Text = CineFilmFrame.thresholdS;
            CineFrameCatcher.theProjParms.SetProjParmS("shTreshold", CineFilmFrame.thresholdS);
        }

        /// <summary>
        /// Point.IsEmpty is true for (0,0), so a click on the very top-left pixel is ignored.
        /// </summary>
        private void ColorVerification(Point aPoint)
        {
            if (!aPoint.IsEmpty)
            {
                int dx;
                int dy;
                int blockX;
                int blockY;
                int sumRed;
                int sumGreen;
                int sumBlue;
                // The 3x3 block is kept inside the bitmap. On a preview 400 wide, a click at x 0
                // starts the block at 0, a click at x 399 starts it at 397, and a click at x 50
                // starts it at 49, centred on the click.
                blockX = Math.Max(0, Math.Min(aPoint.X - 1, resizedBMP.Width - 3));
                blockY = Math.Max(0, Math.Min(aPoint.Y - 1, resizedBMP.Height - 3));
                dx = 0;
                dy = 0;
                sumRed = 0;
                sumGreen = 0;
                sumBlue = 0;
                for (dx = 0; dx < 3; dx++)
                {
                    for (dy = 0; dy < 3; dy++)
                    {
                        Color color = resizedBMP.GetPixel(blockX + dx, blockY + dy);
                        sumRed = sumRed + color.R;
                        sumGreen = sumGreen + color.G;
                        sumBlue = sumBlue + color.B;
                    }
                }
                // Integer averages of the nine samples. A red sum of 1802 gives 200.
                sumRed /= 9;
                sumGreen /= 9;
                sumBlue /= 9;
                // Each delta is that channel's distance from 255. An average red of 200 gives
                // deltaRed 55, and a pure white spot gives 0. Because resizedBMP has already had
                // gamma applied in place by TriggerDraw, the samples include that gamma.
                CineFilmFrame.deltaRedI = 255 - sumRed;
                CineFilmFrame.deltaGreenI = 255 - sumGreen;
                CineFilmFrame.deltaBlueI = 255 - sumBlue;
                TBXRedCorrVal.Text = Convert.ToString(CineFilmFrame.deltaRedI);
                TBXGreenCorrVal.Text = Convert.ToString(CineFilmFrame.deltaGreenI);
                TBXBlueCorrVal.Text = Convert.ToString(CineFilmFrame.deltaBlueI);
                TBXMessages.Text = CineFrameCatcher.langValues.GetM(148);
                // The new deltas take effect right away, because FinalTest reads the numeric
                // fields set just above.
                FinalTest();
            }
        }

        private void BTNSaveValues_Click(object sender, EventArgs e)
        {
            SaveImageValues();
        }

        /// <summary>
        /// The bar works in tenths of a degree. The designer sets its minimum to -100. A value of
        /// -25 gives rotangle -2.5 and the text "-2,5", and 7 gives "0,7". The sign is split off
        /// first so that the text is built from the absolute value.
        /// </summary>
        private void HSBRot_Scroll(object sender, ScrollEventArgs e)
        {
            int newValue = e.NewValue;
            int absValue = Math.Abs(newValue);
            CineFilmFrame.rotangle = Convert.ToDouble(absValue) / 10.0;
            CineFilmFrame.rotangleS = Convert.ToString(absValue / 10).Trim() + "," + Convert.ToString(absValue % 10).Trim();
            if (newValue < 0)
            {
                CineFilmFrame.rotangle = -CineFilmFrame.rotangle;
                CineFilmFrame.rotangleS = "-" + CineFilmFrame.rotangleS;
            }
            TBXRotAngle.Text = CineFilmFrame.rotangleS;
            // This previews rotation alone, on startBMP, with gamma added by TriggerDraw. No
            // sharpening or colour change is applied.
            CineFilmFrame.changedBitmap = AuxiliaryFunctions.SetRotationResult(startBMP, CineFilmFrame.rotangle);
            CineFilmFrame.changedBitmap = TriggerDraw(CineFilmFrame.changedBitmap, CineFrameCatcher.langValues.GetC(121));
        }

        /// <summary>
        /// Radius is in tenths: the designer default of 30 gives 3.0 and the text "3,0". The
        /// preview is not redrawn until a later test.
        /// </summary>
        private void HSBRadius_Scroll(object sender, ScrollEventArgs e)
        {
            int newValue = e.NewValue;
            CineFilmFrame.radius = (float)Convert.ToDouble(newValue) / 10f;
            CineFilmFrame.radiusS = Convert.ToString(newValue / 10).Trim() + "," + Convert.ToString(newValue % 10).Trim();
            TBXRadius.Text = CineFilmFrame.radiusS;
        }

        private void HSBStrength_Scroll(object sender, ScrollEventArgs e)
        {
            // Value in hundredths: 155 gives strength 1.55 and the text "1,55", 105 gives "1,05".
            // The designer limits it to 1 to 455.
            int newValue = e.NewValue;
            CineFilmFrame.strengthF = (float)Convert.ToDouble(newValue) / 100f;
            CineFilmFrame.strengthS = Convert.ToString(newValue / 100).Trim() + "," + (newValue % 100).ToString("00");
            TBXStrength.Text = CineFilmFrame.strengthS;
        }

        /// <summary>
        /// The designer limits the threshold to whole values from 1 to 5. It is used as it comes.
        /// </summary>
        private void HSBThreshold_Scroll(object sender, ScrollEventArgs e)
        {
            CineFilmFrame.threshold = e.NewValue;
            CineFilmFrame.thresholdS = Convert.ToString(CineFilmFrame.threshold).Trim();
            TBXThreshold.Text = CineFilmFrame.thresholdS;
        }

        /// <summary>
        /// Entering the box subscribes the click handler, and leaving it unsubscribes it again.
        /// </summary>
        private void PBXColorVerification_MouseEnter(object sender, EventArgs e)
        {
            PBXColorVerification.MouseClick += new MouseEventHandler(PBXColorVerification_MouseClick);
        }

        private void PBXColorVerification_MouseLeave(object sender, EventArgs e)
        {
            PBXColorVerification.MouseClick -= new MouseEventHandler(PBXColorVerification_MouseClick);
        }

        private void BTNResetImage_Click(object sender, EventArgs e)
        {
            // The defaults are only text, so GetImageValues must follow to set the numeric fields
            // that FinalTest and the step buttons read.
            SetDefaultImageValues();
            GetImageValues();
            // Shows startBMP at the default values. startBMP itself stays as grabbed, so later
            // tests start from it and apply each correction once.
            CineFilmFrame.rawBitmap = TriggerDraw(AuxiliaryFunctions.ShowColorChangeResult(startBMP, 0, 0, 0, 1f, 0, 1f), CineFrameCatcher.langValues.GetC(223));
        }

        /// <summary>
        /// Sharpens startBMP with the current radius, strength and threshold, without rotation or
        /// colour change, and previews the result.
        /// </summary>
        private void BTNSharpnessTest_Click(object sender, EventArgs e)
        {
            CineFilmFrame.changedBitmap = AuxiliaryFunctions.ShowSharpeningResult(startBMP, CineFilmFrame.radius, CineFilmFrame.strengthF, CineFilmFrame.threshold);
            CineFilmFrame.changedBitmap = TriggerDraw(CineFilmFrame.changedBitmap, CineFrameCatcher.langValues.GetC(31));
        }

        public void BTNFinalTest_Click(object sender, EventArgs e)
        {
            FinalTest();
        }

        /// <summary>
        /// Picks a source image in order of preference. The first choice is startBMP. The next is
        /// the raw frame. If neither exists, a frame is grabbed, and since grabbing comes before
        /// any values were loaded, the stored values are parsed as well. The chain is then rotate,
        /// sharpen, colour-correct, and gamma last.
        /// </summary>
        public Bitmap FinalTest()
        {
            Bitmap bitmap;
            if (startBMP == null)
            {
                if (CineFilmFrame.rawBitmap == null)
                {
                    CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
                    bitmap = CineFilmFrame.rawBitmap;
                    GetImageValues();
                }
                else
                {
                    bitmap = CineFilmFrame.rawBitmap;
                }
            }
            else
            {
                bitmap = startBMP;
            }
            // Rotation returns a new bitmap here, so the source image is not touched.
            bitmap = AuxiliaryFunctions.SetRotationResult(bitmap, CineFilmFrame.rotangle);
            CineFilmFrame.changedBitmap = AuxiliaryFunctions.ShowSharpeningResult(bitmap, CineFilmFrame.radius, CineFilmFrame.strengthF, CineFilmFrame.threshold);
            // Gamma is passed as 1 because TriggerDraw applies the real gamma afterwards, in
            // place. The returned fullyTestedImage therefore already carries it.
            CineFilmFrame.fullyTestedImage = AuxiliaryFunctions.ShowColorChangeResult(CineFilmFrame.changedBitmap, CineFilmFrame.deltaRedI, CineFilmFrame.deltaGreenI, CineFilmFrame.deltaBlueI, CineFilmFrame.brightnessF, CineFilmFrame.contrastI, 1f);
            TriggerDraw(CineFilmFrame.fullyTestedImage, CineFrameCatcher.langValues.GetC(201));
            // Each finished test lets FrameDefiner go on to set the start size.
            FrameDefiner.actInstance.BTNSetStartSize.Enabled = true;
            FrameDefiner.actInstance.BTNSetStartSize.Select();
            return CineFilmFrame.fullyTestedImage;
        }

        public void BTNLoadReloadImage_Click(object sender, EventArgs e)
        {
            LoadReloadImage(true);
        }

        /// <summary>
        /// Grabs the current video frame. startBMP and rawBitmap refer to the same bitmap
        /// afterwards. With resize false, only the source is replaced, and the preview, the buttons
        /// and changedBitmap stay as they were.
        /// </summary>
        public void LoadReloadImage(bool resize)
        {
            ImgRetParm videoFrame = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true);
            startBMP = videoFrame.GetBitmap();
            CineFilmFrame.rawBitmap = startBMP;
            if (resize)
            {
                // The preview is sized to the picture box, so mouse coordinates on the box index
                // it directly in ColorVerification.
                resizedBMP = AuxiliaryFunctions.ResizeBitmap(startBMP, PBXColorVerification.Width, PBXColorVerification.Height);
                BTNFinalTest.Enabled = true;
                BTNGetSavedValues.Enabled = true;
                TriggerDraw(resizedBMP, "");
                CineFilmFrame.changedBitmap = resizedBMP;
            }
        }

        /// <summary>
        /// Applies CineFilmFrame.gammaF to the given bitmap in place, shows it zoomed in the
        /// preview box, and returns the same object. A null bitmap is returned unchanged and
        /// nothing is drawn. Passing the same bitmap again applies gamma a second time.
        /// </summary>
        public Bitmap TriggerDraw(Bitmap aBitmap, string aText)
        {
            if (aBitmap != null)
            {
                // A gamma of 0 is written back as 1 in the shared field itself, which gammaI and
                // the gamma text box do not follow.
                if (CineFilmFrame.gammaF == 0f)
                {
                    CineFilmFrame.gammaF = 1f;
                }
                new GammaCorrection(CineFilmFrame.gammaF).ApplyInPlace(aBitmap);
                PBXColorVerification.SizeMode = PictureBoxSizeMode.Zoom;
                PBXColorVerification.Image = aBitmap;
            }
            return aBitmap;
        }

        /// <summary>
        /// The red, green and blue step buttons share one pattern. Each reads the box text, so a
        /// value typed by hand counts, and non-numeric text throws FormatException from Convert. It
        /// then adds the step, clamps to -255 to 255, writes the box, validates the form, waits 10
        /// ms and reruns FinalTest. For example, -250 minus 10 gives -255.
        /// </summary>
        private void BTNRm10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaRedS = TBXRedCorrVal.Text.Trim();
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS) - 10;
            if (CineFilmFrame.deltaRedI < -255)
            {
                CineFilmFrame.deltaRedI = -255;
            }
            TBXRedCorrVal.Text = Convert.ToString(CineFilmFrame.deltaRedI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNRm1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaRedS = TBXRedCorrVal.Text.Trim();
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS) - 1;
            if (CineFilmFrame.deltaRedI < -255)
            {
                CineFilmFrame.deltaRedI = -255;
            }
            TBXRedCorrVal.Text = Convert.ToString(CineFilmFrame.deltaRedI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// An upper clamp here: 250 plus 10 gives 260, which is cut to 255.
        /// </summary>
        private void BTNRp10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaRedS = TBXRedCorrVal.Text.Trim();
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS) + 10;
            if (CineFilmFrame.deltaRedI > 255)
            {
                CineFilmFrame.deltaRedI = 255;
            }
            TBXRedCorrVal.Text = Convert.ToString(CineFilmFrame.deltaRedI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNRp1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaRedS = TBXRedCorrVal.Text.Trim();
            CineFilmFrame.deltaRedI = Convert.ToInt32(CineFilmFrame.deltaRedS) + 1;
            if (CineFilmFrame.deltaRedI > 255)
            {
                CineFilmFrame.deltaRedI = 255;
            }
            TBXRedCorrVal.Text = Convert.ToString(CineFilmFrame.deltaRedI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGm10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaGreenS = TBXGreenCorrVal.Text.Trim();
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS) - 10;
            if (CineFilmFrame.deltaGreenI < -255)
            {
                CineFilmFrame.deltaGreenI = -255;
            }
            TBXGreenCorrVal.Text = Convert.ToString(CineFilmFrame.deltaGreenI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGm1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaGreenS = TBXGreenCorrVal.Text.Trim();
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS) - 1;
            if (CineFilmFrame.deltaGreenI < -255)
            {
                CineFilmFrame.deltaGreenI = -255;
            }
            TBXGreenCorrVal.Text = Convert.ToString(CineFilmFrame.deltaGreenI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGp10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaGreenS = TBXGreenCorrVal.Text.Trim();
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS) + 10;
            if (CineFilmFrame.deltaGreenI > 255)
            {
                CineFilmFrame.deltaGreenI = 255;
            }
            TBXGreenCorrVal.Text = Convert.ToString(CineFilmFrame.deltaGreenI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGp1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaGreenS = TBXGreenCorrVal.Text.Trim();
            CineFilmFrame.deltaGreenI = Convert.ToInt32(CineFilmFrame.deltaGreenS) + 1;
            if (CineFilmFrame.deltaGreenI > 255)
            {
                CineFilmFrame.deltaGreenI = 255;
            }
            TBXGreenCorrVal.Text = Convert.ToString(CineFilmFrame.deltaGreenI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBm10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaBlueS = TBXBlueCorrVal.Text.Trim();
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS) - 10;
            if (CineFilmFrame.deltaBlueI < -255)
            {
                CineFilmFrame.deltaBlueI = -255;
            }
            TBXBlueCorrVal.Text = Convert.ToString(CineFilmFrame.deltaBlueI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBm1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaBlueS = TBXBlueCorrVal.Text.Trim();
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS) - 1;
            if (CineFilmFrame.deltaBlueI < -255)
            {
                CineFilmFrame.deltaBlueI = -255;
            }
            TBXBlueCorrVal.Text = Convert.ToString(CineFilmFrame.deltaBlueI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBp10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaBlueS = TBXBlueCorrVal.Text.Trim();
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS) + 10;
            if (CineFilmFrame.deltaBlueI > 255)
            {
                CineFilmFrame.deltaBlueI = 255;
            }
            TBXBlueCorrVal.Text = Convert.ToString(CineFilmFrame.deltaBlueI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBp1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.deltaBlueS = TBXBlueCorrVal.Text.Trim();
            CineFilmFrame.deltaBlueI = Convert.ToInt32(CineFilmFrame.deltaBlueS) + 1;
            if (CineFilmFrame.deltaBlueI > 255)
            {
                CineFilmFrame.deltaBlueI = 255;
            }
            TBXBlueCorrVal.Text = Convert.ToString(CineFilmFrame.deltaBlueI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// Brightness buttons keep a percent in the range 0 to 100. For example, 5 minus 10 gives
        /// -5, which is cut to 0, so brightnessF becomes 0.0.
        /// </summary>
        private void BTNBrm10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.brightnessS = TBXBrightness.Text.Trim();
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS) - 10;
            if (CineFilmFrame.brightnessI < 0f)
            {
                CineFilmFrame.brightnessS = "0";
                CineFilmFrame.brightnessI = 0f;
                CineFilmFrame.brightnessF = 0f;
            }
            // brightnessF and the text are always rebuilt from the clamped percent, so the values
            // set inside the clamp branch are replaced anyway.
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100.0);
            CineFilmFrame.brightnessS = Convert.ToString(CineFilmFrame.brightnessI).Trim();
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBrm1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.brightnessS = TBXBrightness.Text.Trim();
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS) - 1;
            if (CineFilmFrame.brightnessI < 0f)
            {
                CineFilmFrame.brightnessS = "0";
                CineFilmFrame.brightnessI = 0f;
                CineFilmFrame.brightnessF = 0f;
            }
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100.0);
            CineFilmFrame.brightnessS = Convert.ToString(CineFilmFrame.brightnessI).Trim();
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNBrp1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.brightnessS = TBXBrightness.Text.Trim();
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS) + 1;
            if (CineFilmFrame.brightnessI > 100f)
            {
                CineFilmFrame.brightnessS = "100";
                CineFilmFrame.brightnessI = 100f;
                CineFilmFrame.brightnessF = 1f;
            }
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100.0);
            CineFilmFrame.brightnessS = Convert.ToString(CineFilmFrame.brightnessI).Trim();
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// For example, 95 plus 10 gives 105, which is cut to 100, so brightnessF becomes 1.0.
        /// </summary>
        private void BTNBrp10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.brightnessS = TBXBrightness.Text.Trim();
            CineFilmFrame.brightnessI = Convert.ToInt32(CineFilmFrame.brightnessS) + 10;
            if (CineFilmFrame.brightnessI > 100f)
            {
                CineFilmFrame.brightnessS = "100";
                CineFilmFrame.brightnessI = 100f;
                CineFilmFrame.brightnessF = 1f;
            }
            CineFilmFrame.brightnessF = (float)(CineFilmFrame.brightnessI / 100.0);
            CineFilmFrame.brightnessS = Convert.ToString(CineFilmFrame.brightnessI).Trim();
            TBXBrightness.Text = CineFilmFrame.brightnessS;
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// Contrast buttons step the stored number contrastI, not the box text, so a value typed
        /// into the contrast box is ignored until GetImageValues parses it. The range is -255 to
        /// 255: 250 plus 10 gives 255.
        /// </summary>
        private void BTNCm10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.contrastI -= 10;
            if (CineFilmFrame.contrastI < -255)
            {
                CineFilmFrame.contrastI = -255;
            }
            TBXContrast.Text = Convert.ToString(CineFilmFrame.contrastI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNCm1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.contrastI -= 1;
            if (CineFilmFrame.contrastI < -255)
            {
                CineFilmFrame.contrastI = -255;
            }
            TBXContrast.Text = Convert.ToString(CineFilmFrame.contrastI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNCp1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.contrastI++;
            if (CineFilmFrame.contrastI > 255)
            {
                CineFilmFrame.contrastI = 255;
            }
            TBXContrast.Text = Convert.ToString(CineFilmFrame.contrastI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNCp10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.contrastI += 10;
            if (CineFilmFrame.contrastI > 255)
            {
                CineFilmFrame.contrastI = 255;
            }
            TBXContrast.Text = Convert.ToString(CineFilmFrame.contrastI).Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// Gamma buttons step gammaI in hundredths, within 0 to 400, and derive gammaF from it. For
        /// example, 100 minus 10 gives 90, so gammaF becomes 0.9 and the text "0.9" or "0,9"
        /// depending on culture. At 0, TriggerDraw draws with gamma 1 while the box still reads 0.
        /// </summary>
        private void BTNGam10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.gammaI -= 10;
            if (CineFilmFrame.gammaI < 0)
            {
                CineFilmFrame.gammaI = 0;
            }
            CineFilmFrame.gammaF = (float)(CineFilmFrame.gammaI / 100.0);
            CineFilmFrame.gammaS = ConvertToFloatString(CineFilmFrame.gammaF);
            TBXGamma.Text = CineFilmFrame.gammaS.Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGam1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.gammaI--;
            if (CineFilmFrame.gammaI < 0)
            {
                CineFilmFrame.gammaI = 0;
            }
            CineFilmFrame.gammaF = (float)(CineFilmFrame.gammaI / 100.0);
            CineFilmFrame.gammaS = ConvertToFloatString(CineFilmFrame.gammaF);
            TBXGamma.Text = CineFilmFrame.gammaS.Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        /// <summary>
        /// The upper end is 400, which is gamma 4.0.
        /// </summary>
        private void BTNGap1_Click(object sender, EventArgs e)
        {
            CineFilmFrame.gammaI++;
            if (CineFilmFrame.gammaI > 400)
            {
                CineFilmFrame.gammaI = 400;
            }
            CineFilmFrame.gammaF = (float)(CineFilmFrame.gammaI / 100.0);
            CineFilmFrame.gammaS = ConvertToFloatString(CineFilmFrame.gammaF);
            TBXGamma.Text = CineFilmFrame.gammaS.Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private void BTNGap10_Click(object sender, EventArgs e)
        {
            CineFilmFrame.gammaI += 10;
            if (CineFilmFrame.gammaI > 400)
            {
                CineFilmFrame.gammaI = 400;
            }
            CineFilmFrame.gammaF = (float)(CineFilmFrame.gammaI / 100.0);
            CineFilmFrame.gammaS = ConvertToFloatString(CineFilmFrame.gammaF);
            TBXGamma.Text = CineFilmFrame.gammaS.Trim();
            Validate();
            System.Threading.Thread.Sleep(10);
            FinalTest();
        }

        private string ConvertToFloatString(float aStringValF)
        {
            return Convert.ToString(aStringValF);
        }

        private void PBXColorVerification_MouseClick(object sender, MouseEventArgs e)
        {
            ColorVerification(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Replaces every numeric field with the stored values and reruns the whole chain. Unsaved
        /// edits in the boxes are overwritten.
        /// </summary>
        private void BTNGetSaved_Click(object sender, EventArgs e)
        {
            GetImageValues();
            FinalTest();
        }

        /// <summary>
        /// Disposes the designer components container, if there is one, before the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. BTNGetSavedValues and BTNReload both call
        /// BTNLoadReloadImage_Click, while BTNGetSaved calls BTNGetSaved_Click. BTNResetImage and
        /// BTNResetImg share the reset handler. The scroll bar limits set here are radius 1 up,
        /// strength 1 to 455, threshold 1 to 5, and rotation from -100. The click handler
        /// subscribed on the preview box is removed again by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrameSettings));
            LBLRotation = new System.Windows.Forms.Label();
            BTNRetrun = new System.Windows.Forms.Button();
            BTNResetImage = new System.Windows.Forms.Button();
            BTNFinalTest = new System.Windows.Forms.Button();
            LBLRotAngle = new System.Windows.Forms.Label();
            TBXRotAngle = new System.Windows.Forms.TextBox();
            HSBRot = new System.Windows.Forms.HScrollBar();
            LBLRed = new System.Windows.Forms.Label();
            LBLGreen = new System.Windows.Forms.Label();
            LBLBlue = new System.Windows.Forms.Label();
            TBXRedCorrVal = new TextBox();
            TBXGreenCorrVal = new TextBox();
            TBXBlueCorrVal = new TextBox();
            LblAdjustColor = new System.Windows.Forms.Label();
            LBLRadius = new System.Windows.Forms.Label();
            LBLSharpening = new System.Windows.Forms.Label();
            TBXRadius = new TextBox();
            LBLStrength = new System.Windows.Forms.Label();
            TBXStrength = new TextBox();
            LBLThreshold = new System.Windows.Forms.Label();
            TBXThreshold = new TextBox();
            LBLChroma = new System.Windows.Forms.Label();
            HSBRadius = new System.Windows.Forms.HScrollBar();
            HSBStrength = new System.Windows.Forms.HScrollBar();
            HSBThreshold = new System.Windows.Forms.HScrollBar();
            BTNGetSavedValues = new System.Windows.Forms.Button();
            BTNSaveValues = new System.Windows.Forms.Button();
            LBLAppearanceCorr = new System.Windows.Forms.Label();
            LBLBrightness = new System.Windows.Forms.Label();
            TBXBrightness = new TextBox();
            LBLContrast = new System.Windows.Forms.Label();
            TBXContrast = new TextBox();
            BTNRm10 = new System.Windows.Forms.Button();
            BTNRm1 = new System.Windows.Forms.Button();
            BTNRp10 = new System.Windows.Forms.Button();
            BTNGp10 = new System.Windows.Forms.Button();
            BTNGp1 = new System.Windows.Forms.Button();
            BTNGM1 = new System.Windows.Forms.Button();
            BTNGm10 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            BTNBp1 = new System.Windows.Forms.Button();
            BTNBm1 = new System.Windows.Forms.Button();
            BTNBM10 = new System.Windows.Forms.Button();
            BTNCp10 = new System.Windows.Forms.Button();
            BTNCp1 = new System.Windows.Forms.Button();
            BTNCm1 = new System.Windows.Forms.Button();
            BTNCm10 = new System.Windows.Forms.Button();
            BTNRp1 = new System.Windows.Forms.Button();
            PBXColorVerification = new System.Windows.Forms.PictureBox();
            TBXMessages = new TextBox();
            BTNResetImg = new System.Windows.Forms.Button();
            BTNReload = new System.Windows.Forms.Button();
            TBXGamma = new TextBox();
            textBox2 = new TextBox();
            LBLGammaCorr = new System.Windows.Forms.Label();
            BTMBP10 = new System.Windows.Forms.Button();
            BTNGetSaved = new System.Windows.Forms.Button();
            BTNBrp10 = new System.Windows.Forms.Button();
            BTNBrp1 = new System.Windows.Forms.Button();
            BTNBrm1 = new System.Windows.Forms.Button();
            BTNBrm10 = new System.Windows.Forms.Button();
            BTNGap10 = new System.Windows.Forms.Button();
            BTNGap1 = new System.Windows.Forms.Button();
            BTNGam1 = new System.Windows.Forms.Button();
            BTNGam10 = new System.Windows.Forms.Button();
            ((ISupportInitialize)PBXColorVerification).BeginInit();
            SuspendLayout();
            resources.ApplyResources(LBLRotation, "LBLRotation");
            LBLRotation.ForeColor = System.Drawing.Color.Blue;
            LBLRotation.Name = "LBLRotation";
            resources.ApplyResources(BTNRetrun, "BTNRetrun");
            BTNRetrun.Name = "BTNRetrun";
            BTNRetrun.UseVisualStyleBackColor = true;
            BTNRetrun.Click += new System.EventHandler(BTNReturn_Click);
            resources.ApplyResources(BTNResetImage, "BTNResetImage");
            BTNResetImage.Name = "BTNResetImage";
            BTNResetImage.UseVisualStyleBackColor = true;
            BTNResetImage.Click += new System.EventHandler(BTNResetImage_Click);
            resources.ApplyResources(BTNFinalTest, "BTNFinalTest");
            BTNFinalTest.Name = "BTNFinalTest";
            BTNFinalTest.UseVisualStyleBackColor = true;
            BTNFinalTest.Click += new System.EventHandler(BTNFinalTest_Click);
            resources.ApplyResources(LBLRotAngle, "LBLRotAngle");
            LBLRotAngle.ForeColor = System.Drawing.Color.Blue;
            LBLRotAngle.Name = "LBLRotAngle";
            resources.ApplyResources(TBXRotAngle, "TBXRotAngle");
            TBXRotAngle.Name = "TBXRotAngle";
            resources.ApplyResources(HSBRot, "HSBRot");
            HSBRot.Minimum = -100;
            HSBRot.Name = "HSBRot";
            HSBRot.Scroll += new System.Windows.Forms.ScrollEventHandler(HSBRot_Scroll);
            resources.ApplyResources(LBLRed, "LBLRed");
            LBLRed.ForeColor = System.Drawing.Color.Blue;
            LBLRed.Name = "LBLRed";
            resources.ApplyResources(LBLGreen, "LBLGreen");
            LBLGreen.ForeColor = System.Drawing.Color.Blue;
            LBLGreen.Name = "LBLGreen";
            resources.ApplyResources(LBLBlue, "LBLBlue");
            LBLBlue.ForeColor = System.Drawing.Color.Blue;
            LBLBlue.Name = "LBLBlue";
            resources.ApplyResources(TBXRedCorrVal, "TBXRedCorrVal");
            TBXRedCorrVal.Name = "TBXRedCorrVal";
            resources.ApplyResources(TBXGreenCorrVal, "TBXGreenCorrVal");
            TBXGreenCorrVal.Name = "TBXGreenCorrVal";
            resources.ApplyResources(TBXBlueCorrVal, "TBXBlueCorrVal");
            TBXBlueCorrVal.Name = "TBXBlueCorrVal";
            resources.ApplyResources(LblAdjustColor, "LblAdjustColor");
            LblAdjustColor.ForeColor = System.Drawing.Color.Blue;
            LblAdjustColor.Name = "LblAdjustColor";
            resources.ApplyResources(LBLRadius, "LBLRadius");
            LBLRadius.ForeColor = System.Drawing.Color.Blue;
            LBLRadius.Name = "LBLRadius";
            resources.ApplyResources(LBLSharpening, "LBLSharpening");
            LBLSharpening.ForeColor = System.Drawing.Color.Blue;
            LBLSharpening.Name = "LBLSharpening";
            resources.ApplyResources(TBXRadius, "TBXRadius");
            TBXRadius.Name = "TBXRadius";
            resources.ApplyResources(LBLStrength, "LBLStrength");
            LBLStrength.ForeColor = System.Drawing.Color.Blue;
            LBLStrength.Name = "LBLStrength";
            resources.ApplyResources(TBXStrength, "TBXStrength");
            TBXStrength.Name = "TBXStrength";
            resources.ApplyResources(LBLThreshold, "LBLThreshold");
            LBLThreshold.ForeColor = System.Drawing.Color.Blue;
            LBLThreshold.Name = "LBLThreshold";
            resources.ApplyResources(TBXThreshold, "TBXThreshold");
            TBXThreshold.Name = "TBXThreshold";
            resources.ApplyResources(LBLChroma, "LBLChroma");
            LBLChroma.ForeColor = System.Drawing.Color.Blue;
            LBLChroma.Name = "LBLChroma";
            HSBRadius.LargeChange = 1;
            resources.ApplyResources(HSBRadius, "HSBRadius");
            HSBRadius.Minimum = 1;
            HSBRadius.Name = "HSBRadius";
            HSBRadius.Value = 30;
            HSBRadius.Scroll += new System.Windows.Forms.ScrollEventHandler(HSBRadius_Scroll);
            HSBStrength.LargeChange = 1;
            resources.ApplyResources(HSBStrength, "HSBStrength");
            HSBStrength.Maximum = 455;
            HSBStrength.Minimum = 1;
            HSBStrength.Name = "HSBStrength";
            HSBStrength.Value = 55;
            HSBStrength.Scroll += new System.Windows.Forms.ScrollEventHandler(HSBStrength_Scroll);
            HSBThreshold.LargeChange = 1;
            resources.ApplyResources(HSBThreshold, "HSBThreshold");
            HSBThreshold.Maximum = 5;
            HSBThreshold.Minimum = 1;
            HSBThreshold.Name = "HSBThreshold";
            HSBThreshold.Value = 3;
            HSBThreshold.Scroll += new System.Windows.Forms.ScrollEventHandler(HSBThreshold_Scroll);
            resources.ApplyResources(BTNGetSavedValues, "BTNGetSavedValues");
            BTNGetSavedValues.Name = "BTNGetSavedValues";
            BTNGetSavedValues.UseVisualStyleBackColor = true;
            BTNGetSavedValues.Click += new System.EventHandler(BTNLoadReloadImage_Click);
            resources.ApplyResources(BTNSaveValues, "BTNSaveValues");
            BTNSaveValues.Name = "BTNSaveValues";
            BTNSaveValues.UseVisualStyleBackColor = true;
            BTNSaveValues.Click += new System.EventHandler(BTNSaveValues_Click);
            resources.ApplyResources(LBLAppearanceCorr, "LBLAppearanceCorr");
            LBLAppearanceCorr.ForeColor = System.Drawing.Color.Blue;
            LBLAppearanceCorr.Name = "LBLAppearanceCorr";
            resources.ApplyResources(LBLBrightness, "LBLBrightness");
            LBLBrightness.ForeColor = System.Drawing.Color.Blue;
            LBLBrightness.Name = "LBLBrightness";
            resources.ApplyResources(TBXBrightness, "TBXBrightness");
            TBXBrightness.Name = "TBXBrightness";
            resources.ApplyResources(LBLContrast, "LBLContrast");
            LBLContrast.ForeColor = System.Drawing.Color.Blue;
            LBLContrast.Name = "LBLContrast";
            resources.ApplyResources(TBXContrast, "TBXContrast");
            TBXContrast.Name = "TBXContrast";
            resources.ApplyResources(BTNRm10, "BTNRm10");
            BTNRm10.Name = "BTNRm10";
            BTNRm10.UseVisualStyleBackColor = true;
            BTNRm10.Click += new System.EventHandler(BTNRm10_Click);
            resources.ApplyResources(BTNRm1, "BTNRm1");
            BTNRm1.Name = "BTNRm1";
            BTNRm1.UseVisualStyleBackColor = true;
            BTNRm1.Click += new System.EventHandler(BTNRm1_Click);
            resources.ApplyResources(BTNRp10, "BTNRp10");
            BTNRp10.Name = "BTNRp10";
            BTNRp10.UseVisualStyleBackColor = true;
            BTNRp10.Click += new System.EventHandler(BTNRp10_Click);
            resources.ApplyResources(BTNGp10, "BTNGp10");
            BTNGp10.Name = "BTNGp10";
            BTNGp10.UseVisualStyleBackColor = true;
            BTNGp10.Click += new System.EventHandler(BTNGp10_Click);
            resources.ApplyResources(BTNGp1, "BTNGp1");
            BTNGp1.Name = "BTNGp1";
            BTNGp1.UseVisualStyleBackColor = true;
            BTNGp1.Click += new System.EventHandler(BTNGp1_Click);
            resources.ApplyResources(BTNGM1, "BTNGM1");
            BTNGM1.Name = "BTNGM1";
            BTNGM1.UseVisualStyleBackColor = true;
            BTNGM1.Click += new System.EventHandler(BTNGm1_Click);
            resources.ApplyResources(BTNGm10, "BTNGm10");
            BTNGm10.Name = "BTNGm10";
            BTNGm10.UseVisualStyleBackColor = true;
            BTNGm10.Click += new System.EventHandler(BTNGm10_Click);
            resources.ApplyResources(button6, "button6");
            button6.Name = "button6";
            resources.ApplyResources(BTNBp1, "BTNBp1");
            BTNBp1.Name = "BTNBp1";
            BTNBp1.UseVisualStyleBackColor = true;
            BTNBp1.Click += new System.EventHandler(BTNBp1_Click);
            resources.ApplyResources(BTNBm1, "BTNBm1");
            BTNBm1.Name = "BTNBm1";
            BTNBm1.UseVisualStyleBackColor = true;
            BTNBm1.Click += new System.EventHandler(BTNBm1_Click);
            resources.ApplyResources(BTNBM10, "BTNBM10");
            BTNBM10.Name = "BTNBM10";
            BTNBM10.UseVisualStyleBackColor = true;
            BTNBM10.Click += new System.EventHandler(BTNBm10_Click);
            resources.ApplyResources(BTNCp10, "BTNCp10");
            BTNCp10.Name = "BTNCp10";
            BTNCp10.UseVisualStyleBackColor = true;
            BTNCp10.Click += new System.EventHandler(BTNCp10_Click);
            resources.ApplyResources(BTNCp1, "BTNCp1");
            BTNCp1.Name = "BTNCp1";
            BTNCp1.UseVisualStyleBackColor = true;
            BTNCp1.Click += new System.EventHandler(BTNCp1_Click);
            resources.ApplyResources(BTNCm1, "BTNCm1");
            BTNCm1.Name = "BTNCm1";
            BTNCm1.UseVisualStyleBackColor = true;
            BTNCm1.Click += new System.EventHandler(BTNCm1_Click);
            resources.ApplyResources(BTNCm10, "BTNCm10");
            BTNCm10.Name = "BTNCm10";
            BTNCm10.UseVisualStyleBackColor = true;
            BTNCm10.Click += new System.EventHandler(BTNCm10_Click);
            resources.ApplyResources(BTNRp1, "BTNRp1");
            BTNRp1.Name = "BTNRp1";
            BTNRp1.UseVisualStyleBackColor = true;
            BTNRp1.Click += new System.EventHandler(BTNRp1_Click);
            resources.ApplyResources(PBXColorVerification, "PBXColorVerification");
            PBXColorVerification.Name = "PBXColorVerification";
            PBXColorVerification.TabStop = false;
            PBXColorVerification.MouseClick += new System.Windows.Forms.MouseEventHandler(PBXColorVerification_MouseClick);
            PBXColorVerification.MouseEnter += new System.EventHandler(PBXColorVerification_MouseEnter);
            PBXColorVerification.MouseLeave += new System.EventHandler(PBXColorVerification_MouseLeave);
            TBXMessages.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(TBXMessages, "TBXMessages");
            TBXMessages.Name = "TBXMessages";
            resources.ApplyResources(BTNResetImg, "BTNResetImg");
            BTNResetImg.Name = "BTNResetImg";
            BTNResetImg.UseVisualStyleBackColor = true;
            BTNResetImg.Click += new System.EventHandler(BTNResetImage_Click);
            resources.ApplyResources(BTNReload, "BTNReload");
            BTNReload.Name = "BTNReload";
            BTNReload.UseVisualStyleBackColor = true;
            BTNReload.Click += new System.EventHandler(BTNLoadReloadImage_Click);
            resources.ApplyResources(TBXGamma, "TBXGamma");
            TBXGamma.Name = "TBXGamma";
            resources.ApplyResources(textBox2, "textBox2");
            textBox2.Name = "textBox2";
            resources.ApplyResources(LBLGammaCorr, "LBLGammaCorr");
            LBLGammaCorr.ForeColor = System.Drawing.Color.Blue;
            LBLGammaCorr.Name = "LBLGammaCorr";
            resources.ApplyResources(BTMBP10, "BTMBP10");
            BTMBP10.Name = "BTMBP10";
            BTMBP10.UseVisualStyleBackColor = true;
            BTMBP10.Click += new System.EventHandler(BTNBp10_Click);
            resources.ApplyResources(BTNGetSaved, "BTNGetSaved");
            BTNGetSaved.Name = "BTNGetSaved";
            BTNGetSaved.UseVisualStyleBackColor = true;
            BTNGetSaved.Click += new System.EventHandler(BTNGetSaved_Click);
            resources.ApplyResources(BTNBrp10, "BTNBrp10");
            BTNBrp10.Name = "BTNBrp10";
            BTNBrp10.UseVisualStyleBackColor = true;
            BTNBrp10.Click += new System.EventHandler(BTNBrp10_Click);
            resources.ApplyResources(BTNBrp1, "BTNBrp1");
            BTNBrp1.Name = "BTNBrp1";
            BTNBrp1.UseVisualStyleBackColor = true;
            BTNBrp1.Click += new System.EventHandler(BTNBrp1_Click);
            resources.ApplyResources(BTNBrm1, "BTNBrm1");
            BTNBrm1.Name = "BTNBrm1";
            BTNBrm1.UseVisualStyleBackColor = true;
            BTNBrm1.Click += new System.EventHandler(BTNBrm1_Click);
            resources.ApplyResources(BTNBrm10, "BTNBrm10");
            BTNBrm10.Name = "BTNBrm10";
            BTNBrm10.UseVisualStyleBackColor = true;
            BTNBrm10.Click += new System.EventHandler(BTNBrm10_Click);
            resources.ApplyResources(BTNGap10, "BTNGap10");
            BTNGap10.Name = "BTNGap10";
            BTNGap10.UseVisualStyleBackColor = true;
            BTNGap10.Click += new System.EventHandler(BTNGap10_Click);
            resources.ApplyResources(BTNGap1, "BTNGap1");
            BTNGap1.Name = "BTNGap1";
            BTNGap1.UseVisualStyleBackColor = true;
            BTNGap1.Click += new System.EventHandler(BTNGap1_Click);
            resources.ApplyResources(BTNGam1, "BTNGam1");
            BTNGam1.Name = "BTNGam1";
            BTNGam1.UseVisualStyleBackColor = true;
            BTNGam1.Click += new System.EventHandler(BTNGam1_Click);
            resources.ApplyResources(BTNGam10, "BTNGam10");
            BTNGam10.Name = "BTNGam10";
            BTNGam10.UseVisualStyleBackColor = true;
            BTNGam10.Click += new System.EventHandler(BTNGam10_Click);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(BTNGap10);
            Controls.Add(BTNGap1);
            Controls.Add(BTNGam1);
            Controls.Add(BTNGam10);
            Controls.Add(BTNBrp10);
            Controls.Add(BTNBrp1);
            Controls.Add(BTNBrm1);
            Controls.Add(BTNBrm10);
            Controls.Add(BTNGetSaved);
            Controls.Add(BTMBP10);
            Controls.Add(LBLGammaCorr);
            Controls.Add(TBXMessages);
            Controls.Add(PBXColorVerification);
            Controls.Add(BTNRp1);
            Controls.Add(BTNCp10);
            Controls.Add(BTNCp1);
            Controls.Add(BTNCm1);
            Controls.Add(BTNCm10);
            Controls.Add(BTNBp1);
            Controls.Add(BTNBm1);
            Controls.Add(BTNBM10);
            Controls.Add(BTNGp10);
            Controls.Add(BTNGp1);
            Controls.Add(BTNGM1);
            Controls.Add(BTNGm10);
            Controls.Add(BTNRp10);
            Controls.Add(BTNRm1);
            Controls.Add(BTNRm10);
            Controls.Add(TBXContrast);
            Controls.Add(TBXGamma);
            Controls.Add(LBLContrast);
            Controls.Add(TBXBrightness);
            Controls.Add(LBLBrightness);
            Controls.Add(LBLAppearanceCorr);
            Controls.Add(BTNReload);
            Controls.Add(BTNSaveValues);
            Controls.Add(BTNGetSavedValues);
            Controls.Add(BTNResetImg);
            Controls.Add(BTNFinalTest);
            Controls.Add(BTNResetImage);
            Controls.Add(BTNRetrun);
            Controls.Add(LBLRotation);
            Controls.Add(HSBThreshold);
            Controls.Add(HSBStrength);
            Controls.Add(HSBRadius);
            Controls.Add(LBLChroma);
            Controls.Add(TBXThreshold);
            Controls.Add(LBLThreshold);
            Controls.Add(TBXStrength);
            Controls.Add(LBLStrength);
            Controls.Add(TBXRadius);
            Controls.Add(LBLSharpening);
            Controls.Add(LBLRadius);
            Controls.Add(LblAdjustColor);
            Controls.Add(TBXBlueCorrVal);
            Controls.Add(TBXGreenCorrVal);
            Controls.Add(TBXRedCorrVal);
            Controls.Add(LBLBlue);
            Controls.Add(LBLGreen);
            Controls.Add(LBLRed);
            Controls.Add(HSBRot);
            Controls.Add(TBXRotAngle);
            Controls.Add(LBLRotAngle);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "FrameSettings";
            TopMost = true;
            ((ISupportInitialize)PBXColorVerification).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
