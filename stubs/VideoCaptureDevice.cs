// Stand-in for the capture library's Accord.Video and Accord.Video.DirectShow (not served by any registry here):
// a camera device. It lists one video input device; once started, it sends the image files (jpg/png/bmp) of the
// folder named by the environment variable CFC_CAMERA_FRAMES, sorted by name and repeating, each scaled to the
// chosen resolution as a 24bpp Bitmap, through NewFrame on a thread of its own at about 12 frames a second.
// Without such a folder or images it sends plain grey frames (a camera that shows nothing).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace Accord.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        // Belongs to the device: valid only while the handler runs.
        public Bitmap Frame { get; }
    }
}

namespace Accord.Video.DirectShow
{
    public enum FilterCategory
    {
        VideoInputDevice
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; }
        public string MonikerString { get; }
    }

    public class FilterInfoCollection
    {
        private readonly List<FilterInfo> filters = new List<FilterInfo>();

        public FilterInfoCollection(FilterCategory category)
        {
            if (category == FilterCategory.VideoInputDevice)
                filters.Add(new FilterInfo(VideoCaptureDevice.DeviceName, VideoCaptureDevice.DeviceMoniker));
        }

        public int Count => filters.Count;

        public FilterInfo this[int index] => filters[index];
    }

    public class VideoCapabilities
    {
        public VideoCapabilities(Size frameSize)
        {
            FrameSize = frameSize;
        }

        public Size FrameSize { get; }
    }

    public class VideoCaptureDevice
    {
        internal const string DeviceName = "Stand-in camera";
        internal const string DeviceMoniker = @"@device:stand-in\camera";
        private const int FrameInterval = 80; // ms, about 12 frames a second

        private Thread thread;
        private volatile bool stopRequested;

        public VideoCaptureDevice(string deviceMoniker)
        {
            VideoCapabilities = new[]
            {
                new VideoCapabilities(new Size(640, 480)),
                new VideoCapabilities(new Size(800, 600)),
                new VideoCapabilities(new Size(1024, 768)),
                new VideoCapabilities(new Size(1280, 960)),
            };
            VideoResolution = VideoCapabilities[VideoCapabilities.Length - 1];
        }

        public event NewFrameEventHandler NewFrame;

        public VideoCapabilities[] VideoCapabilities { get; }

        public VideoCapabilities VideoResolution { get; set; }

        public bool IsRunning => thread != null && thread.IsAlive;

        public void Start()
        {
            if (IsRunning)
                return;
            stopRequested = false;
            thread = new Thread(Run) { IsBackground = true, Name = "Stand-in camera" };
            thread.Start();
        }

        public void SignalToStop()
        {
            stopRequested = true;
        }

        public void WaitForStop()
        {
            Thread t = thread;
            if (t != null && t != Thread.CurrentThread)
                t.Join();
        }

        public void Stop()
        {
            SignalToStop();
            WaitForStop();
        }

        private void Run()
        {
            Size size = VideoResolution.FrameSize;
            List<string> files = ImageFiles(Environment.GetEnvironmentVariable("CFC_CAMERA_FRAMES"));
            int next = 0;
            while (!stopRequested)
            {
                DateTime due = DateTime.Now.AddMilliseconds(FrameInterval);
                Bitmap frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(frame))
                {
                    if (files.Count == 0)
                    {
                        g.Clear(Color.Gray);
                    }
                    else
                    {
                        using (Image image = Image.FromFile(files[next]))
                            g.DrawImage(image, 0, 0, size.Width, size.Height);
                        next = (next + 1) % files.Count;
                    }
                }
                NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                frame.Dispose();

                int wait = (int)(due - DateTime.Now).TotalMilliseconds;
                if (wait > 0)
                    Thread.Sleep(wait);
            }
        }

        private static List<string> ImageFiles(string folder)
        {
            List<string> files = new List<string>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return files;
            foreach (string file in Directory.GetFiles(folder))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".bmp")
                    files.Add(file);
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }
    }
}
