// Stand-in for the vendor's LiveWire SDK (LivewireCSharpShell.Livewire): the library that drives the capture
// card, with the members LightApp calls. initialize reads the profile, an XML file of its own plain form:
//   <Profile Width="720" Height="480" FrameRate="30" AudioLeft="8192" AudioRight="4096">
//     <Component Name="Device"> <Parameter Name="Board Id" Value="0x2A" Event="0x20000"/> </Component>
//     <Branch Name="Capture" Components="Storage, Audio Storage"/>
//   </Profile>
// Parameters (ints, decimal or 0x hex) keep the values written; a parameter with an Event code sends the
// device event code|value when events are advised and when it is written. Branches keep their state. A
// started branch creates a file at the path set on each of its components, a new one on split and at each
// segment of a timed capture, which ends by itself; grab2 writes the stills (the input's picture with its
// OSD) every interval seconds, then ends. A branch started with a notification token calls that subscriber
// with the value given when it ends. While initialized the device sends, every 100 ms, the input timecode,
// the audio levels of the profile and the timecode of each running recording. Every call is written to the
// event log that the advised sink hears. Callbacks come on the thread that advised or registered, through
// its message loop and a window of the library's on that thread. The preview window shows colour bars, the input timecode and the running OSD layers.
// settings and show_debugPropertyPage open plain modal windows. No hardware is driven.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using LiveWireLib;

namespace LivewireCSharpShell
{
    /// <summary>
    /// The library, over one device.
    /// </summary>
    public class Livewire
    {
        private const int LogEntry = 0;
        private const int GenEventLog = 6;
        private const int TickMs = 100;

        private class Component
        {
            public string Name;
            public Dictionary<string, int> Parameters = new Dictionary<string, int>();
            public Dictionary<string, int> Events = new Dictionary<string, int>();
            public string Path;
            public Osd Osd;
        }

        private class Branch
        {
            public string Name;
            public List<Component> Components;
            public VIT_BRANCH_STATE State;
            public int Segments, Duration, Images, Interval, Token, Value;
            public int Segment, File, Written;
            public double Elapsed;
        }

        private class Subscriber
        {
            public IBaseSubscriber Target;
            public Control Window;
        }

        [ThreadStatic]
        private static Control callbackWindow;
        private readonly object sync = new object();
        private readonly List<string> log = new List<string>();
        private Dictionary<string, Component> components;
        private Dictionary<string, Branch> branches;
        private Dictionary<int, Subscriber> subscribers;
        private int nextToken;
        private int width, height, frameRate, audioLeft, audioRight;
        private double inputTime;
        private System.Threading.Timer clock;
        private IEventLogNotifyRemote sink;
        private Control sinkThread;
        private Control previewWindow;
        private Component previewComponent;

        public bool initialize(string xmlProfilePath)
        {
            try
            {
                var profile = XElement.Load(xmlProfilePath);
                var found = new Dictionary<string, Component>();
                foreach (var element in profile.Elements("Component"))
                {
                    var component = new Component { Name = (string)element.Attribute("Name") };
                    foreach (var parameter in element.Elements("Parameter"))
                    {
                        component.Parameters[(string)parameter.Attribute("Name")] = Number((string)parameter.Attribute("Value") ?? "0");
                        if (parameter.Attribute("Event") != null)
                            component.Events[(string)parameter.Attribute("Name")] = Number((string)parameter.Attribute("Event"));
                    }
                    found.Add(component.Name, component);
                }
                var paths = profile.Elements("Branch").ToDictionary(e => (string)e.Attribute("Name"), e => new Branch
                {
                    Name = (string)e.Attribute("Name"),
                    Components = ((string)e.Attribute("Components") ?? "").Split(',').Select(n => n.Trim()).Where(n => n != "").Select(n => found[n]).ToList()
                });
                lock (sync)
                {
                    components = found;
                    branches = paths;
                    subscribers = new Dictionary<int, Subscriber>();
                    nextToken = 1;
                    width = Number((string)profile.Attribute("Width") ?? "720");
                    height = Number((string)profile.Attribute("Height") ?? "480");
                    frameRate = Number((string)profile.Attribute("FrameRate") ?? "30");
                    audioLeft = Number((string)profile.Attribute("AudioLeft") ?? "0");
                    audioRight = Number((string)profile.Attribute("AudioRight") ?? "0");
                    inputTime = 0;
                    clock = new System.Threading.Timer(Tick, null, TickMs, TickMs);
                }
                Log("initialized with " + xmlProfilePath);
                return true;
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is FormatException || e is KeyNotFoundException || e is ArgumentException || e is UnauthorizedAccessException)
            {
                Log("cannot initialize with " + xmlProfilePath + ": " + e.Message);
                return false;
            }
        }

        public bool isInitialized()
        {
            lock (sync) return components != null;
        }

        public void uninitialize(object reserved)
        {
            lock (sync)
            {
                if (clock != null) clock.Dispose();
                clock = null;
                components = null;
                branches = null;
                subscribers = null;
                previewComponent = null;
            }
            Log("uninitialized");
        }

        public void advise(IEventLogNotifyRemote sink)
        {
            lock (sync)
            {
                this.sink = sink;
                sinkThread = ThisThread();
                foreach (var component in Components())
                    foreach (var e in component.Events) Send(GenEventLog, e.Value | component.Parameters[e.Key], component.Name + "\\" + e.Key);
            }
        }

        public void unadvise(IEventLogNotifyRemote sink)
        {
            lock (sync)
            {
                if (this.sink == sink) this.sink = null;
            }
        }

        public int register_notification(IBaseSubscriber subscriber)
        {
            lock (sync)
            {
                Map();
                subscribers[nextToken] = new Subscriber { Target = subscriber, Window = ThisThread() };
                return nextToken++;
            }
        }

        public void unregister_notification(int token)
        {
            lock (sync)
            {
                Map();
                subscribers.Remove(token);
            }
        }

        public int get_parameterValue(string component, string parameter)
        {
            lock (sync)
            {
                int value;
                if (!Find(component).Parameters.TryGetValue(parameter, out value))
                    throw new ArgumentException("no parameter " + parameter + " in " + component);
                return value;
            }
        }

        public void set_parameter(string component, string parameter, int value)
        {
            lock (sync)
            {
                var found = Find(component);
                get_parameterValue(component, parameter);
                found.Parameters[parameter] = value;
                Log(component + "\\" + parameter + " = " + value);
                if (found.Events.ContainsKey(parameter)) Send(GenEventLog, found.Events[parameter] | value, component + "\\" + parameter);
            }
        }

        public bool is_component(string name)
        {
            lock (sync) return components != null && components.ContainsKey(name);
        }

        public VIT_BRANCH_STATE get_branchState(string branch)
        {
            lock (sync)
            {
                Branch found;
                return branches != null && branches.TryGetValue(branch, out found) ? found.State : VIT_BRANCH_STATE.VBS_BAD;
            }
        }

        public void start(string branch)
        {
            start(new[] { branch }, 0, 0, 0, 0);
        }

        public void start(string branch, int segments, int durationSec, int notifToken, int notifValue)
        {
            start(new[] { branch }, segments, durationSec, notifToken, notifValue);
        }

        /// <summary>
        /// Starts the idle branches; with a duration, each records that many seconds a segment, segments times.
        /// </summary>
        public void start(string[] branches, int segments, int duration, int notifToken, int notifValue)
        {
            lock (sync)
            {
                foreach (var name in branches)
                {
                    var branch = Named(name);
                    if (branch.State != VIT_BRANCH_STATE.VIT_BRANCH_IDLE)
                    {
                        Log(name + ": already " + branch.State);
                        continue;
                    }
                    branch.Segments = segments;
                    branch.Duration = duration;
                    branch.Images = 0;
                    Run(branch, notifToken, notifValue);
                    WriteFiles(branch);
                }
            }
        }

        /// <summary>
        /// Grabs count stills on each branch, interval seconds apart.
        /// </summary>
        public void grab2(string[] branches, int count, int interval, int notifToken, int notifValue)
        {
            lock (sync)
            {
                foreach (var name in branches)
                {
                    var branch = Idle(name);
                    branch.Images = Math.Max(count, 1);
                    branch.Interval = Math.Max(interval, 0);
                    Run(branch, notifToken, notifValue);
                    Advance(branch);
                }
            }
        }

        public void stop(string branch)
        {
            lock (sync)
            {
                var found = Named(branch);
                if (found.State != VIT_BRANCH_STATE.VIT_BRANCH_IDLE) End(found, "stopped");
            }
        }

        public void pause(string branch)
        {
            Change(branch, VIT_BRANCH_STATE.VIT_BRANCH_RUNNING, VIT_BRANCH_STATE.VIT_BRANCH_PAUSED, "paused");
        }

        public void resume(string branch)
        {
            Change(branch, VIT_BRANCH_STATE.VIT_BRANCH_PAUSED, VIT_BRANCH_STATE.VIT_BRANCH_RUNNING, "resumed");
        }

        public void split(string branch)
        {
            lock (sync)
            {
                var found = Named(branch);
                if (found.State == VIT_BRANCH_STATE.VIT_BRANCH_IDLE) throw new InvalidOperationException(branch + " is not running");
                found.File++;
                Log(branch + ": split");
                WriteFiles(found);
            }
        }

        public void set_path(string component, string path)
        {
            lock (sync) Find(component).Path = path;
            Log(component + ": path " + path);
        }

        public void set_previewWindow(string component, IntPtr hwnd)
        {
            lock (sync)
            {
                previewComponent = Find(component);
                if (previewWindow != null) previewWindow.Paint -= PaintPreview;
                previewWindow = Control.FromHandle(hwnd);
                if (previewWindow != null) previewWindow.Paint += PaintPreview;
            }
            Log(component + ": preview window " + hwnd);
        }

        /// <summary>
        /// Modal page of the profile: components with their parameters, branches with their state.
        /// </summary>
        public void settings(IntPtr hwndParent)
        {
            var lines = new List<string>();
            lock (sync)
            {
                foreach (var component in Components())
                {
                    lines.Add(component.Name + (component.Path != null ? "  (path " + component.Path + ")" : ""));
                    lines.AddRange(component.Parameters.Select(p => "    " + p.Key + " = " + p.Value));
                    if (component.Osd != null) lines.AddRange(component.Osd.Shown.Select(s => "    OSD shows " + s));
                }
                lines.AddRange(branches.Values.Select(b => "Branch " + b.Name + ": " + b.State + " (" + string.Join(", ", b.Components.Select(c => c.Name)) + ")"));
            }
            using (var page = new PageWindow("LiveWire properties", lines, null)) page.ShowDialog(Control.FromHandle(hwndParent));
        }

        /// <summary>
        /// Modal debug page: the event log, and a field that sends a device event (hex code) to the sink.
        /// </summary>
        public void show_debugPropertyPage(IntPtr hwndParent)
        {
            List<string> lines;
            lock (sync) lines = new List<string>(log);
            Action<int> send = code => { lock (sync) Send(GenEventLog, code, "device event"); };
            using (var page = new PageWindow("LiveWire debug", lines, send)) page.ShowDialog(Control.FromHandle(hwndParent));
        }

        public IOsdControlRemote get_OsdControlInterface(string name)
        {
            lock (sync) return OsdOf(name);
        }

        public void load_osdText(string component, string text, int x, int y, string fontName, int fontSize, int mode, int txtColor, int txtAlpha, int bgdColor, int bgdAlpha)
        {
            OsdOf(component).LoadText(text, x, y, fontName, fontSize, mode, txtColor, txtAlpha, bgdColor, bgdAlpha);
        }

        public void load_osdImage(string component, string file, int x, int y, int alpha)
        {
            OsdOf(component).LoadImage(file, x, y, alpha);
        }

        public void update_osd(string component)
        {
            OsdOf(component).Update();
        }

        public void update_osd(string component, int offsetX, int offsetY)
        {
            OsdOf(component).Update(offsetX, offsetY);
        }

        public void flush_osd(string component)
        {
            OsdOf(component).Flush();
        }

        public void panscan_osd(string component, int x, int y)
        {
            OsdOf(component).Panscan(x, y);
        }

        private Dictionary<string, Component> Map()
        {
            if (components == null) throw new InvalidOperationException("not initialized");
            return components;
        }

        private IEnumerable<Component> Components()
        {
            return Map().Values;
        }

        private Component Find(string name)
        {
            Component found;
            if (!Map().TryGetValue(name ?? "", out found)) throw new ArgumentException("no component " + name);
            return found;
        }

        private Osd OsdOf(string component)
        {
            lock (sync)
            {
                var found = Find(component);
                return found.Osd ?? (found.Osd = new Osd(component, Log));
            }
        }

        private Branch Named(string name)
        {
            Map();
            Branch found;
            if (!branches.TryGetValue(name ?? "", out found)) throw new ArgumentException("no branch " + name);
            return found;
        }

        private Branch Idle(string name)
        {
            var branch = Named(name);
            if (branch.State != VIT_BRANCH_STATE.VIT_BRANCH_IDLE) throw new InvalidOperationException(name + " is not idle");
            return branch;
        }

        private void Run(Branch branch, int token, int value)
        {
            branch.Token = token;
            branch.Value = value;
            branch.Segment = branch.File = branch.Written = 0;
            branch.Elapsed = 0;
            branch.State = VIT_BRANCH_STATE.VIT_BRANCH_RUNNING;
            Log(branch.Name + ": started");
        }

        private void Change(string branch, VIT_BRANCH_STATE from, VIT_BRANCH_STATE to, string what)
        {
            lock (sync)
            {
                var found = Named(branch);
                if (found.State != from) throw new InvalidOperationException(branch + " is " + found.State);
                found.State = to;
                Log(branch + ": " + what);
            }
        }

        /// <summary>
        /// Ends a branch and tells its subscriber.
        /// </summary>
        private void End(Branch branch, string how)
        {
            branch.State = VIT_BRANCH_STATE.VIT_BRANCH_IDLE;
            Log(branch.Name + ": " + how);
            Subscriber subscriber;
            if (branch.Token != 0 && subscribers.TryGetValue(branch.Token, out subscriber))
            {
                int value = branch.Value;
                Post(subscriber.Window, () => subscriber.Target.Notify(value));
            }
        }

        /// <summary>
        /// Writes what is due on a running branch: the next segment or the end of a timed capture, the stills.
        /// </summary>
        private void Advance(Branch branch)
        {
            if (branch.Images > 0)
            {
                while (branch.Written < branch.Images && branch.Elapsed >= branch.Written * branch.Interval)
                    WriteStills(branch, branch.Written++);
                if (branch.Written == branch.Images) End(branch, "grab done");
            }
            else if (branch.Duration > 0)
            {
                int due = (int)(branch.Elapsed / branch.Duration);
                if (due >= Math.Max(branch.Segments, 1))
                {
                    End(branch, "capture done");
                }
                else if (due > branch.Segment)
                {
                    branch.Segment = due;
                    branch.File++;
                    WriteFiles(branch);
                }
            }
        }

        private void WriteFiles(Branch branch)
        {
            foreach (var component in branch.Components.Where(c => c.Path != null))
            {
                string file = Numbered(component.Path, branch.File);
                File.WriteAllText(file, "LiveWire stand-in recording: " + branch.Name + ", " + component.Name + ", " + width + "x" + height + " at " + frameRate + " fps\n");
                Log(branch.Name + ": writes " + file);
            }
        }

        private void WriteStills(Branch branch, int number)
        {
            foreach (var component in branch.Components.Where(c => c.Path != null))
            {
                string file = Numbered(component.Path, number);
                using (var image = new Bitmap(width, height))
                {
                    using (var g = Graphics.FromImage(image)) DrawFrame(g);
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    image.Save(file, extension == ".png" ? ImageFormat.Png : extension == ".jpg" || extension == ".jpeg" ? ImageFormat.Jpeg : ImageFormat.Bmp);
                }
                Log(branch.Name + ": wrote " + file);
            }
        }

        /// <summary>
        /// The file of a segment or still: the path itself for the first, name_n.ext for the others.
        /// </summary>
        private static string Numbered(string path, int number)
        {
            if (number == 0) return path;
            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + number + Path.GetExtension(path));
        }

        private void Tick(object state)
        {
            lock (sync)
            {
                if (components == null) return;
                inputTime += TickMs / 1000.0;
                int index = 0;
                foreach (var branch in branches.Values)
                {
                    index++;
                    if (branch.State != VIT_BRANCH_STATE.VIT_BRANCH_RUNNING) continue;
                    branch.Elapsed += TickMs / 1000.0;
                    if (branch.Images == 0 && branch.Components.Any(c => c.Path != null))
                        Send(GenEventLog, unchecked((int)0xC0000000) | TimeCode(branch.Elapsed) | index, branch.Name + " (EncoderID:" + index + ")");
                    Advance(branch);
                }
                Send(GenEventLog, unchecked((int)0xE0000000) | TimeCode(inputTime), "input timecode");
                Send(GenEventLog, 0x120000 | (audioLeft & 0xFFFF), "audio left");
                Send(GenEventLog, 0x110000 | (audioRight & 0xFFFF), "audio right");
                var window = previewWindow;
                if (window != null) Post(window, window.Invalidate);
            }
        }

        private int TimeCode(double seconds)
        {
            int frames = (int)(seconds * frameRate);
            return ((frames / (frameRate * 60)) & 0x1F) << 24 | (frames / frameRate % 60) << 16 | (frames % frameRate) << 8;
        }

        private void PaintPreview(object sender, PaintEventArgs e)
        {
            lock (sync)
            {
                if (components == null || previewComponent == null) return;
                if (!branches.Values.Any(b => b.State == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING && b.Components.Contains(previewComponent))) return;
                var size = ((Control)sender).ClientSize;
                e.Graphics.ScaleTransform((float)size.Width / width, (float)size.Height / height);
                DrawFrame(e.Graphics);
            }
        }

        /// <summary>
        /// The input's picture: colour bars with the input timecode, under the OSD layers whose branch runs.
        /// </summary>
        private void DrawFrame(Graphics g)
        {
            var bars = new[] { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue };
            for (int i = 0; i < bars.Length; i++)
                using (var brush = new SolidBrush(bars[i])) g.FillRectangle(brush, i * width / bars.Length, 0, width / bars.Length + 1, height);
            int frames = (int)(inputTime * frameRate);
            using (var font = new Font("Arial", height / 16, GraphicsUnit.Pixel))
                g.DrawString(string.Format("{0:D2}:{1:D2}:{2:D2}", frames / frameRate / 60, frames / frameRate % 60, frames % frameRate), font, Brushes.Black, 10, height - height / 8);
            foreach (var component in components.Values.Where(c => c.Osd != null))
                if (branches.Values.Any(b => b.State == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING && b.Components.Contains(component)))
                    component.Osd.Draw(g);
        }

        private void Log(string text)
        {
            lock (sync)
            {
                log.Add(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + "  " + text);
                Send(LogEntry, 0, text);
            }
        }

        /// <summary>
        /// Sends an entry to the advised sink, through the message loop of the thread that advised.
        /// </summary>
        private void Send(int type, int code, string text)
        {
            var target = sink;
            if (target == null) return;
            var entry = new VIT_EVENT_LOG_ENTRY { lType = type, hrHresult = code, wcText = (text + "\0").Select(c => (ushort)c).ToArray() };
            Post(sinkThread, () => target.Notify(ref entry));
        }

        /// <summary>
        /// Runs an action on the thread of a control, through its message loop.
        /// </summary>
        private static void Post(Control thread, Action action)
        {
            try
            {
                if (!thread.IsDisposed) thread.BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // the thread's window is gone
            }
        }

        /// <summary>
        /// A window of the calling thread, through which callbacks reach it.
        /// </summary>
        private static Control ThisThread()
        {
            if (callbackWindow == null || callbackWindow.IsDisposed)
            {
                callbackWindow = new Control();
                callbackWindow.CreateControl();
            }
            return callbackWindow;
        }

        private static int Number(string text)
        {
            text = text.Trim();
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
