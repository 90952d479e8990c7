using Accord.Imaging.Filters;

using Kaliko.ImageLibrary;
using Kaliko.ImageLibrary.FastFilters;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CineFrameCatcher
{
  public static class AuxiliaryFunctions
  {
    public static Bitmap theBitmap = null;
    public static Bitmap changedBitmap = null;         // image after changes have been made for e.g. rotation, sharpening or brightness correction
    public static Bitmap rgb24Bitmap = null;
    public static KalikoImage theKlkImage = null;
    public static Size desiredSize = Size.Empty;
    public static Rectangle croppingRect = Rectangle.Empty;

    public static ResizeBicubic resizeFilter;

    public static void SetBitmap(Bitmap aBitmap)
    {
      if (aBitmap == null)
      {
        theBitmap = null;
        // The Kaliko image and the 24 bpp copy come from a frame grabbed anew; theBitmap stays null.
        Bitmap saveBitmap = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true).GetBitmap();
        theKlkImage = new KalikoImage(saveBitmap);
        rgb24Bitmap = ConvertTo24Bpp(saveBitmap);
        theBitmap = aBitmap;
      }
      else
      {
        theKlkImage = new KalikoImage(aBitmap);
        rgb24Bitmap = ConvertTo24Bpp(aBitmap);
        theBitmap = aBitmap;
      }
    }
    public static Bitmap ConvertTo24Bpp(Bitmap aBitmap)
    {
      // Drawing into a 24 bpp target drops alpha. Each call returns a new bitmap.
      Bitmap newBitmapRgb24 = new Bitmap(aBitmap.Width, aBitmap.Height, PixelFormat.Format24bppRgb);
      using (Graphics gr = Graphics.FromImage(newBitmapRgb24))
        gr.DrawImage(aBitmap, new Rectangle(0, 0, aBitmap.Width, aBitmap.Height));
      return newBitmapRgb24;
    }
    public static Bitmap ConvertTo32bpp(Bitmap aBitmap)
    {
      Bitmap newBitmap32bpp = new Bitmap(aBitmap.Width, aBitmap.Height, PixelFormat.Format32bppArgb);
      using (Graphics gr = Graphics.FromImage(newBitmap32bpp))
        gr.DrawImage(aBitmap, new Rectangle(0, 0, aBitmap.Width, aBitmap.Height));
      return newBitmap32bpp;
    }

    public static void SetDesiredSize(int aWidth, int aHeight)
    {
      desiredSize = new Size(aWidth, aHeight);
    }
    public static Bitmap SetRotationResult(Bitmap rotationTest, double aAngle)
    {
      Bitmap rotationResult;
      double angl = 0;
      double angless = 0;

      double anglvalue = Math.Abs(aAngle);
      if (aAngle < 0)
      {
        // For a negative angle 0 - |aAngle| equals aAngle, so angl always ends up equal to aAngle.
        angl = angless - anglvalue;
      }
      else angl = anglvalue;

      if (rotationTest.PixelFormat != PixelFormat.Format24bppRgb)
      {
        rotationTest = ConvertTo24Bpp(rotationTest);
      }
      // RotateBicubic works on the 24 bpp copy made above. With keepSize false the result grows so
      // the rotated corners are not cut off.
      RotateBicubic rotationBicubic = new RotateBicubic(angl, false);
      if (rotationTest != null)
      {
        rotationResult = rotationBicubic.Apply(rotationTest);
      }
      else rotationResult = null;
      return rotationResult;
    }
    public static Bitmap ShowSharpeningResult(Bitmap trimmedBitmaprgb24, float aRadius, float aStrength, int aThreshold)
    { 
      FastUnsharpMaskFilter sharpnessTest = new FastUnsharpMaskFilter(aRadius, aStrength, aThreshold);

      KalikoImage klkImage = new KalikoImage(trimmedBitmaprgb24);
      klkImage.ApplyFilter(sharpnessTest);
      changedBitmap = klkImage.GetAsBitmap();
      changedBitmap = ConvertTo24Bpp(changedBitmap);
      CineFilmFrame.changedBitmap = changedBitmap;
      return changedBitmap;
    }
    public static Bitmap ShowColorChangeResult(Bitmap unchangedBMP, int deltaR, int deltaG, int deltaB, float brightnessF, int contrast, float aGamma)
    {
      var colorMatrix = new ColorMatrix();
      Bitmap resultBitmap24 = null;
      // Graphics.FromImage below needs a non-indexed format, which the 32 bpp copy ensures.
      if (unchangedBMP.PixelFormat != PixelFormat.Format32bppArgb)
      {
        changedBitmap = ConvertTo32bpp(unchangedBMP);
      }
      else changedBitmap = unchangedBMP;
      Image img = changedBitmap;
      ImageAttributes attributes = new ImageAttributes();
      int width = img.Width;
      int height = img.Height;
      // ColorMatrix works in the range 0..1, so a delta of 51 adds 0.2 to red.
      float deltaFR = (float)Convert.ToDouble(deltaR) / 255;
      float deltaFG = (float)Convert.ToDouble(deltaG) / 255;
      float deltaFB = (float)Convert.ToDouble(deltaB) / 255;

      float[][] colorMatrixElements = {
         new float[] {brightnessF,  0,  0,  0, 0},         // red scaling factor of brightnessF
         new float[] {0,  brightnessF,  0,  0, 0},         // green scaling factor of brightnessF
         new float[] {0,  0,  brightnessF,  0, 0},         // blue scaling factor of brightnessF
         new float[] {0,  0,  0,  1, 0},                   // alpha unchanged, so nothing turns transparent
         new float[] {deltaFR, deltaFG, deltaFB, 0, 1}};   // three translations of R, G and B

      // change brightness and color settings
      changedBitmap = AdjustContrast(changedBitmap, contrast);
      img = (Image)changedBitmap.Clone();   // the contrast-adjusted image is drawn through the matrix
      attributes.ClearColorMatrix();
      colorMatrix = new ColorMatrix(colorMatrixElements);
      attributes.SetGamma(aGamma);
      // Default takes grey pixels (black-and-white film) into the matrix as well.
      attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

      Graphics g = Graphics.FromImage(changedBitmap);
      g.DrawImage(img, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel, attributes);
      resultBitmap24 = ConvertTo24Bpp(changedBitmap);
      return resultBitmap24;
    }
    public static Bitmap ResizeBitmap(Bitmap aBitmap, int newWidth, int newHeight)
    {                                                        // change size from aBitmap to newWidth x newHeight
      if (aBitmap == null)
      {
        aBitmap = CineFilmFrame.GetVideoFrame(CineFrameCatcher.movieType, true, true).GetBitmap();
      }
      resizeFilter = new ResizeBicubic(newWidth, newHeight);
      changedBitmap = resizeFilter.Apply(aBitmap);
      return changedBitmap;
    }

    public static Bitmap TrimBitmap(Bitmap aBitmap, Rectangle aRectangle)
    {
      // Rectangle is a struct, so the Y correction changes only this local copy.
      aRectangle.Y = aRectangle.Y + CineFilmFrame.yImageCorrection;

      Crop aCrop = new Crop(aRectangle);
      changedBitmap = aCrop.Apply(aBitmap);
      return changedBitmap;
    }

    public static Bitmap ConvertToPositive(int leftX, int topY, int rightX, int lowerY)
    {
      byte[] imgData = theKlkImage.ByteArray;
      int maxPixel = 255;   // the highest possible value for an RGB pixel of the Kaliko image
      int bwThreshold = 5;    // all RGB values below this will be set to black, otherwise set the maximum for white
      int orgPixel = 0;
      byte newPixel = 0;

      int ImgHeight = theKlkImage.Height;
      int ImgWidth = theKlkImage.Width;
      int PixelIndex = 0;
      int ByteModulo = 0;

      int row = 0;
      int column = 0;

      for (row = 0; row < theKlkImage.Height; row++)
      {                                   // go through alle rows of theKlkImage. 
        for (column = 0; column < theKlkImage.Width; column++)
        {                         // along a row from the left border to the right border
          for (int channel = 0; channel < 4; channel++)
          {
            // Assumes ByteArray holds 4 bytes per pixel with no row padding, so channel equals
            // PixelIndex % 4 and the fourth byte is passed through unchanged.
            PixelIndex = ((row * 4) * ImgWidth) + (column * 4) + channel;
            ByteModulo = PixelIndex % 4;    // this pixel is R(ed), G(reen)or B(lue) if 0, 1 or 2 
            if (ByteModulo != 3)
            {
              orgPixel = imgData[PixelIndex];           // the RGB value;
              newPixel = (byte)(maxPixel - orgPixel);
              // Inverted values below 5 come from source values 251..255 and become black, e.g. 252
              // gives 3 and then 0, while 250 gives 5 and stays.
              if (newPixel < bwThreshold) newPixel = 0;
            }
            else
            {
              newPixel = imgData[PixelIndex];     // pixel is either A(lpha) or Unknown
            }
            imgData[PixelIndex] = newPixel;
          }
        }
      }
      // This writes the inverted bytes back into theKlkImage itself, so a second call inverts the
      // already inverted data.
      theKlkImage.ByteArray = imgData;
      rgb24Bitmap = theKlkImage.GetAsBitmap();
      return rgb24Bitmap;
    }

    public static Bitmap RotateImage(Bitmap theBitmap, double rotAngle, bool flipImg)
    {
      if (flipImg)
      {
        CineFilmFrame.changedBitmap = theBitmap;
        // Rotate180FlipX gives the same result as a vertical flip. It changes the passed bitmap in
        // place, and rotAngle is ignored on this path.
        CineFilmFrame.changedBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
        changedBitmap = CineFilmFrame.changedBitmap;
      }
      else
      {
        // Only these exact values take the lossless RotateFlip path; any other angle, even one
        // very close to them, goes through bicubic rotation. 90 and 270 swap width and height.
        if (rotAngle == 0 || rotAngle == 90 || rotAngle == 180 || rotAngle == 270 || rotAngle == 360)
        {
          if (rotAngle == 0) { }
          if (rotAngle == 90)
          {
            theBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
          }
          if (rotAngle == 180)
          {
            theBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
          }
          if (rotAngle == 270)
          {
            theBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
          }
          if (rotAngle == 360) { }
          changedBitmap = theBitmap;
        }
        else
        {
          Console.WriteLine("AF 337 call SetRotationResult. theBitmap = " + theBitmap.ToString() + ", rotAngel=" + rotAngle.ToString());
          // The bicubic path returns a new bitmap, so the unrotated one stays available as
          // rawBitmap.
          CineFilmFrame.changedBitmap = SetRotationResult(theBitmap, rotAngle);
          CineFilmFrame.rawBitmap = theBitmap;
          changedBitmap = CineFilmFrame.changedBitmap;
        }
      }
      return changedBitmap;
    }
    public static Bitmap AdjustContrast(this System.Drawing.Bitmap sourceBitmap, int threshold)
    {
      int w = sourceBitmap.Width;
      int h = sourceBitmap.Height;
      System.Drawing.Imaging.BitmapData bData = sourceBitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      byte[] imagePixels = new byte[bData.Stride * bData.Height];
      Marshal.Copy(bData.Scan0, imagePixels, 0, imagePixels.Length);
      sourceBitmap.UnlockBits(bData);
      // 2. set threshold and contrast correction
      double contrastF = Math.Pow((100.0 + threshold) / 100.0, 2);    // necessary for calc. of new RGB pixels
      double bluePixel = 0.0;
      double greenPixel = 0.0;
      double redPixel = 0.0;

      Bitmap resultBitmap32;
      // Format32bppArgb bytes sit in memory as blue, green, red, alpha, so k holds blue and k + 2
      // holds red; the alpha byte k + 3 is never touched. Stride is exactly width * 4 at 32 bpp,
      // so the buffer has no row padding.
      for (int k = 0; k + 3 < imagePixels.Length; k += 4)
      {
        // 3. change blue, green, red pixel values
        bluePixel = (((((imagePixels[k] / 255.0) - 0.5) * contrastF) + 0.5) * 255.0);
        greenPixel = (((((imagePixels[k + 1] / 255.0) - 0.5) * contrastF) + 0.5) * 255.0);
        redPixel = (((((imagePixels[k + 2] / 255.0) - 0.5) * contrastF) + 0.5) * 255.0);
        // 4. limit values to range 0..255
        if (bluePixel > 255.0) bluePixel = 255.0;
        else
        if (bluePixel < 0.0) bluePixel = 0.0;
        if (greenPixel > 255.0) greenPixel = 255.0;
        else
        if (greenPixel < 0.0) greenPixel = 0.0;
        if (redPixel > 255.0) redPixel = 255.0;
        else
        if (redPixel < 0.0) redPixel = 0.0;

        imagePixels[k] = (byte)(bluePixel);
        // 5. write back correte RGB pixel values
        imagePixels[k + 1] = (byte)(greenPixel);
        imagePixels[k + 2] = (byte)(redPixel);
      }
      resultBitmap32 = new Bitmap(w, h, PixelFormat.Format32bppArgb);
      System.Drawing.Imaging.BitmapData resultData = resultBitmap32.LockBits(new Rectangle(0, 0, resultBitmap32.Width, resultBitmap32.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(imagePixels, 0, resultData.Scan0, imagePixels.Length);
      resultBitmap32.UnlockBits(resultData);
      return resultBitmap32;
    }
  }
}
