using System.Drawing;

namespace CineFrameCatcher
{
    /// <summary>
    /// A grabbed frame together with its dark value (-1 untested, 0 bright, 1 dark).
    /// </summary>
    public class ImgRetParm
    {
        private Bitmap theBitmap;
        private int darkVal;

        public ImgRetParm(Bitmap aBitmap, int aDarkVal)
        {
            theBitmap = aBitmap;
            darkVal = aDarkVal;
        }

        public Bitmap GetBitmap()
        {
            return theBitmap;
        }

        public int GetDarkVal()
        {
            return darkVal;
        }
    }
}
