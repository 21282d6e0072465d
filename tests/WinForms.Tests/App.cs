using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SampleAppCommon;
using WinFSampleApp;
using WinFSampleApp.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinForms.Tests
{
    /// <summary>
    /// Starts the program as a user does, with -f and config.xml in its own folder (the current directory),
    /// on a thread of its own, and reaches its controls by name.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly string Folder;
        public MainWindow Window;
        private readonly string previousDirectory;
        private readonly Thread thread;
        private readonly long logStart;
        /// <summary>
        /// Field initializers run before the constructor starts the program, so a window left by an
        /// earlier test is never taken for this one.
        /// </summary>
        private readonly System.Collections.Generic.List<Form> earlier = OpenForms();

        static App()
        {
            // Mono's file dialog falls back to the desktop folder when the folder it remembers is gone
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
        }

        public App(Action<string> prepare = null)
        {
            // Each instance gets a fresh folder, so files from one test never reach another.
            Folder = Path.Combine(Path.GetTempPath(), "winforms-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var file in new[] { "config.xml", "ReferenceTemplate.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Folder, file));
            // Prepare gets the path of the copied config.xml and runs before the program starts,
            // so its changes are read at startup.
            if (prepare != null) prepare(Path.Combine(Folder, "config.xml"));
            previousDirectory = Environment.CurrentDirectory;
            // The program reads its files from the current directory; Dispose restores the
            // previous one.
            Environment.CurrentDirectory = Folder;
            // The log sits in the base directory and outlives each run; its length now is where
            // this run's lines begin.
            logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;

            var args = new[] { "-f", Path.Combine(Folder, "config.xml") };
            thread = new Thread(() => typeof(MainWindow).Assembly.EntryPoint.Invoke(null, new object[] { args }));
            // WinForms needs a single-threaded apartment for its windows and dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if the program hangs.
            thread.IsBackground = true;
            thread.Start();
            // the window belongs to its thread once InvokeRequired answers so (a moment after its handle exists)
            WaitFor(() => (Window = OpenForms().OfType<MainWindow>().FirstOrDefault(w => !earlier.Contains(w))) != null && Window.InvokeRequired && Ui(() => Window.Text.EndsWith(" bit")));
            Assert.NotNull(Window);
        }

        /// <summary>
        /// The open windows, read while the program's thread may open others.
        /// </summary>
        private static System.Collections.Generic.List<Form> OpenForms()
        {
            // Enumerating Application.OpenForms throws InvalidOperationException when another
            // thread opens or closes a form meanwhile, so the read is repeated until it succeeds.
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToList();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        public static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleApp.log"); }
        }

        /// <summary>
        /// The log lines written since the program started.
        /// </summary>
        public string Log
        {
            get
            {
                // Sharing read and write lets the file be read while the program still has it open
                // for writing.
                using (var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(logStart, SeekOrigin.Begin);
                    return new StreamReader(stream).ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Runs a function on the window's thread; fails if the window does not answer within 10 s.
        /// </summary>
        public T Ui<T>(Func<T> function)
        {
            // On the window's own thread the function runs directly, because waiting on an invoke
            // from that thread would block itself.
            if (!Window.InvokeRequired) return function();
            // BeginInvoke with a bounded wait, rather than Invoke, makes a hung window fail the
            // test instead of hanging it.
            var call = Window.BeginInvoke(function);
            Assert.True(call.AsyncWaitHandle.WaitOne(10000), "the window does not answer");
            return (T)Window.EndInvoke(call);
        }

        public void Ui(Action action)
        {
            Ui(() => { action(); return true; });
        }

        /// <summary>
        /// Runs an action on the window's thread without waiting for it (for actions that open a modal window).
        /// </summary>
        public void Post(Action action)
        {
            // A modal window opened here would block Ui until it closes, so nothing waits for the
            // action.
            Window.BeginInvoke(action);
        }

        public T Find<T>(string name, Control root = null) where T : Control
        {
            // The search goes depth first and returns the first control with the name, or null
            // when none matches.
            return Ui(() => Descendants(root ?? Window).OfType<T>().FirstOrDefault(c => c.Name == name));
        }

        /// <summary>
        /// Gets the text of a control.
        /// </summary>
        public string Text(string name, Control root = null)
        {
            var control = Find<Control>(name, root);
            return Ui(() => control.Text);
        }

        public T View<T>(Func<T, bool> match = null) where T : Control
        {
            return Ui(() => Descendants(Window).OfType<T>().FirstOrDefault(v => match == null || match(v)));
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child)) yield return grandChild;
            }
        }

        /// <summary>
        /// Gets an open window other than the main window by its title.
        /// </summary>
        public Form OpenWindow(string title)
        {
            // Only visible windows count, so a closed dialog with the same title is skipped.
            return Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible));
        }

        /// <summary>
        /// Sets a text and leaves the control, as a user who types and tabs on does.
        /// </summary>
        public void Type(Control control, string text)
        {
            Ui(() =>
            {
                var number = control as NumericUpDown;
                // Setting Value throws ArgumentOutOfRangeException outside Minimum and Maximum,
                // and decimal.Parse throws on text that is not a number.
                if (number != null) number.Value = decimal.Parse(text);
                else control.Text = text;
                // OnLeave is protected, so it is reached by reflection; the Leave handlers then
                // run as they do when focus moves on.
                typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            });
        }

        public void Click(Control button)
        {
            Ui(() => ((Button)button).PerformClick());
        }

        /// <summary>
        /// Gets the channel view, with the channel tab and one of its feature tabs selected.
        /// </summary>
        public ChannelView Channel(string featureTab = null)
        {
            var view = View<ChannelView>();
            Ui(() =>
            {
                var main = Find<TabControl>("tabCntrlMain");
                main.SelectedTab = main.TabPages.Cast<TabPage>().First(p => p.Text == "Channel 1");
                var tabs = Find<TabControl>("tabChannel", view);
                if (featureTab != null) tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p.Text == featureTab);
            });
            return view;
        }

        /// <summary>
        /// Gets the view of a storage, streamer or grabber by the feature's name.
        /// </summary>
        public T Feature<T>(string name) where T : Control, IFeatureObjectView
        {
            return View<T>(v => v.FeatureObject.Name == name);
        }

        /// <summary>
        /// Waits until a control shows a text.
        /// </summary>
        public bool WaitText(string name, Control root, Func<string, bool> condition, int milliseconds = 10000)
        {
            return WaitFor(() => condition(Text(name, root)), milliseconds);
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            // The condition is polled every 20 ms; 10000 ms gives 500 tries, and below 20 ms only
            // the final check runs.
            for (int i = 0; i < milliseconds / 20; i++)
            {
                if (condition()) return true;
                Thread.Sleep(20);
            }
            // A condition that comes true right at the deadline still counts.
            return condition();
        }

        /// <summary>
        /// Closes the main window and waits until the program ends.
        /// </summary>
        public bool Close()
        {
            Post(() => Window.Close());
            // False means the program had not ended within 20 s.
            return thread.Join(20000);
        }

        public void Dispose()
        {
            // A program already ended by Close is not closed again.
            if (thread.IsAlive)
            {
                Post(() => Window.Close());
                thread.Join(20000);
            }
            // the program runs once per process: its window's handler of the model's static error event goes with it
            DlError.WriteErrorMessage -= (ErrorMessageEventHandler)Delegate.CreateDelegate(typeof(ErrorMessageEventHandler), Window, "WriteErrorMessage");
            Environment.CurrentDirectory = previousDirectory;
            // A folder that is still in use is left behind rather than failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
