using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.TestCollectionOrderer("CineFrameCatcher.Tests.ByName", "CineFrameCatcher.Tests")]
[assembly: Xunit.TestCaseOrderer("CineFrameCatcher.Tests.ByName", "CineFrameCatcher.Tests")]

namespace CineFrameCatcher.Tests
{
    /// <summary>
    /// The tests share one running program, so they run in one order, by name, wherever the
    /// checkout lies (xunit's own order follows the assembly's path).
    /// </summary>
    public class ByName : Xunit.ITestCollectionOrderer, Xunit.Sdk.ITestCaseOrderer
    {
        public IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(IEnumerable<Xunit.Abstractions.ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
        }

        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : Xunit.Abstractions.ITestCase
        {
            return testCases.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Starts the program once through Program.Main on a UI thread of its own, in a fresh work
    /// folder, and runs test code on that thread. Message boxes that the program shows are
    /// answered with OK and their texts kept; other modal dialogs go to OnDialog, and those it
    /// does not answer are closed.
    /// </summary>
    public static class Ui
    {
        // The name holds the letters "bin" (as /home/robin does); that makes no build folder. It is
        // made at once, so a test may put a link into it before the program starts.
        public static readonly string WorkDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cfc-tests-robin-" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        public static readonly string BaseDir = Path.Combine(WorkDir, "base");
        public static readonly string FramesDir = Path.Combine(WorkDir, "camera");
        public static readonly string MotorState = Environment.GetEnvironmentVariable("CFC_MOTOR_STATE") ?? "/tmp/cfc_motor_state";
        public static readonly string MotorPort = Environment.GetEnvironmentVariable("CFC_MOTOR_PORT") ?? "/dev/ttyUSB0";
        public static readonly List<string> Messages = new List<string>();
        public static Func<Form, bool> OnDialog;
        public static string[] StartArguments = { BaseDir, "en", "1" };
        private static Thread uiThread;
        private static int restarts;
        private static readonly object startLock = new object();

        public static CineFrameCatcher Main
        {
            get
            {
                lock (startLock)
                {
                    if (uiThread == null || !uiThread.IsAlive || CineFrameCatcher.actInstance.IsDisposed)
                    {
                        if (uiThread != null) { uiThread.Join(20000); }
                        Start();
                    }
                }
                return CineFrameCatcher.actInstance;
            }
        }

        private static void Start()
        {
            Directory.CreateDirectory(BaseDir);
            Directory.CreateDirectory(FramesDir);
            MakeCameraFrames(FramesDir);
            Environment.CurrentDirectory = WorkDir;
            Environment.SetEnvironmentVariable("CFC_CAMERA_FRAMES", FramesDir);
            CineFrameCatcher.actInstance = null;
            uiThread = new Thread(() => typeof(CineFrameCatcher).Assembly.EntryPoint.Invoke(null, new object[] { StartArguments }));
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!(CineFrameCatcher.actInstance != null && CineFrameCatcher.actInstance.IsHandleCreated && CineFrameCatcher.actInstance.Visible))
            {
                if (DateTime.Now > end) { throw new TimeoutException("the main window did not open"); }
                if (StartedAgain()) { return; }
                Thread.Sleep(100);
            }
            CineFrameCatcher main = CineFrameCatcher.actInstance;
            // The motor stand-in's port, as a user chooses it (the machine may list others first).
            IAsyncResult chosen = main.BeginInvoke((MethodInvoker)(() => Field<ComboBox>(main, "CbxCOMPorts").SelectedItem = MotorPort));
            while (!chosen.AsyncWaitHandle.WaitOne(200))
            {
                if (StartedAgain()) { return; }
            }
            // Dialogs are looked for through BeginInvoke, which every message loop of the window's
            // thread serves (a WinForms Timer at times stopped ticking in the camera chooser).
            var answering = new Thread(() =>
            {
                while (!main.IsDisposed)
                {
                    Thread.Sleep(100);
                    try { main.BeginInvoke((MethodInvoker)AnswerDialogs); }
                    catch (Exception) { return; }
                }
            });
            answering.IsBackground = true;
            answering.Start();
        }

        /// <summary>
        /// Mono at times fails in the first layout of the window's text boxes, and the window's
        /// thread ends (a later Invoke would hang); the program is then started once more.
        /// </summary>
        private static bool StartedAgain()
        {
            if (uiThread.IsAlive) { return false; }
            if (++restarts > 2) { throw new InvalidOperationException("the program's window thread ended at start"); }
            Start();
            return true;
        }

        /// <summary>
        /// Film frames for the camera stand-in: a dark film border on the left with a bright
        /// sprocket hole at mid-height, and picture content right of it.
        /// </summary>
        public static void MakeCameraFrames(string folder)
        {
            for (int n = 0; n < 3; n++)
            {
                using (var bmp = new Bitmap(640, 480, PixelFormat.Format24bppRgb))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(150, 140 + n * 10, 120));
                    g.FillRectangle(Brushes.Black, 0, 0, 80, 480);
                    g.FillRectangle(Brushes.White, 0, 200, 60, 80);
                    bmp.Save(Path.Combine(folder, "frame" + n + ".png"), ImageFormat.Png);
                }
            }
        }

        public static void Run(Action action)
        {
            Run<object>(() => { action(); return null; });
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            Main.Invoke((MethodInvoker)(() =>
            {
                try { result = func(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null) { throw new TargetInvocationException(error); }
            return result;
        }

        /// <summary>Lets the UI thread work until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (Run(condition)) { return true; }
                Thread.Sleep(50);
            }
            return Run(condition);
        }

        /// <summary>A private field of the object (or a static one of its type).</summary>
        public static T Field<T>(object obj, string name)
        {
            Type type = obj as Type ?? obj.GetType();
            FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (T)f.GetValue(obj is Type ? null : obj);
        }

        /// <summary>Calls a private method, e.g. an event handler that a key press would call.</summary>
        public static object Call(object obj, string name, params object[] args)
        {
            Type type = obj as Type ?? obj.GetType();
            MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(obj is Type ? null : obj, args);
        }

        public static string Message
        {
            get { return Run(() => Field<TextBox>(Main, "TbxMessages").Text); }
        }

        public static string LastBox
        {
            get { lock (Messages) { return Messages.Count > 0 ? Messages[Messages.Count - 1] : ""; } }
        }

        public static void ClearBoxes()
        {
            lock (Messages) { Messages.Clear(); }
        }

        public static Dictionary<string, string> ReadMotorState()
        {
            return File.ReadAllLines(MotorState).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        private static void AnswerDialogs()
        {
            try { AnswerOpenDialogs(); }
            catch (Exception ex) { lock (Messages) { Messages.Add(ex.ToString()); } }
        }

        private static void AnswerOpenDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || form.DialogResult != DialogResult.None) { continue; }
                if (form.GetType().Name == "MessageBoxForm")
                {
                    string text = string.Join(" ", form.GetType()
                        .GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string))
                        .Select(f => (string)f.GetValue(form)));
                    lock (Messages) { Messages.Add(text); }
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
                else if (form.Modal && (OnDialog == null || !OnDialog(form)))
                {
                    // Any other dialog (e.g. Mono's unhandled exception dialog) is kept and closed.
                    lock (Messages) { Messages.Add(form.GetType().Name + ": " + form.Text); }
                    form.Close();
                }
            }
        }
    }
}
