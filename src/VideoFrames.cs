/*
 * Finds sprocket holes and the picture position in a grabbed camera frame, then colour-corrects,
 * crops, resizes and saves it. GetVideoFrame fetches the frame through FrameGrabber.actInstance,
 * optionally tests its brightness with IsDarkImage, and calls EvaluateHoleParameters per film
 * type. That method crops a thin strip, and GetPixelX or GetPixelY reduces the strip to a string
 * of '0' (dark) and '1' (bright), one character per column or row, which is then searched for
 * edges. Results are kept in shared static fields, so GetVideoFrame has to run before
 * ModifyColorRemapFilter and PrepareImage, which work on originalColorBMP and originalBitmap.
 */
using Accord.Imaging;
using Accord.Imaging.Filters;
using Accord.Video;
using Accord.Video.DirectShow;
using Solid.Arduino;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace CineFrameCatcher {
    public class VideoFrames {
        /// <summary>
        /// Hole and border positions, in pixels of the grabbed frame, shared between calls. Some
        /// are read again on the next frame.
        /// </summary>
        public static int yTopHole = 0,
            ybottomHole = 0,
            yHoleCenter = 0,
            yHoleCenterPrev = 0,
            xLeftBorder = 0,
            xLeftBorderStart = 0,
            xImageCenter,
            yImageCenter,
            xImageCenterStart = 0,
            yImageCenterStart = 0;
        public static Rectangle stabilisationRect,
            stabilisedRect,
            orgExtractRect;
        public static ResizeBicubic extractionFilter,
            contolShowFiler;
        public static int tB2cHYDistance = 0;
        public static Bitmap originalBitmap,
           originalColorBMP,
           analysisBitmapV,
           analysisBitmapH,
           targetBitmap,
           trimmedBMP,
           controlBitmap,
           grabbedBitmap;
        public static System.Drawing.Imaging.ImageFormat theImgFmt;
        public static bool saveComplete = false;
        public static byte[,] imgMatrix;
        public static ColorRemapping colRemapFilter;
        public static SaturationCorrection saturationFilter;
        public static ContrastCorrection contrastFilter;
        public static BrightnessCorrection brightnessFilter;
        public static VideoFrames actInstance = null;
        public static Size theCaptureSize = new Size(0, 0),
           theTargetSize = new Size(0, 0),
           theDefBoxSize = new Size(0, 0);
        public static Point upperLeft = new Point(0, 0),
           bottomRight = new Point(0, 0);
        /// <summary>
        /// Holds the first four brightness transitions that EvaluateImageCenterY finds. It is
        /// reused and overwritten on every call.
        /// </summary>
        public static int[] holeYPositions = new int[4];
        public static double shrinkRatio = 0d;
        public static bool hasHole = false;
        /// <summary>
        /// Captured once when the class is first initialised, so it holds whatever
        /// CineFrameCatcher.actInstance was at that moment.
        /// </summary>
        public static CineFrameCatcher theParent = CineFrameCatcher.actInstance;
        /// <summary>
        /// Result of the latest GetVideoFrame or IsDarkImage call: -1 when no frame was available,
        /// otherwise 0 or 1.
        /// </summary>
        public static int success = -1;
        public static String filmType = "  ";
        public static string aMsg = "";
        /// <summary>
        /// Per-channel lookup tables filled by ModifyColorRemapFilter. Index is the input value and
        /// entry is the output value.
        /// </summary>
        public static byte[] mapR = new byte[256],
            mapG = new byte[256],
            mapB = new byte[256];

        /// <summary>
        /// Disposes only the original and the target bitmaps and nulls them so that a second call
        /// does nothing.
        /// </summary>
        public static bool DisposeImages() {
            if (originalBitmap != null) { originalBitmap.Dispose(); originalBitmap = null; }
            if (targetBitmap != null) { targetBitmap.Dispose(); targetBitmap = null; }
            return true;
        }
        public static void SetCaptureSize(Size aSize) {
            theCaptureSize = aSize;
        }
        public static Size GetCaptureSize() {
            return theCaptureSize;
        }

        public static void SetDefinitionBoxSize(Size pbxSize, Size captureSize) {
            theDefBoxSize = pbxSize;
            // Capture width per definition-box pixel. For example, a 1280 capture shown in a 640
            // box gives 2.0.
            shrinkRatio = ((double)captureSize.Width) / ((double)pbxSize.Width);
            int bxHeight = (int)Math.Round(((double)captureSize.Height) / shrinkRatio);
        }
        public static void SetTargetSize(Size aSize) {
            theTargetSize = aSize;
        }
        public static void SetFilmType(String aFilmType) {
            filmType = aFilmType;
        }
        public static String GetFilmType() {
            return filmType;
        }

        /// <summary>
        /// Returns -1 when the grabber had no frame, otherwise 0, or IsDarkImage's 0/1 when dark
        /// testing is requested.
        /// </summary>
        public static int GetVideoFrame(string filmType, bool doDarkTesting) {
            // Created on first use. The constructor stores itself in FrameGrabber.actInstance,
            // which the next line depends on.
            if (FrameGrabber.actInstance == null) {
                CineFrameCatcher.theVideoGrabber = new FrameGrabber(CineFrameCatcher.actVideoCaptureDevice, CineFrameCatcher.flipImg);
            }
            success = 1;
            originalBitmap = FrameGrabber.actInstance.GetGrabbedFrame();
            if (originalBitmap != null) {
                success = 0;
                if (doDarkTesting) {
                    success = IsDarkImage(originalBitmap);
                }
                if (success < 0) {
                    theParent.SetText(CineFrameCatcher.langValues.GetM(85));
                    originalBitmap = global::CineFrameCatcher.Properties.Resources.NoImageWarning;
                    xLeftBorder = 0; yHoleCenter = 0;
                } else {
                    // For 9.5 mm film, the vertical search gives the picture centre. The
                    // horizontal search then runs on a strip starting at row 0, because
                    // yHoleCenter was just set to 0.
                    if (filmType == "95") {
                        yHoleCenter = 0; // is not used for 9.5 mm film
                        yImageCenter = EvaluateHoleParameters(originalBitmap, filmType, 'V', 0);
                        xImageCenter = EvaluateHoleParameters(originalBitmap, filmType, 'H', yHoleCenter);
                        Console.WriteLine("VF 235 xImageCenter" + xImageCenter.ToString());
                        if(xImageCenter < 1) {
                            xLeftBorderStart = 0;
                        } else {
                            // Places the left border 45% of the frame width left of the centre.
                            // For example, width 1280 and centre 700 give 700 − 576 = 124.
                            xLeftBorderStart = xImageCenter - originalBitmap.Width * 90 / 200;
                        }
                        Console.WriteLine("VF 202 yImageCenter" + yImageCenter.ToString());
                    } else {
                        // For the other films, the horizontal strip lies at yHoleCenter, which
                        // still holds the hole centre of the previous frame, or 0 on the first
                        // call.
                        xLeftBorder = EvaluateHoleParameters(originalBitmap, filmType, 'H', yHoleCenter);
                        if (xLeftBorder < 0) {
                            xLeftBorder = 0;
                        }
                        Console.WriteLine("VF 243 xLeftBorder" + xLeftBorder.ToString());
                        // Latched on the first non-zero left border, so later frames can be
                        // compared with the starting position.
                        if (xLeftBorderStart == 0) {
                            xLeftBorderStart = xLeftBorder;
                        }
                        yHoleCenter = EvaluateHoleParameters(originalBitmap, filmType, 'V', xLeftBorder);
                        aMsg = CineFrameCatcher.langValues.GetC(159);
                        if (yHoleCenter > 0) {
                            CineFrameCatcher.actInstance.SetLabelStabil(aMsg + " true");
                            yImageCenterStart = yHoleCenter;
                        } else {
                            // When no hole was found, the centre falls back to half the height.
                            // For example, 720 rows give 360.
                            yHoleCenter = originalBitmap.Height / 2;
                            CineFrameCatcher.actInstance.SetLabelStabil(aMsg + " false");
                            yImageCenterStart = yHoleCenter;
                        }
                        Console.WriteLine("VF 202 yHoleCenter" + yHoleCenter.ToString());
                    }
                }
                // Sharpening works in place on the grabber's copy, so the shared capture bitmap is
                // unchanged.
                if (CineFrameCatcher.sharpenImg) {                            // activate sharpen filter
                    if (CineFrameCatcher.gaussianSharp) {
                        CineFrameCatcher.gaussianFilter.ApplyInPlace(originalBitmap);
                    } else {
                        Sharpen sharpen = new Sharpen();
                        if (originalBitmap != null) {
                            sharpen.ApplyInPlace(originalBitmap);
                        }
                    }
                }
                // Keeps the sharpened but unfiltered frame. ModifyColorRemapFilter always starts
                // from it, so repeated colour adjustments do not pile up.
                originalColorBMP = originalBitmap;
            } else {
                xLeftBorder = 0; yHoleCenter = 0;  hasHole = false;
                success = -1;
            }
            return success;
        }
        public static String GetPixelX() {
            // Steps through the analysisBitmap in x direction (width) in order to identify
            // contrast changes between light and dark pixels
            Color pixC = Color.White;
            int pixBright = 0, totalBright = 0,
                pixCount = 0,
                validPix = 0;
            int lineX = 0,
                   lineY = 0,
                   maxX = analysisBitmapH.Width,
                   maxY = analysisBitmapH.Height;
            char[] borderChars = new char[maxX];

            for (lineX = 0; lineX < maxX - 1; lineX++) {
                pixCount = 0; totalBright = 0;
                for (lineY = 0; lineY < maxY - 1; lineY++) {
                    pixC = analysisBitmapH.GetPixel(lineX, lineY);
                    // Brightness averages A, R, G and B, so alpha counts. An opaque black pixel
                    // scores (255+0+0+0)/4 = 63, and opaque white scores 255. The threshold has to
                    // be read against that scale.
                    pixBright = (pixC.A + pixC.R + pixC.G + pixC.B) / 4;
                    totalBright = totalBright + pixBright;
                    pixCount++;
                }
                // The column average is compared with the threshold: below it is '0' (dark),
                // otherwise '1'.
                validPix = totalBright / pixCount;
                if (validPix < CineFrameCatcher.actBrightnessThreshold) {
                    borderChars[lineX] = '0';
                } else {
                    borderChars[lineX] = '1';
                }
            }
            return new string(borderChars);
        }
        public static String GetPixelY() {
            // Steps through the analysisBitmap in y direction (height) in order to identify
            // contrast changes between light and dark pixels
            Color pixC = Color.White;
            int pixBright = 0, totalBright = 0,
                pixCount = 0,
                validPix = 0;
            int lineX = 0,
                   lineY = 0,
                   maxX = analysisBitmapV.Width,
                   maxY = analysisBitmapV.Height;
            char[] borderChars = new char[maxY];

            // Row-wise counterpart of GetPixelX. Each character is the thresholded average of one
            // full row of analysisBitmapV.
            for (lineY = 0; lineY < maxY; lineY++) {
                pixCount = 0; totalBright = 0;
                for (lineX = 0; lineX < maxX; lineX++) {
                    pixC = analysisBitmapV.GetPixel(lineX, lineY);
                    pixBright = (pixC.A + pixC.R + pixC.G + pixC.B) / 4;
                    totalBright = totalBright + pixBright;
                    pixCount++;
                }
                validPix = totalBright / pixCount;
                if (validPix < CineFrameCatcher.actBrightnessThreshold) {
                    borderChars[lineY] = '0';
                } else {
                    borderChars[lineY] = '1';
                }
            }
            return new string(borderChars);
        }
        /// <summary>
        /// The angle is in tenths of a degree, so 15 rotates by 1.5°. With keepSize true, the
        /// result has the input's dimensions and the rotated corners are clipped.
        /// </summary>
        public static Bitmap RotateImage(Bitmap aBitmap, int rotAngle) {
            Bitmap rotatedBitmap = aBitmap;   // angle 0 returns the bitmap unchanged
            if (aBitmap != null) {
                if (rotAngle != 0) {
                    RotateBicubic myRotate = 
                       new RotateBicubic(((double)rotAngle) / 10, true);
                    rotatedBitmap = myRotate.Apply(aBitmap);
                }
            } else {
                rotatedBitmap = aBitmap;
            }
            return rotatedBitmap;
        }
        /// <summary>
        /// Scales to CineFrameCatcher.actTargetSize, not to theTargetSize set through
        /// SetTargetSize, and ignores aspect ratio. The input bitmap is not disposed.
        /// </summary>
        public static Bitmap ToTargetSize(ref Bitmap aBitmap) {
            Bitmap rBitmap = null;
            ResizeBicubic resizeBicubic = new  ResizeBicubic(CineFrameCatcher.actTargetSize.Width, CineFrameCatcher.actTargetSize.Height);
            rBitmap = resizeBicubic.Apply(aBitmap);
            return rBitmap;
        }
        /// <summary>
        /// The preview is always 400×300, whatever the source aspect ratio.
        /// </summary>
        public static Bitmap ToControlSize(ref Bitmap aBitmap) {
            Bitmap rBitmap = null;
            ResizeBicubic resizeBicubicCon = new ResizeBicubic(400, 300);
            rBitmap = resizeBicubicCon.Apply(aBitmap);
            return rBitmap;
        }
        public static Bitmap CropBitmap(ref Bitmap aBitmap, Rectangle cropRectangle) {
            Bitmap trimmedBitmap = null;
            // A zero-width rectangle is replaced by the project's stored "extrRect" rectangle.
            if( (cropRectangle.Width==0) && (cropRectangle.Width == 0)) {
                cropRectangle = CineFrameCatcher.theProjParms.GetProjParmR("extrRect");
            }
            Crop aCrop = new Crop(cropRectangle);
            trimmedBitmap = aCrop.Apply(aBitmap);
            return trimmedBitmap;
        }
        /// <summary>
        /// Returns false and clears originalColorBMP when no frame has been grabbed yet. Otherwise
        /// it rebuilds the four filters and applies them to a fresh copy of originalColorBMP.
        /// </summary>
        public static bool ModifyColorRemapFilter(int deltaRed, int deltaGreen, int deltaBlue,
            int deltaSat, int colCorrBr, int colCorrCr) {
            bool rB = false;
            // Forces a full collection before new full-size bitmaps are allocated.
            GC.Collect();
            if (originalColorBMP != null) {
                Program.actModule = "VideoFrame 245";
                float newDeltaSat = 0.0f;
                int aColAdd;
                // Each table shifts one channel by its delta and clamps to 0..255. For example,
                // deltaRed = 20 maps 10 to 30 and 240 to 255, and deltaRed = −20 maps 15 to 0.
                for (int aLoop = 0; aLoop < 256; aLoop++) {
                    aColAdd = aLoop + deltaRed;
                    if (aColAdd < 1) { aColAdd = 0; }
                    if (aColAdd > 255) { aColAdd = 255; }
                    mapR[aLoop] = (byte)aColAdd;

                    aColAdd = aLoop + deltaGreen;
                    if (aColAdd < 1) { aColAdd = 0; }
                    if (aColAdd > 255) { aColAdd = 255; }
                    mapG[aLoop] = (byte)aColAdd;

                    aColAdd = aLoop + deltaBlue;
                    if (aColAdd < 1) { aColAdd = 0; }
                    if (aColAdd > 255) { aColAdd = 255; }
                    mapB[aLoop] = (byte)aColAdd;
                }
                Program.actModule = "VideoFrame 259 mapR=" + mapR.ToString() + "; mapg = " + mapG.ToString() + ", mapB=" + mapB.ToString();
                // Saturation arrives as a percentage. For example, 25 becomes 0.25 for
                // SaturationCorrection.
                newDeltaSat = (float)Convert.ToDouble(deltaSat) / 100.0f;
                // These filters stay in static fields, and PrepareImage reuses them for the saved
                // frame when colour adjustment is checked.
                colRemapFilter = new ColorRemapping(mapR, mapG, mapB);
                saturationFilter = new SaturationCorrection(newDeltaSat);
                brightnessFilter = new BrightnessCorrection(colCorrBr);
                contrastFilter = new ContrastCorrection(colCorrCr);
                Program.actModule = "VideoFrame 265 mapS=" + newDeltaSat.ToString();
                if (originalBitmap == null) { originalBitmap = FrameGrabber.actGrabbedBitmap; }
                if (originalColorBMP == null) { originalColorBMP = originalBitmap; }
                originalBitmap = colRemapFilter.Apply(originalColorBMP);
                originalBitmap = saturationFilter.Apply(originalBitmap);
                originalBitmap = brightnessFilter.Apply(originalBitmap);
                originalBitmap = contrastFilter.Apply(originalBitmap);
                rB = true;
                Program.actModule = "VideoFrame 271 ";
            } else {
                originalColorBMP = null;
                rB = false;
            }
            return rB;
        }
        public static int EvaluateHoleParameters(Bitmap aBitmap, string aFilmType, char areaDir, int searchYPos) {
            // Evaluates left border and Y position of sprocket hole center in relation to the
            // horizontal of the image taking into account the film type to be scanned
            int holePos = 0;                                 // return value
            int strippWidth = 0, strippHeight = 0,             // width/height of the strip in which borders are searched
                x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            String detectedLine = aFilmType;
            Crop srcCrop = null;
            // The horizontal search crops a strip 1% of the frame high. For S8 it is a quarter of
            // the width at mid-height: for a 1280×720 frame, 320×7 starting at row 356. For N8 and
            // 16 it is a quarter of the width at row searchYPos, and for 9.5 mm the full width.
            if (areaDir == 'H') {
                switch (aFilmType) {
                    case "S8":
                        strippHeight = aBitmap.Height / 100;         // acceptable height of a hole on S8
                        strippWidth = aBitmap.Width / 4;
                        x1 = 0; x2 = aBitmap.Width / 4;                    // area for evaluation of x-pos
                        y1 = (aBitmap.Height / 2) - (strippHeight / 2);
                        y2 = y1 + strippHeight;
                        break;
                    case "N8":
                    case "16":
                    case "95":
                        strippHeight = aBitmap.Height / 100;          // acceptable height of a hole on N8 / Super16
                        if( (aFilmType=="N8") || (aFilmType == "16")) { strippWidth = aBitmap.Width / 4; }
                        if (aFilmType == "95") { strippWidth = aBitmap.Width; }
                        x1 = 0; x2 = aBitmap.Width-1;                          // area for evaluation of x-pos
                        y1 = searchYPos;
                        y2 = y1 + strippHeight;
                        break;
                    default:
                        // n/a
                        break;
                }
                Rectangle holeXRect = new Rectangle(x1, y1, strippWidth, strippHeight);
                srcCrop = new Crop(holeXRect);
                analysisBitmapH = srcCrop.Apply(aBitmap);
                detectedLine = GetPixelX();
                // For 9.5 mm, the result is the middle of the first dark run. For example,
                // "1100001111" gives x1 = 2, x2 = 6 and a centre of 4.
                if (aFilmType == "95") {
                    x1 = detectedLine.IndexOf("0",0);
                    if (x1 < 0) { x1 = 0; }
                    x2 = detectedLine.IndexOf("1",x1);
                    if (x2 < 0) { x2 = 0; }
                    holePos = (x1 + x2) / 2;
                } else {
                    // For other films, the result is the first dark column after the first bright
                    // run, which is its right edge. For example, "0011110000" gives x1 = 2 and x2
                    // = 6, so 6 is returned. A missing edge becomes 0.
                    x1 = detectedLine.IndexOf("1", 0);
                    if (x1 < 0) { x1 = 0; }
                    x2 = detectedLine.IndexOf("0", x1);
                    if (x2 < 0) { x2 = 0; }
                    holePos = x2;
                }
                Console.WriteLine("483 endX "+ aFilmType + " = "+ x2.ToString());
            }
            // The vertical search uses a strip 1% of the width wide and the full height, at the
            // left edge for N8, S8 and 16 and centred for 9.5 mm. searchYPos is not read in this
            // branch.
            if (areaDir == 'V') {
                // Searches starting at x1 within height block x1,y2 for y axis position(s) of perforation hole(s)  
                switch (aFilmType) {
                    case "N8":
                    case "S8":
                    case "16":
                        strippHeight = aBitmap.Height;
                        strippWidth = aBitmap.Width / 100;
                        x1 = 0; x2 = strippWidth;
                        y1 = 0; y2 = strippHeight - 1;
                        break;
                    case "95":
                        strippHeight = aBitmap.Height;
                        strippWidth = aBitmap.Width / 100;
                        x1 = (aBitmap.Width / 2) - (strippWidth / 2); x2 = x1 + strippWidth;
                        y1 = 0; y2 = strippHeight - 1;
                        break;
                    default:
                        break;
                }
                Rectangle holeYRect = new Rectangle(x1, y1, strippWidth, strippHeight); // rectangle for scanning area
                srcCrop = new Crop(holeYRect);
                analysisBitmapV = srcCrop.Apply(aBitmap);
                detectedLine = GetPixelY();
                if (aFilmType == "95") {
                    yImageCenter = EvaluateImageCenterY(detectedLine);
                    holePos = yImageCenter;
                } else {
                    // S8 holes are found as bright runs, N8 and 16 as dark runs. Starting 5 rows
                    // past the top edge stops a short flicker from being taken as the bottom edge.
                    // Edges at 200 and 260 give a centre of 230; a missing edge gives 0, no hole.
                    if (aFilmType == "S8") {
                        yTopHole = detectedLine.IndexOf("1");
                        // Math.Min keeps the start index within the string length, because IndexOf
                        // throws when the start lies beyond the end.
                        ybottomHole = detectedLine.IndexOf("0", Math.Min(yTopHole + 5, detectedLine.Length));
                        yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        holePos = yHoleCenter;
                    } else {
                        yTopHole = detectedLine.IndexOf("0");
                        ybottomHole = detectedLine.IndexOf("1", Math.Min(yTopHole + 5, detectedLine.Length));
                        yHoleCenter = (yTopHole < 0 || ybottomHole < 0) ? 0 : (yTopHole + ybottomHole) / 2;
                        holePos = yHoleCenter;
                    }
                }
            }
            return holePos;
        }
        /// <summary>
        /// Walks the row string and records each change of character. It keeps the position and
        /// direction of the first four changes, where true means a change to '1'. An empty string
        /// makes Substring throw.
        /// </summary>
        public static int EvaluateImageCenterY(String aCompareLine) {
            int loopCount = 0, loopInx = 0, compCount = 0;
            String actChar = "", lastChar = "";
            bool[] holeIsTopLine = new bool[4];
            bool isHole = false, isNoHole = true;
            int browderPos = 0;
            int compLength = aCompareLine.Length;
            lastChar = aCompareLine.Substring(0,1);
            for (loopCount = 1; loopCount < compLength; loopCount++) {
                actChar = aCompareLine.Substring(loopCount, 1);
                if (actChar != lastChar) {
                    if (compCount < holeYPositions.Length) {
                        holeYPositions[compCount] = loopCount;
                        if (actChar == "1") { holeIsTopLine[compCount] = isNoHole; }
                        else { holeIsTopLine[compCount] = isHole; }            // 1 = perforation hole in analyzed stripe
                    }
                    compCount++;
                    loopInx++;
                    LogFile.WriteLogRecord(" hole border y position = " + loopCount.ToString());
                }
                lastChar = actChar;
            }
            // The result depends on the number of changes. 0 or 1 gives -1, and more than 4 leaves
            // 0. With 2 changes, a dark run between bright areas gives half its length:
            // "1111000011" changes at 4 and 8, giving (8−4)/2 = 2. Otherwise the result is 0.
            switch (compCount) {
                case 0:
                case 1:
                    browderPos = -1;
                    break;
                case 2:
                    if ((holeIsTopLine[0] == isHole) && (holeIsTopLine[1] == isNoHole)) {
                        browderPos = (holeYPositions[1] - holeYPositions[0]) / 2;
                    }
                    break;
                // With three changes the result is half the length of a dark run found at the
                // first or second change, with the later match winning, and -1 if neither matches.
                // It also moves the shared yHoleCenter to 10 rows below the second change.
                case 3:
                    browderPos = -1;
                    if ((holeIsTopLine[0] == isHole) && (holeIsTopLine[1] == isNoHole)) {
                        browderPos = (holeYPositions[1] - holeYPositions[0]) / 2;
                    }
                    if ((holeIsTopLine[1] == isHole) && (holeIsTopLine[2] == isNoHole)) {
                        browderPos = (holeYPositions[2] - holeYPositions[1]) / 2;
                    }
                    yHoleCenter = holeYPositions[1] + 10;
                    break;
                // With four changes, a dark run at the second and third changes gives half its
                // length. When the first change is to bright and the fourth to dark, that value is
                // averaged with half the span from the first to the fourth change. yHoleCenter is
                // set 10 rows above the second change.
                case 4:
                    browderPos = 0;
                    if ((holeIsTopLine[1] == isHole) && (holeIsTopLine[2] == isNoHole)) {
                        browderPos = (holeYPositions[2] - holeYPositions[1]) / 2;
                    }
                    if ((holeIsTopLine[0] == isNoHole) && (holeIsTopLine[3] == isHole)) {
                        browderPos = (browderPos + (holeYPositions[3] - holeYPositions[0]) / 2) / 2;
                    }
                    yHoleCenter = holeYPositions[1] - 10;
                    break;
                default:
                    break;
            }
            return browderPos;
        }
        /// <summary>
        /// Returns 1 when enough sampled pixels are brighter than the threshold, otherwise 0, and
        /// stores the result in success. The sample line depends on movieType, and "enough" means
        /// more than 1% of the frame dimension along which it samples.
        /// </summary>
        private static int IsDarkImage(Bitmap aBitmap) {
            int linePos = 0, linePixMax = 0;
            int noOfPix = 0, noOfPixV = 0, noBrightPixels = 0,
                strOffsetX = 2, strOffsetY = 10, strInc = 0;
            Color actPixel = Color.White;
            int pixelBrightness = 0;
            noOfPixV = aBitmap.Height / 100;
            noOfPix = aBitmap.Width / 100;
            noBrightPixels = 0;
            strInc = aBitmap.Width / 4;
            linePixMax = (aBitmap.Height / 4);

            if (CineFrameCatcher.movieType=="95") {
                // 9.5 mm is sampled down the middle column, to a quarter of the height.
                linePos = aBitmap.Width / 2;
                for (int aLineY = strOffsetX; aLineY < linePixMax; aLineY++) {
                    actPixel = aBitmap.GetPixel(linePos, aLineY);
                    pixelBrightness = (actPixel.A + actPixel.R + actPixel.G + actPixel.B) / 4;
                    if (pixelBrightness > CineFrameCatcher.actBrightnessThreshold) {
                        noBrightPixels++;
                    }
                }
                if (noBrightPixels > noOfPixV) {
                    success = 1;
                } else {
                    success = 0;
                }
            } else {
                if (CineFrameCatcher.movieType == "S8") {
                    // S8 samples the middle row from column 2 to a quarter of the width. For
                    // example, a 1280-wide frame checks columns 2 to 319 and needs more than 12
                    // bright pixels.
                    linePos = aBitmap.Height / 2;
                    for (int aLineX = strOffsetX; aLineX < strInc; aLineX++) {
                        actPixel = aBitmap.GetPixel(aLineX, linePos);
                        pixelBrightness = (actPixel.A + actPixel.R + actPixel.G + actPixel.B) / 4;
                        if (pixelBrightness > CineFrameCatcher.actBrightnessThreshold) {
                            noBrightPixels++;
                        }
                    }
                    if (noBrightPixels > noOfPix) {
                        success = 1;
                    } else {
                        success = 0;
                    }
                } else {
                    // The other films sample row 10 over the same column range and use the same
                    // count rule as S8.
                    linePos = strOffsetY;
                    for (int aLineX = strOffsetX; aLineX < strInc; aLineX++) {
                        actPixel = aBitmap.GetPixel(aLineX, linePos);
                        pixelBrightness = (actPixel.A + actPixel.R + actPixel.G + actPixel.B) / 4;
                        if (pixelBrightness > CineFrameCatcher.actBrightnessThreshold) {
                            noBrightPixels++;
                        }
                    }
                    Console.WriteLine("VF 661 noBrightPixels= " + noBrightPixels.ToString());
                    if (noBrightPixels > noOfPix) {
                        success = 1;
                    } else {
                        success = 0;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Builds the saved frame from originalBitmap: it crops to stabilisedRect when
        /// stabilisation is on, applies the stored colour filters when adjustment is checked, then
        /// scales to the target size and to the 400×300 preview shown in the image box. Returns
        /// whether the file was written.
        /// </summary>
        public static bool PrepareImage(string aURL, string aImageName, Rectangle aRect, bool doGC) {
            Program.actModule = "VideoFrame 386 aURL=" + aURL + ", aImageName=" + aImageName;
            trimmedBMP = null;
            if(doGC) {
                // With doGC, a blocking generation-0 collection runs before the new bitmaps are
                // allocated.
                GC.Collect(0, GCCollectionMode.Default, true);
            }
            if (CineFrameCatcher.stabilizeImg == false) {
                trimmedBMP = originalBitmap;
            } else {
                trimmedBMP = CropBitmap(ref originalBitmap, stabilisedRect);
            }
            if (FrameCatcher.actInstance.CBXColorAdjustment.Checked == true) {
                if (trimmedBMP != null) {
                    if (colRemapFilter != null) {
                        // Filters that were never built by ModifyColorRemapFilter are skipped.
                        trimmedBMP = colRemapFilter.Apply(trimmedBMP);
                    }
                    if (brightnessFilter != null) {
                        trimmedBMP = brightnessFilter.Apply(trimmedBMP);
                    }
                    if (contrastFilter != null) {
                        trimmedBMP = contrastFilter.Apply(trimmedBMP);
                    }
                    if (saturationFilter != null) {
                        trimmedBMP = saturationFilter.Apply(trimmedBMP);
                    }
                }
            }
            saveComplete = false;
            targetBitmap = ToTargetSize(ref trimmedBMP);
            controlBitmap = ToControlSize(ref trimmedBMP);
            FrameCatcher.actInstance.UpdateImgBox(controlBitmap, aRect);
           // JPEG goes through SaveAsJPGImage with the configured quality. Any other format is
           // written by Bitmap.Save, where exceptions reach the caller, and that path also sets
           // FrameCatcher.saveComplete.
           if (theImgFmt == System.Drawing.Imaging.ImageFormat.Jpeg) {
                saveComplete = SaveAsJPGImage(targetBitmap, aURL, CineFrameCatcher.jpgQualityL);
            } else {
                targetBitmap.Save(aURL);
                saveComplete = true;
                FrameCatcher.saveComplete = true;
            }
            LogFile.WriteLogRecord(" " + aURL + CineFrameCatcher.langValues.GetM(136));
            return saveComplete;
        }

        /// <summary>
        /// Quality is passed as the JPEG encoder's Quality parameter, normally 0–100. Any
        /// exception, including a failed write, is swallowed and reported as false.
        /// </summary>
        public static bool SaveAsJPGImage(Bitmap aImage, String theURL, long quality) {
            bool retVal = false;
            try {
                EncoderParameters eps = null;
                ImageCodecInfo ici = null;
                ici = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                Encoder enc = System.Drawing.Imaging.Encoder.Quality;
                eps = new EncoderParameters(1);
                EncoderParameter ep = new EncoderParameter(enc, quality);
                eps.Param[0] = ep;
                aImage.Save(theURL,ici,eps);
                retVal = true;
            } catch (Exception) {
            }
            return retVal;
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format) {
            // The codec is found by matching the format's GUID. null is returned when none
            // matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs) {
                if (codec.FormatID == format.Guid) {
                    return codec;
                }
            }
            return null;
        }
    }
}
