using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C_Sharp_Application;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LightApp.Tests
{
    /// <summary>
    /// LightApp started as its README starts it: its Main on a thread of its own, in a folder that holds
    /// app.conf and ActiveProfile.xml. Controls are reached by name, on the window's thread.
    /// </summary>
    public sealed class Light : IDisposable
    {
        public const string SettingsKey = @"Software\Calvavio Multimedia\livewire test application";
        public readonly string Folder;
        public mainWindow Window;
        private readonly string previousDirectory;
        private readonly Thread thread;
        private readonly Func<Exception> failure;
        /// <summary>
        /// Captured before the program starts, so windows left by an earlier test's program are
        /// never taken for this one's.
        /// </summary>
        private readonly List<Form> earlier = OpenForms();
        /// <summary>
        /// Set on the test thread and cleared on the window's thread; Closed polls it, hence
        /// volatile.
        /// </summary>
        private volatile bool opened;

        static Light()
        {
            // each test's program has a UI thread of its own; Mono's X input method support does not bear that
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            // Mono's file dialog falls back to the desktop folder when the folder it remembers is gone
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
        }

        /// <param name="prepare">edits the files of the folder before the start</param>
        /// <param name="keepSettings">starts with the settings the last run saved</param>
        public Light(Action<string> prepare = null, bool keepSettings = false, bool wait = true)
        {
            Folder = Path.Combine(Path.GetTempPath(), "lightapp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var file in new[] { "app.conf", "ActiveProfile.xml" })
                System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Folder, file));
            if (prepare != null) prepare(Folder);
            // The registry key is shared by every run. Without keepSettings, each test starts with
            // no saved settings. A missing key is not an error here.
            if (!keepSettings) Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            previousDirectory = Environment.CurrentDirectory;
            // The program finds app.conf and ActiveProfile.xml in the current directory. This is
            // process-wide, so tests cannot run in parallel, and Dispose puts the old directory
            // back.
            Environment.CurrentDirectory = Folder;
            Exception failure = null;
            thread = new Thread(() =>
            {
                try
                {
                    typeof(mainWindow).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    // Invoke wraps what Main throws. The inner exception is kept so WaitForWindow
                    // can report the real failure.
                    failure = e.InnerException;
                }
            });
            // WinForms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A program that never quits cannot keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
            this.failure = () => failure;
            if (wait) WaitForWindow();
        }

        /// <summary>
        /// Waits until the window shows.
        /// </summary>
        public void WaitForWindow()
        {
            // Stops early if Main failed, so a crash at start is reported at once instead of after
            // the timeout.
            WaitFor(() => (Window = OpenForms().OfType<mainWindow>().FirstOrDefault(w => !earlier.Contains(w))) != null || failure() != null);
            Assert.Null(failure());
            WaitFor(() => Ui(() => Window.Visible));
        }

        /// <summary>
        /// The open windows, read while the program's thread may open others.
        /// </summary>
        public static List<Form> OpenForms()
        {
            // Enumerating Application.OpenForms throws when another thread opens or closes a form
            // meanwhile, so the read is retried.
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

        /// <summary>
        /// The program's library.
        /// </summary>
        public LivewireCSharpShell.Livewire Library
        {
            get { return (LivewireCSharpShell.Livewire)typeof(mainWindow).GetField("m_livewire", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window); }
        }

        public string File(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Runs a function on the window's thread; fails if the window does not answer within 10 s.
        /// </summary>
        public T Ui<T>(Func<T> function)
        {
            // Already on the window's thread, waiting on BeginInvoke would deadlock.
            if (!Window.InvokeRequired) return function();
            // BeginInvoke with a timeout, not Invoke, so a hung window fails the test instead of
            // hanging it.
            var call = Window.BeginInvoke(function);
            Assert.True(call.AsyncWaitHandle.WaitOne(10000), "the window does not answer");
            return (T)Window.EndInvoke(call);
        }

        public void Ui(Action action)
        {
            Ui(() => { action(); return true; });
        }

        public T Find<T>(string name) where T : Control
        {
            // Single makes a missing or duplicated name fail the test.
            return Ui(() => (T)Window.Controls.Find(name, true).Single());
        }

        public string Text(string name)
        {
            var control = Find<Control>(name);
            return Ui(() => control.Text);
        }

        public void Type(string name, string text)
        {
            var control = Find<Control>(name);
            Ui(() => control.Text = text);
        }

        /// <summary>
        /// Selects the tab of a control, as a user who goes there does.
        /// </summary>
        public Control Show(string name)
        {
            var control = Find<Control>(name);
            Ui(() =>
            {
                var tabs = Find<TabControl>("MainMenuTab");
                for (var parent = control.Parent; parent != null; parent = parent.Parent)
                    if (parent is TabPage) tabs.SelectedTab = (TabPage)parent;
            });
            return control;
        }

        public void Click(string name)
        {
            var button = (Button)Show(name);
            Ui(() => button.PerformClick());
        }

        /// <summary>
        /// Clicks a button that opens a modal window, and returns that window once it shows.
        /// </summary>
        public Form ClickToOpen(string name)
        {
            var button = (Button)Show(name);
            return Open(() => button.PerformClick());
        }

        /// <summary>
        /// Runs an action that opens a modal window, without waiting for it, and returns the window.
        /// </summary>
        public Form Open(Action action)
        {
            var before = Ui(() => Application.OpenForms.Cast<Form>().ToList());
            // Set before the action is queued. It is cleared only when the action returns, which
            // for a modal window is after the window closes.
            opened = true;
            // Not Ui: the action blocks in the modal loop, so waiting for it here would time out.
            Window.BeginInvoke((Action)(() =>
            {
                action();
                opened = false;
            }));
            Form modal = null;
            // Only a visible form that was not open before counts, so the window that opened the
            // modal is never returned.
            WaitFor(() => (modal = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible))) != null);
            return modal;
        }

        public void Check(string name, bool value)
        {
            var box = (CheckBox)Show(name);
            Ui(() => box.CheckState = value ? CheckState.Checked : CheckState.Unchecked);
        }

        /// <summary>
        /// The lines a modal window of the library lists.
        /// </summary>
        public List<string> Lines(Form page)
        {
            return Ui(() => ((ListBox)page.Controls.Find("lines", true).Single()).Items.Cast<string>().ToList());
        }

        /// <summary>
        /// The text of a message box, which it then closes.
        /// </summary>
        public string Answer(Form messageBox)
        {
            // Reads a private field of the platform's message box form by reflection, so this
            // depends on that implementation having msgbox_text.
            var text = (string)messageBox.Invoke((Func<object>)(() => messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(messageBox)));
            messageBox.Invoke((Action)(() => messageBox.AcceptButton.PerformClick()));
            Closed(messageBox);
            return text;
        }

        /// <summary>
        /// Closes a modal window of the library with its button, and waits until it is gone.
        /// </summary>
        public void Dismiss(Form page)
        {
            Ui(() => page.AcceptButton.PerformClick());
            Closed(page);
        }

        /// <summary>
        /// Waits until a modal window is gone and the action that opened it has returned.
        /// </summary>
        private void Closed(Form modal)
        {
            WaitFor(() => !modal.Visible && !opened);
        }

        /// <summary>
        /// Answers a file dialog with a file, as a user who picks its type, types its name and clicks Open,
        /// and waits until the action that opened the dialog has returned, unless told not to.
        /// </summary>
        public void Choose(Form dialog, string file, bool wait = true)
        {
            // the dialog lists its folder as it shows and again for another type: the user answers once it has
            var controls = Ui(() => Descendants(dialog).ToList());
            Thread.Sleep(1000);
            // A filter is matched by its pattern, for example "*.bmp" for logo.bmp. If no filter
            // lists the extension, the type is left as it is.
            var type = Ui(() => controls.OfType<ComboBox>().SelectMany(c => c.Items.Cast<object>()).FirstOrDefault(t => t.ToString().Contains("*" + Path.GetExtension(file))));
            if (type != null)
            {
                Ui(() => controls.OfType<ComboBox>().First(c => c.Items.Contains(type)).SelectedItem = type);
                Thread.Sleep(1000);
            }
            Ui(() =>
            {
                // The editable combo box is the file name field.
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            if (wait) Closed(dialog);
        }

        /// <summary>
        /// Sets the grab's fields and grabs; returns the stills once the library says it is done.
        /// </summary>
        public List<Bitmap> Grab(int count, int every = 0, string name = "still.bmp")
        {
            Type("grabFilenameTxt", File(name));
            Type("grabNbTxt", count.ToString());
            Type("grabEachTxt", every.ToString());
            // Cleared first, or the wait would pass on the previous grab's notification.
            Ui(() => Window.m_bGrab2NotificationDone = false);
            Click("grabBtn");
            WaitFor(() => Ui(() => Window.m_bGrab2NotificationDone));
            // The first still keeps the name; for a count of 3 and still.bmp, the files are
            // still.bmp, still_1.bmp and still_2.bmp.
            return Enumerable.Range(0, count).Select(n => Still(n == 0 ? name : Path.GetFileNameWithoutExtension(name) + "_" + n + ".bmp")).ToList();
        }

        public Bitmap Still(string name)
        {
            // Loaded from a copy in memory, because a Bitmap made from a file keeps that file
            // locked, and tests delete or rewrite still.bmp.
            return new Bitmap(new MemoryStream(System.IO.File.ReadAllBytes(File(name))));
        }

        /// <summary>
        /// Sends WM_SYSCOMMAND, as the system menu does.
        /// </summary>
        public void SystemCommand(int id)
        {
            // 0x0112 is WM_SYSCOMMAND, with the command id as wParam. WndProc is called directly
            // on the window's thread.
            Ui(() => typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Window, new object[] { Message.Create(Window.Handle, 0x0112, (IntPtr)id, IntPtr.Zero) }));
        }

        /// <summary>
        /// Waits, up to 10 s, until the condition holds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                // The condition is checked before the deadline, so one that already holds never
                // sleeps or fails.
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        private static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child)) yield return grandChild;
            }
        }

        public void Close()
        {
            // Close may run twice, from a test and then from Dispose. Once the thread has ended,
            // Join returns at once.
            if (thread.IsAlive) Window.BeginInvoke((Action)(() => Window.Close()));
            // Fails if Main does not return after its window closes.
            Assert.True(thread.Join(10000), "the program goes on after its window closed");
        }

        public void Dispose()
        {
            Close();
            Environment.CurrentDirectory = previousDirectory;
            try
            {
                // A folder whose files are still in use is left behind rather than failing the
                // test.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Keeps the user's LightApp settings, which the tests replace, and puts them back at the end.
    /// </summary>
    public sealed class SavedSettings : IDisposable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SavedSettings()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(Light.SettingsKey))
                if (key != null) foreach (var name in key.GetValueNames()) values[name] = key.GetValue(name);
        }

        public void Dispose()
        {
            // Only the key's own values are put back. With none saved, the key stays deleted.
            Registry.CurrentUser.DeleteSubKeyTree(Light.SettingsKey, false);
            if (values.Count == 0) return;
            using (var key = Registry.CurrentUser.CreateSubKey(Light.SettingsKey))
                foreach (var value in values) key.SetValue(value.Key, value.Value);
        }
    }

    /// <summary>
    /// One SavedSettings for the whole collection: created before its first test and disposed after
    /// its last.
    /// </summary>
    [CollectionDefinition("LightApp")]
    public class LightAppCollection : ICollectionFixture<SavedSettings>
    {
    }
}
