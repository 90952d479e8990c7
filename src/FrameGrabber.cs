/*
 * Wraps a DirectShow capture device so the rest of the program can pull the newest camera frame on
 * demand. StartCamera starts the source and subscribes Video_NewFrame. On the capture thread, that
 * handler clones each frame into the shared static actGrabbedBitmap under aBMPLock and counts
 * frames in aCount1. GetGrabbedFrame, or the static GetGrabbedVideoFrame that reaches it through
 * actInstance, clones that bitmap under the same lock and then scales up and mirrors the copy.
 * Each constructor call stores itself in actInstance, so static callers reach the most recently
 * constructed grabber. StopCamera unsubscribes, stops the device, waits for it and drops the
 * reference.
 */
using Accord.Imaging;
using Accord.Imaging.Filters;
using Accord.Video;
using Accord.Video.DirectShow;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace CineFrameCatcher {
    public class FrameGrabber : IDisposable {
        /// <summary>
        /// Static access point to the grabber, overwritten by every constructor call.
        /// </summary>
        public static FrameGrabber actInstance;
        public static VideoCaptureDevice actVideoCaptureDevice;
        public static bool allowGrabbing = true;
        /// <summary>
        /// Counts frames received by Video_NewFrame. GetGrabbedVideoFrame polls it to wait for the
        /// first frame.
        /// </summary>
        public static int aCount1 = 0;
        public static int captureCount = 0;
        /// <summary>
        /// Set on any failure while copying or resizing a frame. GetGrabbedFrame returns null
        /// whenever it is true at the moment of the check.
        /// </summary>
        public static bool readError = false;
        /// <summary>
        /// Guards actGrabbedBitmap between the capture-thread handler, which replaces and disposes
        /// it, and readers that clone it.
        /// </summary>
        private static object aBMPLock = new object(); 
        private static object aVILock = new object();
        private static object aSSLock = new object();
        public static bool isShown = false;
        public static bool grabbedImgSaved = false;
        public static bool leftMouseButtonEnabled = true;

        public static Bitmap actualSnapshot, actGrabbedBitmap, 
            shownBitmap, targetBMP;
        public static Graphics theImageGr;
        public static bool topLeftDefined = false, bottomRightDefined = false;
        public static int TLx = 0, TLy = 0, BRx = 0, BRy = 0, BXw = 0, BXh = 0;
        public static Point sepTop, sepBottom;
        public static int sepXPos;
        public static Rectangle holeArea;
        public static SolidBrush redBrush = new SolidBrush(Color.Red);
        public Graphics picBoxGr = null;
        public static int aDelayThird = 0;
        public static System.Drawing.Imaging.PixelFormat thePixFmt = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
        public static String aPixFmt = "undefined";
        public static bool forceGC = false;

        public int streamLength = 0;
        public IntPtr ptr;
        public VideoCaptureDevice actVideoSource;
        public Rectangle sprocketHoleRect, destinationRect;
        public float imgResolution;

        private bool disposed = false;
        private Pen yellowPen = new Pen(Color.Yellow, 2);
        private Pen redPen = new Pen(Color.Red);
        public int pixelLength = 3;
        public String windowHeading = CineFrameCatcher.langValues.GetC(191);
        private bool flipImage = false;
        private Point namePoint = new Point(30, 30);

        /// <summary>
        /// Built once from CineFrameCatcher.captureSize when the instance is created, so frames
        /// keep being scaled to that size even if captureSize changes later.
        /// </summary>
        public ResizeBicubic resizeFilter = new ResizeBicubic(CineFrameCatcher.captureSize.Width,
            CineFrameCatcher.captureSize.Height);
        public int captureWidth = CineFrameCatcher.captureSize.Width;

        /// <summary>
        /// Uses the static device and the current flip setting, which makes the two constructors
        /// equivalent for the same inputs.
        /// </summary>
        public FrameGrabber() : this(actVideoCaptureDevice, CineFrameCatcher.flipImg) {
        }
        public FrameGrabber(VideoCaptureDevice videoSource, bool flipImg ) {
            Program.actModule = " VideoGrabber 69 ";
            flipImage = flipImg;
            grabbedImgSaved = false;
            actInstance = this;
            actVideoSource = videoSource;
            // Integer division of the trimmed RPM text. For example, "45" gives 15 and "50" gives
            // 16. Text that is not a whole number makes Convert.ToInt32 throw, so construction
            // fails.
            aDelayThird = Convert.ToInt32(CineFrameCatcher.rotSpeedRPM.Trim()) / 3;
        }
        public void Dispose() {                           // to call the Dispose(Boolean) overload method.
            Program.actModule = " VideoGrabber Dispose ";
            // The disposed flag turns repeated Dispose calls into no-ops. Dispose(bool) itself
            // only records the module name.
            if (!disposed) {
                Dispose(true);
                GC.SuppressFinalize(this);      // Prevents garbage collection to call this object’s destructor.
                disposed = true;
            }
        }

        protected virtual void Dispose(bool disposing) {
            Program.actModule = " VideoGrabber Dispose ";
        }
        ~FrameGrabber() {
                Dispose(false);
        }

        /// <summary>
        /// Returns true in both branches. The handler is subscribed only when the source was not
        /// yet running, so a second call does not attach Video_NewFrame twice.
        /// </summary>
        public bool StartCamera() {
            bool rB = false;
            if (! actVideoSource.IsRunning) {
                actVideoSource.Start();
                actVideoSource.NewFrame += new NewFrameEventHandler(Video_NewFrame);
                System.Threading.Thread.Sleep(50);
                rB = true;
            } else {
                System.Threading.Thread.Sleep(50);
                rB = true;
            }
            return rB;
        }
        /// <summary>
        /// Unsubscribes before stopping so that no frame arrives during shutdown, and WaitForStop
        /// blocks until the capture thread ends. Afterwards actVideoSource is null, so this
        /// instance cannot be started again and a new FrameGrabber is needed. It returns false in
        /// every case.
        /// </summary>
        public bool StopCamera() {
           if ((actVideoSource != null) && (actVideoSource.IsRunning)) {
                actVideoSource.NewFrame -= new NewFrameEventHandler(Video_NewFrame);
                actVideoSource.Stop();
                actVideoSource.WaitForStop();
                CineFrameCatcher.cameraStatus = true;
                actVideoSource = null;
            }
            return false;
        }
        public CineFilmFrame GetSnapshotFrame() {
            return null;
        }
        /// <summary>
        /// The latest frame of the running grabber; waits up to a second for the camera's first frame.
        /// </summary>
        public static Bitmap GetGrabbedVideoFrame() {
            if (actInstance == null) { return null; }
            // Polls 50 times at 20 ms, giving at most about one second, and stops as soon as at
            // least one frame has arrived.
            for (int i = 0; i < 50 && aCount1 < 1; i++) { System.Threading.Thread.Sleep(20); }
            return actInstance.GetGrabbedFrame();
        }
        public Bitmap GetGrabbedFrame() {
            Bitmap grabbedBitmap = null;
            // The clone is taken under the lock so that Video_NewFrame can dispose its previous
            // bitmap without invalidating the copy handed out here.
            lock (aBMPLock) {
                try {
                    if (actGrabbedBitmap != null) {
                        grabbedBitmap = (Bitmap)actGrabbedBitmap.Clone();
                    }
                } catch (System.Exception) {
                    grabbedBitmap = null;
                    readError = true;
                }
            }
            // readError is static, so an error raised by an earlier call also makes this call
            // return null.
            if (readError == true) {
                return null;
            } else {
                return ResizeFlipBitmap(ref grabbedBitmap);
            }
        }
        /// <summary>
        /// Only frames narrower than captureSize are resized, to both its width and its height. For
        /// example, a 640×480 frame with a captureSize of 1280×720 becomes 1280×720. The input is
        /// disposed only when a new bitmap replaced it. Mirroring happens in place on whichever
        /// bitmap is returned.
        /// </summary>
        private Bitmap ResizeFlipBitmap(ref Bitmap aBitmap) {
            Bitmap rBitmap = aBitmap;
            try {
                if (aBitmap != null) {
                    if (aBitmap.Width < CineFrameCatcher.captureSize.Width) {      // Resizes to camera res (gives errors)
                        rBitmap = resizeFilter.Apply(aBitmap);
                        aBitmap.Dispose();
                    }
                    if (flipImage == true) {
                        rBitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    }
                } else {
                    rBitmap = null;
                }
            } catch (Exception) { rBitmap = null; readError = true; }
            return rBitmap;
        }
        /// <summary>
        /// The event frame belongs to the video source and is only valid inside the handler, so a
        /// clone is kept instead, swapped under the readers' lock and the previous one released.
        /// </summary>
        private void Video_NewFrame(object sender, NewFrameEventArgs eventArgs) {
            Bitmap bitmap = eventArgs.Frame;
            try {
                lock (aBMPLock) {
                    Bitmap previousBitmap = actGrabbedBitmap;
                    // A fresh clone replaces the stored frame before the old one is disposed, all
                    // inside the lock, so a reader never clones a disposed bitmap.
                    actGrabbedBitmap = (Bitmap)bitmap.Clone();
                    if (previousBitmap != null) {
                        previousBitmap.Dispose();
                    }
                }
                aCount1++;
            } catch (Exception) {
                // Readers then receive null until a later frame is stored successfully.
                actGrabbedBitmap = null;
            }
        }
    }
}
