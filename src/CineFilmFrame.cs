/*
 * Grabs video frames of cine film, tests whether each frame is too dark, and finds the sprocket
 * hole and image centre so frames can be stabilised, then rotates, sharpens, colour-corrects and
 * saves them. Hole finding averages the brightness of thin strips into strings of '0' and '1' and
 * reads the transitions in those strings. All state lives in static fields: GetVideoFrame fills
 * rawBitmap, isDark and the hole positions, and EvaluateHoleParameters and EvaluateImageCenterY
 * write to some of the same fields. GetImageValues must run before FinalTest or PrepareImage, or
 * rotation, sharpening and colour use their field defaults.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Kaliko.ImageLibrary;
using Accord.Imaging.Filters;


using OSGeo.GDAL;

using System.Drawing.Drawing2D;

namespace CineFrameCatcher
{
    public class CineFilmFrame
    {
        /// <summary>
        /// Read once, when the class is first used; later changes to CineFrameCatcher.actInstance
        /// are not seen through this field.
        /// </summary>
        public static CineFrameCatcher theParent = CineFrameCatcher.actInstance;
        public static Size theCaptureSize = new Size(0,0);
        public static Size theTargetSize = new Size(0,0);
        public static Size theDefBoxSize = new Size(0, 0);
        /// <summary>
        /// Filled by EvaluateImageCenterY with the indexes of the first four brightness transitions
        /// in a strip; any later transitions are counted but not stored.
        /// </summary>
        public static int[] holeYPositions = new int[4];
        /// <summary>
        /// Capture width divided by definition box width, in double arithmetic: 1920 over 640 gives
        /// 3.0. A box width of 0 gives Infinity, not an exception.
        /// </summary>
        public static double shrinkRatio = 0.0;

        public static ImgRetParm imgRetParm;
        public static bool hasHole = false;
        public static int yTopHole;
        public static int ybottomHole;
        /// <summary>
        /// Film type codes the switches below handle are "S8", "N8", "16" and "95"; any other value
        /// matches no case there.
        /// </summary>
        public static string filmType = "  ";

        /// <summary>
        /// Hole centre row, written both by GetVideoFrame and, as a side effect, by
        /// EvaluateHoleParameters and EvaluateImageCenterY.
        /// </summary>
        public static int yHoleCenter;
        public static int yHoleCenterPrev = 0;
        public static int xLeftBorder;
        public static int xHoleCenter;
        public static int xLeftBorderStart;
        public static int xImageCenter;
        public static int yImageCenter;
        /// <summary>
        /// The *Start fields keep the first position found and are only set while they are still 0.
        /// </summary>
        public static int xImageCenterStart;
        public static int yImageCenterStart;
        public static int yImageCorrection;
        public static int tB2cHYDistance;

        public static string aMsg = "";
        /// <summary>
        /// -1 means the frame was not tested, 0 bright enough, 1 dark or no frame.
        /// </summary>
        public static int isDark = -1;


        public static Rectangle stabilisationRect;
        public static Rectangle orgExtractRect;
        public static Bitmap changedBitmap;
        public static Bitmap rawBitmap;
        public static Bitmap adjustedBitmap;
        public static Bitmap targetBMP;
        public static Bitmap lastGrabbedFrame;
        public static Bitmap fullyTestedImage = null;

        /// <summary>
        /// Each *S string holds the raw project value and its paired numeric field the parsed form;
        /// GetImageValues sets both, ResetImgSharpness only the strings.
        /// </summary>
        public static double rotangle = 0.0;
        public static string rotangleS = "0";
        public static float radius = 0f;
        public static string radiusS = "0";
        public static float strengthF = 0f;
        public static string strengthS = "0";
        public static int threshold = 0;
        public static string thresholdS = "0";
        public static float gammaF = 1f;
        public static int gammaI = 1;
        public static string gammaS = "1.0";
        public static int deltaRedI = 0;
        public static string deltaRedS = "0";
        public static int deltaGreenI = 0;
        public static string deltaGreenS = "0";
        public static int deltaBlueI = 0;
        public static string deltaBlueS = "0";
        public static float brightnessF = 0f;
        public static float brightnessI = 0f;
        public static string brightnessS = "0";
        public static int contrastI = 0;
        public static string contrastS = "0";
        public static string deltaBrightS = "0";
        public static string deltaContrS = "0";
        public static double radiusD = 3.0;
        public static double strengthD = 0.55;
        public static int thresholdI = 3;

        public static ImageFormat theImgFmt;
        public static bool saveComplete;
        public static string BackupURL;

        /// <summary>
        /// GDAL state for DoWhiteBalance; bandCount and pixelOffset come from rawBitmap's pixel
        /// format and stay 0 for formats other than 24 and 32 bits per pixel.
        /// </summary>
        public static Driver drv;
        public static string tiffInURL;
        public static string tiffOutURL;
        public static int bandCount = 0;
        public static int pixelOffset = 0;
        public static DataType dataType = DataType.GDT_Byte;

        /// <summary>
        /// Only drops the references; Dispose is not called, so a bitmap's memory is freed once the
        /// garbage collector finds no other reference to it. Always returns true.
        /// </summary>
        public static bool DisposeImages()
        {
            changedBitmap = null;
            rawBitmap = null;
            adjustedBitmap = null;
            targetBMP = null;
            lastGrabbedFrame = null;
            fullyTestedImage = null;
            return true;
        }

        /// <summary>
        /// True when any of the three stored colour deltas is a non-empty string; the content is
        /// not checked, so "0", "" and "" still count as present.
        /// </summary>
        public static bool existColCorParms()
        {
            bool existValue = false;
            string aValue1 = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed");
            string aValue2 = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen");
            string aValue3 = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue");
            int aSuml = aValue1.Length + aValue2.Length + aValue3.Length;
            if (aSuml > 0) { existValue = true; }
            else { existValue = false; }
            return existValue;  
        }


        public static void SetCaptureSize(Size aSize)
        {
            theCaptureSize = aSize;
        }

        public static Size GetCaptureSize()
        {
            return theCaptureSize;
        }

        public static void SetDefinitionBoxSize(Size pbxSize,Size captureSize)
        {
            theDefBoxSize = pbxSize;
            shrinkRatio = (double)captureSize.Width / (double)pbxSize.Width;
        }

        public static void SetFilmType(string aFilmType)
        {
            filmType = aFilmType;
        }

        /// <summary>
        /// Grabs a frame and, when doDarkTesting is set, classifies it and finds the hole geometry
        /// for the current film type. Without dark testing it only applies the colour deltas and
        /// returns early. The returned ImgRetParm pairs the final rawBitmap with isDark;
        /// allowGrabbing is not read here.
        /// </summary>
        public static ImgRetParm GetVideoFrame(string filmType, bool doDarkTesting, bool allowGrabbing)
        {
            rawBitmap = FrameGrabber.GetGrabbedVideoFrame();
            // Keeps the bitmap as grabbed, even after rawBitmap is replaced further down.
            lastGrabbedFrame = rawBitmap;
            ImgRetParm aImgRetParm = new ImgRetParm(rawBitmap, -1);
            if (rawBitmap != null)
            {
                if (doDarkTesting)
                {
                    // IsDarkImage also sets isDark directly and rewrites the shared brightness
                    // threshold through ref, which GetPixelX and GetPixelY then use for hole
                    // finding.
                    imgRetParm = CineFilmFrame.IsDarkImage(rawBitmap, ref CineFrameCatcher.actBrightnessThreshold);
                    isDark = imgRetParm.GetDarkVal();
                    rawBitmap = imgRetParm.GetBitmap();
                }
                else
                {
                    // No dark test: hole state is reset and no hole search runs, so callers see
                    // xLeftBorder and yHoleCenter as 0.
                    xLeftBorder = 0;
                    yHoleCenter = 0;
                    hasHole = false;
                    isDark = -1;
                    // Only the colour deltas are applied: brightness factor 1, contrast 0, gamma 1.
                    changedBitmap = AuxiliaryFunctions.ShowColorChangeResult(rawBitmap, deltaRedI, deltaGreenI, deltaBlueI, 1f, 0, 1f);
                    if (changedBitmap != null)
                    {
                        rawBitmap = changedBitmap;
                        fullyTestedImage = rawBitmap;}
                    else
                    { rawBitmap = null;
                        fullyTestedImage = null;}
                    return new ImgRetParm(rawBitmap, isDark);
                }
                // A dark frame is replaced by the warning image and the stabilisation state is
                // reset, so the next good frame starts its positions afresh.
                if (isDark != 0)
                {
                    theParent.SetText(CineFrameCatcher.langValues.GetM(85));
                    rawBitmap = global::CineFrameCatcher.Properties.Resources.NoImageWarning;
                    CineFrameCatcher.actInstance.SetLabelStabil(aMsg + " false");
                    xLeftBorderStart = 0;
                    xLeftBorder = 0;
                    yHoleCenter = 0;
                    isDark = 1;
                }
                if (isDark == 0)
                {
                    // Hole search runs on changedBitmap, which is colour-corrected or a clone;
                    // rawBitmap itself keeps its uncorrected pixels and is what gets returned.
                    if (existColCorParms())
                    {
                        // Brightness factor 1 and contrast 0: only the colour deltas are applied.
                        int brightnessT = 1;
                        int contrastT = 0;
                        changedBitmap = AuxiliaryFunctions.ShowColorChangeResult(rawBitmap, deltaRedI, deltaGreenI, deltaBlueI, brightnessT, contrastT, 1f);
                    }
                    else
                    {
                        changedBitmap = (Bitmap)rawBitmap.Clone();
                    }
                    if (filmType == "95")
                    {
                        yHoleCenter = 0;
                        // For "95" the vertical scan runs EvaluateImageCenterY, which may set
                        // yHoleCenter as a side effect; the horizontal scan on the next line then
                        // searches at that row, or at row 0 if it was left unchanged.
                        yImageCenter = CineFilmFrame.EvaluateHoleParameters(ref changedBitmap, filmType, 'V', 0);
                        xImageCenter = CineFilmFrame.EvaluateHoleParameters(ref changedBitmap, filmType, 'H', yHoleCenter);
                        if (xImageCenter < 1)
                        {
                            xLeftBorderStart = 0;
                        }
                        else
                        {
                            // Left border set 45% of the frame width left of the image centre:
                            // width 1920 and centre 980 give 980 - 864 = 116.
                            xLeftBorderStart = xImageCenter - (rawBitmap.Width * 90 / 200);
                        }
                        GC.Collect();

                    }
                    else
                    {
                        yHoleCenter = 0;
                        // The vertical scan of the left strip sets yHoleCenter as a side effect,
                        // so the horizontal scan on the next line searches at that row, except for
                        // S8, whose horizontal strip is always taken at mid-height.
                        yImageCenter = CineFilmFrame.EvaluateHoleParameters(ref changedBitmap, filmType, 'V', 0);
                        xLeftBorder = CineFilmFrame.EvaluateHoleParameters(ref changedBitmap, filmType, 'H', yHoleCenter);
                        // Half the left border distance; e.g. a border at 240 gives 120.
                        xHoleCenter = xLeftBorder / 2;
                        if (CineFrameCatcher.loggingEnabled) { LogFile.WriteLogRecord("filmType = " + filmType + ", left border (X) = " + xLeftBorder.ToString()); }
                        if (xLeftBorder < 0) { xLeftBorder = 0; }
                        if (xLeftBorderStart == 0) { xLeftBorderStart = xLeftBorder; }
                        // Recomputes the hole centre from the left strip; the vertical branch
                        // takes its strip position from the film type alone.
                        yHoleCenter = CineFilmFrame.EvaluateHoleParameters(ref changedBitmap, filmType, 'V', xLeftBorder);
                        if (CineFrameCatcher.loggingEnabled) { LogFile.WriteLogRecord("filmType = " + filmType + ", hole center (Y) = " + yHoleCenter.ToString()); }
                        aMsg = CineFrameCatcher.langValues.GetC(159);
                        if (filmType == "16" || filmType == "N8")
                        {
                            // For 16 and N8 a centre below the top quarter is rejected: height
                            // 1080 puts the limit at 270, so a centre of 300 becomes 0.
                            if (yHoleCenter > rawBitmap.Height / 4)
                            {
                                if (CineFrameCatcher.loggingEnabled) { LogFile.WriteLogRecord("filmType = " + filmType + " - " + CineFrameCatcher.langValues.GetM(141)); }
                                if (CineFrameCatcher.loggingEnabled) { LogFile.WriteLogRecord("hole center (Y) = " + yHoleCenter.ToString()); }
                                yHoleCenter = 0;
                            }
                        }
                        if (yImageCenterStart == 0) { yImageCenterStart = yHoleCenter; }
                        if (yHoleCenter > 0) { CineFrameCatcher.actInstance.SetLabelStabil(aMsg + " true"); }
                        else
                        {
                            // No hole found: mid-height is used so later steps still get a usable
                            // row, and the label reports false.
                            yHoleCenter = rawBitmap.Height / 2;
                            CineFrameCatcher.actInstance.SetLabelStabil(aMsg + " false");
                        }
                    }
                    // With imgToPos set, white balance runs on rawBitmap through the TIFF files on
                    // the virtual drive.
                    if (CineFrameCatcher.imgToPos) { CineFilmFrame.DoWhiteBalance(); }
                    GC.Collect();
                }
                fullyTestedImage = rawBitmap;
            }
            else
            {
                xLeftBorder = 0;
                yHoleCenter = 0;
                hasHole = false;
                isDark = 1;
                // No frame was grabbed; the program is terminated when FrameGrabber.aCount1 is
                // below 1.
                if (FrameGrabber.aCount1 < 1) { CineFrameCatcher.actInstance.TerminateProgram(); }
            }
            aImgRetParm = new ImgRetParm(rawBitmap, isDark);
            return aImgRetParm;
        }

        /// <summary>
        /// Saves rawBitmap as TIFF on the drive letter typed into TBXVirtDrive ("K" gives
        /// "K:\tiffIFile.tiff") and runs WhiteBalance from that file into tiffOFile.tiff. It then
        /// wraps the bitmap's locked pixel memory in a GDAL in-memory dataset and copies it to
        /// sample2.tif in the current directory. Returns false only when the first block throws.
        /// </summary>
        public static bool DoWhiteBalance()
        {
            string aVDName = CineFrameCatcher.actInstance.TBXVirtDrive.Text.Trim(); aVDName += ":";
            tiffInURL = aVDName + "\\" + "tiffIFile.tiff";
            tiffOutURL = aVDName + "\\" + "tiffOFile.tiff";
            if (File.Exists(tiffInURL)) { File.Delete(tiffInURL); }
            try
            {
                bool resSaveAs = SaveAsTIFFImage(rawBitmap, tiffInURL);
                WhiteBalance aWhBal = new WhiteBalance();
                aWhBal.AplyWhiteBalance(tiffInURL, tiffOutURL);

                //   carrega todas as informacoes sobre drivers
                string myLongName = "";
                string myShortName = "";
                Driver[] aDriver = new Driver[10];
                // Registration must come before the GetDriver calls; the loop reads the names of
                // the first ten drivers into locals that nothing else reads.
                Gdal.AllRegister();
                for (int i = 0; i < 10; i++)
                {
                    aDriver[i] = Gdal.GetDriver(i);
                    myLongName = aDriver[i].LongName;
                    myShortName = aDriver[i].ShortName;
                }
                CineFilmFrame.bandCount = 0;
                CineFilmFrame.pixelOffset = 0;
                CineFilmFrame.dataType = DataType.GDT_Byte;
                if (rawBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    CineFilmFrame.bandCount = 3; CineFilmFrame.pixelOffset = 3;
                }
                if (rawBitmap.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    CineFilmFrame.bandCount = 4; CineFilmFrame.pixelOffset = 4;
                }
            }
            catch (Exception ex)
            {
                CineFrameCatcher.actInstance.SetText("VirtualDisk K is not available");
                Console.WriteLine(ex);
                return false;
            }
            //  lock da imagem
            BitmapData dst_data = rawBitmap.LockBits(new Rectangle(0, 0, rawBitmap.Width, rawBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, rawBitmap.PixelFormat);
            int stride = dst_data.Stride;
            IntPtr pBase = dst_data.Scan0;
            try
            {
                //       cria a dataset em memoria e calcula informacoes estatisticas
                drv = Gdal.GetDriverByName("MEM");
                // Created with no bands; each band is then added as a view into the locked bitmap
                // rather than a copy.
                Dataset dt = drv.Create("", rawBitmap.Width, rawBitmap.Height, 0, dataType, null);
                for (int i = 1; i <= bandCount; i++)
                {
                    // Band i starts bandCount - i bytes into each pixel: for 24 bits per pixel
                    // band 1 is at offset 2, band 2 at 1 and band 3 at 0, which maps the B, G, R
                    // order of GDI+ memory to R, G, B; for 32 bits the offsets are 3, 2, 1, 0.
                    string a1 = "DATAPOINTER=" + Convert.ToString((pBase.ToInt64() + bandCount - i));
                    // Bytes from one pixel to the next within a row, while LINEOFFSET uses the
                    // stride, which can include row padding.
                    string a2 = "PIXELOFFSET=" + pixelOffset.ToString();
                    string a3 = "LINEOFFSET=" + stride.ToString();
                    dt.AddBand(dataType, new string[] { a1, a2, a3 });
                }
                //       salva o arquivo final em disco
                drv = Gdal.GetDriverByName("GTiff");
                if (drv == null)
                {
                    Console.WriteLine("Can't get driver.");
                    System.Environment.Exit(-1);
                }
                // Exceptions from here are only printed, and the method still returns true.
                drv.CreateCopy("sample2.tif", dt, 0, null, null, null);
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            finally
            {
                //   unlock da imagem
                rawBitmap.UnlockBits(dst_data);
            }
            return true;
        }

        /// <summary>
        /// Turns a horizontal strip into one character per column: each column's grey values are
        /// averaged and the column becomes '0' below the threshold and '1' at or above it.
        /// </summary>
        public static string GetPixelX(Bitmap analysisBitmapH)
        {
            int i = 0;
            int j = 0;
            int anz = 0;
            Color aC = Color.White;
            int brTreshold = 0;
            int aValue = 0;
            int sumPix = 0;
            int aMEV = 0;

            int xMax = analysisBitmapH.Width;
            int xMin = 0;
            int yMax = analysisBitmapH.Height;
            int yMin = 0;
            char[] ctext = new char[xMax];

            // With imgToPos the cut is inverted around 255: a threshold of 60 becomes 195.
            if (CineFrameCatcher.imgToPos) { brTreshold = 255 - CineFrameCatcher.actBrightnessThreshold; }
            else { brTreshold = CineFrameCatcher.actBrightnessThreshold; }

            for (i = xMin; i < xMax - 1; i++)
            {
                anz = 0; sumPix = 0;
                for (j = yMin; j < yMax - 1; j++)
                {
                    aC = analysisBitmapH.GetPixel(i, j);
                    aValue = (aC.R + aC.G + aC.B) / 3;
                    sumPix += aValue;
                    anz += 1;
                }
                aMEV = sumPix / anz;
                if (aMEV < brTreshold) { ctext[i] = '0'; }
                else { ctext[i] = '1'; }
            }
            String aString = new string(ctext);
            return aString;
        }

        /// <summary>
        /// Row-wise counterpart of GetPixelX: one character per row, averaging every pixel across
        /// the strip's width.
        /// </summary>
        public static string GetPixelY(Bitmap analysisBitmapV)
        {
            int i = 0;
            int j = 0;
            int anz = 0;
            Color aC = Color.White;
            int brTreshold = 0;
            int aValue = 0;
            int sumPix = 0;
            int aMEV = 0;

            int xMax = analysisBitmapV.Width;
            int xMin = 0;
            int yMax = analysisBitmapV.Height;
            int yMin = 0;
            char[] ctext = new char[yMax];

            if (CineFrameCatcher.imgToPos) { brTreshold = 255 - CineFrameCatcher.actBrightnessThreshold; }
            else { brTreshold = CineFrameCatcher.actBrightnessThreshold; }

            for (j = yMin; j < yMax; j++)
            {
                anz = 0; sumPix = 0;
                for (i = xMin; i < xMax; i++)
                {
                    aC = analysisBitmapV.GetPixel(i, j);
                    aValue = (aC.R + aC.G + aC.B) / 3;
                    sumPix += aValue;
                    anz += 1;
                }
                aMEV = sumPix / anz;
                if (aMEV < brTreshold) { ctext[j] = '0'; }
                else { ctext[j] = '1'; }
            }
            String aString = new string(ctext);
            return aString;
        }

        /// <summary>
        /// Crops a thin strip from aBitmap, turns it into a '0'/'1' string and returns a position
        /// found in it: with 'H' a column (left border, or image centre for "95"), with 'V' a row
        /// (hole centre, or image centre for "95"). Any other areaDir returns 0. The 'V' branch
        /// also writes yTopHole, ybottomHole, yHoleCenter and yImageCenter.
        /// </summary>
        public static int EvaluateHoleParameters(ref Bitmap aBitmap, string aFilmType, char areaDir, int searchYPos)
        {
            Bitmap aCropImage1;
            Bitmap aCropImage2;
            int centerPos = 0;
            int anz = 0; int w = 0; int h = 0;
            int c1 = 0;
            int c2 = 0;
            int posY1 = 0;
            int posY2 = 0;

            string filmType = aFilmType;
            string pixelLine;
            Accord.Imaging.Filters.Crop cFilter = null;

            if (areaDir == 'H')
            {
                switch (filmType)
                {
                    case "S8":
                        // S8 uses a strip one hundredth of the height tall across the left quarter
                        // at mid-height and ignores searchYPos; height 1080 gives 10 rows from row
                        // 535.
                        h = aBitmap.Height / 100; w  = aBitmap.Width / 4; c1 = 0; c2 = aBitmap.Width / 4; 
                        posY1 = (aBitmap.Height / 2) - (h / 2); posY2 = posY1 + h;
                        break;
                    case "N8":
                    case "95":
                    case "16":
                        h = aBitmap.Height / 100;
                        if (filmType == "N8" || filmType == "16") { w = aBitmap.Width / 4; }
                        // "95" scans the full width; N8 and 16 scan the left quarter at the row
                        // passed in.
                        if (filmType == "95") { w = aBitmap.Width; }
                        c1 = 0; c2 = aBitmap.Width-1; posY1 = searchYPos; posY2 = posY1 + h;
                        break;
                }
                Rectangle aCropRect = new Rectangle(c1, posY1, w, h);
                cFilter = new Accord.Imaging.Filters.Crop(aCropRect);
                aCropImage1 = cFilter.Apply(aBitmap);
                pixelLine = CineFilmFrame.GetPixelX(aCropImage1);

                if (filmType == "95")
                {
                    if (CineFrameCatcher.imgToPos)
                    {
                        c1 = pixelLine.IndexOf("0", 0);
                        if (c1 < 0) { c1 = 0; }
                        c2 = pixelLine.IndexOf("1", c1);
                        if (c2 < 0) { c2 = 0; }
                        // "95" returns the middle of the first run: in non-imgToPos mode a first
                        // '1' at 40 and the next '0' at 120 give 80. A missing change yields 0 for
                        // that end.
                        anz = (c1 + c2) / 2;
                    }
                    else
                    {
                        c1 = pixelLine.IndexOf("1", 0);
                        if (c1 < 0) { c1 = 0; }
                        c2 = pixelLine.IndexOf("0", c1);
                        if (c2 < 0) { c2 = 0; }
                        anz = (c1 + c2) / 2;
                    }
                }
                else
                {
                    if (CineFrameCatcher.imgToPos)
                    {
                        c1 = pixelLine.IndexOf("0", 0);
                        if (c1 < 0) { c1 = 0; }
                        c2 = pixelLine.IndexOf("1", c1);
                        if (c2 < 0) { c2 = 0; }
                        // Other types return where the first run ends, taken as the left border: a
                        // run from 10 to 240 returns 240.
                        anz = c2;
                    }
                    else
                    {
                        c1 = pixelLine.IndexOf("1", 0);
                        if (c1 < 0) { c1 = 0; }
                        c2 = pixelLine.IndexOf("0", c1);
                        if (c2 < 0) { c2 = 0; }
                        anz = c2;
                    }
                }
            }

            if (areaDir == 'V')
            {
                switch (filmType)
                {
                    case "N8":
                    case "S8":
                    case "16":
                        // A full-height column one hundredth of the width wide: at the left edge
                        // for N8, S8 and 16, centred for "95"; width 1920 gives 19 columns
                        // starting at 0, or at 951.
                        h = aBitmap.Height;
                        w = aBitmap.Width / 100;
                        c1 = 0;
                        c2 = w;
                        posY1 = 0;
                        posY2 = h - 1;
                        break;
                    case "95":
                        h = aBitmap.Height;
                        w = aBitmap.Width / 100;
                        c1 = (aBitmap.Width / 2) - (w / 2);
                        c2 = c1 + w;
                        posY1 = 0;
                        posY2 = h - 1;
                        break;
                }
                Rectangle aCropRect = new Rectangle(c1, posY1, w, h);
                cFilter = new Accord.Imaging.Filters.Crop(aCropRect);
                aCropImage2 = cFilter.Apply(aBitmap);
                pixelLine = CineFilmFrame.GetPixelY(aCropImage2);

                if (filmType == "95")
                {
                    // Writes the static yImageCenter as well as returning the value.
                    yImageCenter = CineFilmFrame.EvaluateImageCenterY(pixelLine);
                    anz = yImageCenter;
                }
                else
                {
                    if (filmType == "S8")
                    {
                        if (CineFrameCatcher.imgToPos)
                        {
                            // The hole end is searched from at least 5 rows after its start, so a
                            // shorter run cannot end it. Top 120 and bottom 260 give a centre of
                            // 190. yTopHole, ybottomHole and yHoleCenter are static and change
                            // here. A missing start or end (a hole running off the strip) gives
                            // centre 0, no hole found.
                            yTopHole = pixelLine.IndexOf("0");
                            ybottomHole = pixelLine.IndexOf("1", Math.Min(yTopHole + 5, pixelLine.Length));
                            yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        }
                        else
                        {
                            yTopHole = pixelLine.IndexOf("1");
                            ybottomHole = pixelLine.IndexOf("0", Math.Min(yTopHole + 5, pixelLine.Length));
                            yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        }
                        anz = yHoleCenter;
                    }
                    else
                    {
                        // Same search as the S8 branch above, for N8 and 16.
                        if (CineFrameCatcher.imgToPos)
                        {
                            yTopHole = pixelLine.IndexOf("0");
                            ybottomHole = pixelLine.IndexOf("1", Math.Min(yTopHole + 5, pixelLine.Length));
                            yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        }
                        else
                        {
                            yTopHole = pixelLine.IndexOf("1");
                            ybottomHole = pixelLine.IndexOf("0", Math.Min(yTopHole + 5, pixelLine.Length));
                            yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        }
                        anz = yHoleCenter;
                    }
                }
            }
            return anz;
        }

        /// <summary>
        /// Reads the transitions of a '0'/'1' column string and derives a half-length between hole
        /// edges, returning -1 when fewer than two transitions exist. With three or four
        /// transitions it also sets the static yHoleCenter. An empty string throws in Substring.
        /// </summary>
        public static int EvaluateImageCenterY(string aCompareLine)

        {
            int i = 0;
            int arrI = 0;
            int holeCount = 0;
            string actChar = "";
            string lastChar = "";

            bool[] lightVal = new bool[4];
            bool bFalse = false;
            bool bTrue = true;

            int holePos = 0;
            int strL = aCompareLine.Length;
            lastChar = aCompareLine.Substring(0, 1);
            for (i = 1; i < strL; i++)
            {
                actChar = aCompareLine.Substring(i, 1);
                if (actChar != lastChar)
                {
                    if (arrI < holeYPositions.Length)
                    {
                        holeYPositions[arrI] = i;
                        // Records the state entered at each transition: true for a change to '1'.
                        if (actChar == "1") { lightVal[arrI] = bTrue; } else { lightVal[arrI] = bFalse; }
                    }
                    holeCount++; arrI++;
                }
                lastChar = actChar;
            }

            switch (holeCount)
            {
                case 0:
                case 1:
                    holePos = -1;
                    break;
                case 2:
                    // Two transitions, dark then light: half their distance; transitions at 100
                    // and 500 give 200. Any other pattern leaves 0.
                    if (lightVal[0] == bFalse && lightVal[1] == bTrue) holePos = (holeYPositions[1] - holeYPositions[0]) / 2;
                    break;
                case 3:
                    holePos = -1;
                    if (lightVal[0] == bFalse && lightVal[1] == bTrue) holePos = (holeYPositions[1] - holeYPositions[0]) / 2;
                    if (lightVal[1] == bFalse && lightVal[2] == bTrue) holePos = (holeYPositions[2] - holeYPositions[1]) / 2;
                    // hier center des ersten holes suchen und mitteilen (yHoleCenter)
                    yHoleCenter = holeYPositions[1] + 10;
                    break;
                case 4:
                    holePos = 0;
                    if (lightVal[1] == bFalse && lightVal[2] == bTrue) holePos = (holeYPositions[2] - holeYPositions[1]) / 2;
                    // Averages the inner half-distance with the outer one: transitions at 50, 150,
                    // 650, 750 give (650 - 150)/2 = 250, then (250 + 700/2)/2 = 300.
                    if (lightVal[0] == bTrue && lightVal[3] == bFalse) holePos = (holePos + (holeYPositions[3] - holeYPositions[0]) / 2) / 2;
                    yHoleCenter = holeYPositions[1] - 10;
                    // More than four transitions match no case, so 0 is returned and yHoleCenter
                    // keeps its value.
                    break;
            }
            return holePos;
        }

        /// <summary>
        /// Averages all bytes of the image except every fourth one, and calls the frame dark when
        /// that mean is 40 or less. It then samples brightness along a line near the hole area to
        /// set brightThreshhold, sets the static isDark, and returns the same bitmap with that
        /// value. The line is chosen by CineFrameCatcher.movieType, not by the caller's film type.
        /// </summary>
        private static ImgRetParm IsDarkImage(Bitmap aBitmap, ref int brightThreshhold)
        {
            byte[] byteArray = null;
            int darkVal = 40;
            int brToCheck = 0;
            int sumB = 0;
            int countB = 0;
            int pCount = 0;
            int ignRemain = 0;

            int wToSearch = aBitmap.Width / 4;
            int hToSearch = aBitmap.Height / 4;
            Color c = Color.White;
            int brMid = 0;
            int brBefore = 0;
            int brAfter = 0;
            int arrI = 0;
            int brPrevSample = 255;
            int brSample = 0;
            int selX = 0;
            int selY = 0;
            int brSum = 0;
            int i;

            KalikoImage aKalImg = new KalikoImage(aBitmap);
            byteArray = aKalImg.ByteArray;
            sumB = 0;
            countB = 0;
            ignRemain = 0;

            for (i = 0; i < byteArray.Length; i++)
            {
                arrI = i % 4;
                if (arrI == 3)
                {
                    ignRemain++;
                }
                else
                {
                    sumB += byteArray[i];
                    countB += 1;
                }
            }
            brToCheck = sumB / countB;

            if (brToCheck > darkVal)
            {
                CineFilmFrame.isDark = 0;
            }
            else
            {
                CineFilmFrame.isDark = 1;
            }

            // For "95" the sample line is the middle column, rows 3 to a quarter of the height;
            // otherwise a row (mid-height for S8, row 10 for others), columns 3 to a quarter of
            // the width.
            if (CineFrameCatcher.movieType == "95")
            {
                selX = aBitmap.Width / 2;
                brPrevSample = 255;
                pCount = 0;
                for (i = 3; i < hToSearch; i++)
                {
                    c = aBitmap.GetPixel(selX, i);
                    brMid = (c.R + c.G + c.B) / 3;
                    c = aBitmap.GetPixel(selX - 1, i);
                    brBefore = (c.R + c.G + c.B) / 3;
                    c = aBitmap.GetPixel(selX + 1, i);
                    brAfter = (c.R + c.G + c.B) / 3;
                    // Each sample averages three neighbouring pixels across the line to smooth
                    // single-pixel noise.
                    brSample = (brMid + brBefore + brAfter) / 3;
                    brSum = brSum + brSample;
                    pCount = pCount + 1;
                    // A jump of more than 15 from the previous sample ends the loop after this
                    // pass; the previous value starts at 255, so a first sample below 240 stops it
                    // at once.
                    if (Math.Abs(brSample - brPrevSample) > 15)
                    {
                        i = hToSearch + 5;
                    }
                    brPrevSample = brSample;
                    // Running mean minus 10: samples 200, 205 and 210 give 205 - 10 = 195.
                    brightThreshhold = brSum / pCount - 10;
                }
            }
            else
            {
                if (CineFrameCatcher.movieType == "S8")
                {
                    selY = aBitmap.Height / 2;
                }
                else
                {
                    selY = 10;
                }
                brPrevSample = 255;
                pCount = 0;
                for (i = 3; i < wToSearch; i++)
                {
                    c = aBitmap.GetPixel(i, selY);
                    brMid = (c.R + c.G + c.B) / 3;
                    c = aBitmap.GetPixel(i, selY - 1);
                    brBefore = (c.R + c.G + c.B) / 3;
                    c = aBitmap.GetPixel(i, selY + 1);
                    brAfter = (c.R + c.G + c.B) / 3;
                    brSample = (brMid + brBefore + brAfter) / 3;
                    brSum = brSum + brSample;
                    pCount = pCount + 1;
                    if (Math.Abs(brSample - brPrevSample) > 15)
                    {
                        i = wToSearch + 5;
                    }
                    brPrevSample = brSample;
                    brightThreshhold = brSum / pCount - 10;
                }
            }
            ImgRetParm aImgRetParm = new ImgRetParm(aBitmap, isDark);
            return aImgRetParm;
        }

        /// <summary>
        /// Resizes to the target size, runs rotation, sharpening and colour through
        /// PrepareAppearence, shows the result, and saves it as JPG with the configured quality or
        /// as PNG. For any other image type nothing is saved and false is returned. The log record
        /// is written in every case.
        /// </summary>
        public static bool PrepareImage(Bitmap aRotBitmap, string aURL, string aImageName, Rectangle aRect, bool doGC)
        {
            // GDI+ opens the file itself, outside Mono's path mapping, so the path gets the system's separator.
            aURL = aURL.Replace(CineFrameCatcher.bSl, System.IO.Path.DirectorySeparatorChar.ToString());
            adjustedBitmap = AuxiliaryFunctions.ResizeBitmap(aRotBitmap, CineFrameCatcher.actTargetSize.Width, CineFrameCatcher.actTargetSize.Height);
            Bitmap appBitmap = PrepareAppearence(adjustedBitmap, doGC);
            saveComplete = false;
            FrameCatcher.actInstance.UpdateImgBox(appBitmap, aRect);

            if (CineFrameCatcher.actImgType.ToLower() == "jpg")
            {
                saveComplete = SaveAsJPGImage(appBitmap, aURL, CineFrameCatcher.jpgQualityL);}

            if (CineFrameCatcher.actImgType.ToLower() == "png")
            {
                appBitmap.Save(aURL);
                saveComplete = true;
                FrameCatcher.saveComplete = true;
            }
            LogFile.WriteLogRecord(" " + aURL + CineFrameCatcher.langValues.GetM(136)); 
            return saveComplete;
        }

        /// <summary>
        /// With doGC a blocking generation-0 collection runs first; any exception from FinalTest is
        /// discarded and the bitmap is returned unprocessed.
        /// </summary>
        public static Bitmap PrepareAppearence(Bitmap bmpToBePrepared, bool doGC)
        {
            if (doGC) { GC.Collect(0, GCCollectionMode.Default, true); }
            try { bmpToBePrepared = FinalTest(bmpToBePrepared); }
            catch (Exception ex) { string x = ex.ToString(); }
            return bmpToBePrepared;
        }

        /// <summary>
        /// Convert uses the current culture and throws FormatException on empty or non-numeric
        /// text. Stored scales: brightness in hundredths (25 gives 0.25); shRadius and shStrength
        /// as the settings window shows them ("3,0" gives 3.0, "0.55" gives 0.55), into the
        /// radius, strengthF and threshold that FinalTest uses.
        /// </summary>
        public static void GetImageValues()
        {
            rotangleS = CineFrameCatcher.theProjParms.GetProjParmS("rotValue").Trim();
            // Either decimal separator is accepted: "1,5" and "1.5" both give 1.5.
            rotangle = double.Parse(rotangleS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            deltaRedS = CineFrameCatcher.theProjParms.GetProjParmS("deltaRed").Trim();
            deltaRedI = Convert.ToInt32(deltaRedS);
            deltaGreenS = CineFrameCatcher.theProjParms.GetProjParmS("deltaGreen").Trim();
            deltaGreenI = Convert.ToInt32(deltaGreenS);
            deltaBlueS = CineFrameCatcher.theProjParms.GetProjParmS("deltaBlue").Trim();
            deltaBlueI = Convert.ToInt32(deltaBlueS);
            brightnessS = CineFrameCatcher.theProjParms.GetProjParmS("brightness").Trim();
            brightnessI = Convert.ToInt32(brightnessS);
            brightnessF = (float)(brightnessI / 100d);
            contrastS = CineFrameCatcher.theProjParms.GetProjParmS("deltaContr").Trim();
            contrastI = Convert.ToInt32(contrastS);
            gammaS = CineFrameCatcher.theProjParms.GetProjParmS("gammaCorr").Trim();
            gammaF = (float)Convert.ToDouble(gammaS);
            radiusS = CineFrameCatcher.theProjParms.GetProjParmS("shRadius").Trim();
            radius = (float)double.Parse(radiusS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            strengthS = CineFrameCatcher.theProjParms.GetProjParmS("shStrength").Trim();
            strengthF = (float)double.Parse(strengthS.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            thresholdS = CineFrameCatcher.theProjParms.GetProjParmS("shTreshold").Trim();
            threshold = Convert.ToInt32(thresholdS);
        }

        /// <summary>
        /// With a null argument the last raw frame is used, or a new one is grabbed, dark-tested
        /// and the image values loaded. Order is rotation, sharpening, then colour with brightnessF
        /// and contrastI; the result is stored in fullyTestedImage and changedBitmap holds the
        /// sharpened stage.
        /// </summary>
        public static Bitmap FinalTest(Bitmap startBMP)
        {
            Bitmap aBMP;

            if (startBMP == null)
            { if (CineFilmFrame.rawBitmap == null)
                {
                    GetVideoFrame(CineFrameCatcher.movieType, true, true);
                    aBMP = CineFilmFrame.rawBitmap;
                    GetImageValues();
                }
              else { aBMP = CineFilmFrame.rawBitmap; }}

            else{ aBMP = startBMP;}

            aBMP = AuxiliaryFunctions.SetRotationResult(aBMP, rotangle);

            changedBitmap = AuxiliaryFunctions.ShowSharpeningResult(aBMP, radius, strengthF, threshold);
            fullyTestedImage = AuxiliaryFunctions.ShowColorChangeResult(changedBitmap, deltaRedI, deltaGreenI, deltaBlueI, brightnessF, contrastI, 1f);

            return fullyTestedImage; }


        /// <summary>
        /// Returns false and discards the exception when encoding or writing fails.
        /// </summary>
        public static bool SaveAsTIFFImage(Bitmap aBitmap, string theURL)
        {
            bool resVal = false;
            try
            {
                EncoderParameters encoderParams = null;
                ImageCodecInfo codecInfo = null;
                codecInfo = GetEncoder(ImageFormat.Tiff);
                System.Drawing.Imaging.Encoder encParam = System.Drawing.Imaging.Encoder.SaveFlag;
                encoderParams = new EncoderParameters(1);
                EncoderParameter encoderParam = new EncoderParameter(encParam, 0L);
                encoderParams.Param[0] = encoderParam;
                aBitmap.Save(theURL, codecInfo, encoderParams);
                resVal = true;
            }
            catch (Exception ex)
            {
                string er = ex.ToString();
                resVal = false;
            }
            return resVal;
        }

        /// <summary>
        /// Quality is passed to the GDI+ JPEG encoder, which takes 0 to 100; false on any failure.
        /// </summary>
        public static bool SaveAsJPGImage(Image aImage, string theURL, long quality)
        {
            bool resVal = false;
            try
            {
                EncoderParameters encoderParams = null;
                ImageCodecInfo codecInfo = null;
                codecInfo = GetEncoder(ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder encParam = System.Drawing.Imaging.Encoder.Quality;
                encoderParams = new EncoderParameters(1);
                EncoderParameter encoderParam = new EncoderParameter(encParam, quality);
                encoderParams.Param[0] = encoderParam;
                aImage.Save(theURL, codecInfo, encoderParams);
                resVal = true;
            }
            catch (Exception) { }
            return resVal;
        }

        /// <summary>
        /// Picks the codec whose FormatID matches the format's GUID; null when none does, which the
        /// save methods then hand to Image.Save.
        /// </summary>
        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {

            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Reloads only the three sharpening strings, untrimmed; radius, strengthF and threshold
        /// keep their values until GetImageValues runs again.
        /// </summary>
        public static void ResetImgSharpness()
        {
            radiusS = CineFrameCatcher.theProjParms.GetProjParmS("shRadius");
            strengthS = CineFrameCatcher.theProjParms.GetProjParmS("shStrength");
            thresholdS = CineFrameCatcher.theProjParms.GetProjParmS("shTreshold");
        }
    }
}
