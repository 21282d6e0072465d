/*
 * Hosts the main window, which loads an XML configuration and builds one device per "Device"
 * entry. Each device gets a dashboard, a channel tab, input views and a preview panel, all wired
 * to this window's handlers. SetConfigurationFile swaps the configuration and calls
 * InitializeDevices, which tears down old devices through UninitializeDevice and raises Initialize
 * for each device, its inputs and its channel; teardown raises Uninitialize in the reverse order.
 * Views ask for repaints through AddControlUpdate, which queues them and arms a 100 ms timer whose
 * callback wakes a background thread to drain the queue. Devices and Previews, both keyed by
 * CLSID, are the shared state that layout, event and teardown code look up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SampleAppCommon;
using WinFSampleApp.Controls;
using DL = dlCsharpShell;
using Timer = System.Threading.Timer;

namespace WinFSampleApp
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Upper bound on devices taken from the configuration: 8 in a 32-bit process, where
        /// IntPtr.Size is 4, and 16 in a 64-bit one. InitializeDevices stops accepting devices at
        /// this count, while SetConfigurationFile only warns when a file defines more.
        /// </summary>
        private int MAX_BOARD_SUPPORT = IntPtr.Size * 8 == 32 ? 8 : 16;

        /// <summary>
        /// Shown by the constructor before the form is built and hidden in MainWindow_Shown once
        /// the window is on screen.
        /// </summary>
        private readonly Splash splash;

        /// <summary>
        /// Devices currently in use, keyed by CLSID; a second device with the same CLSID is
        /// rejected in InitializeDevices. The channel and input handlers return early when a device
        /// is missing from this map, so UninitializeDevice removes the entry only after those
        /// handlers have run.
        /// </summary>
        private readonly Dictionary<string, IDevice> Devices;

        /// <summary>
        /// Preview panel per device, keyed by the same CLSID; each panel's Tag holds that CLSID so
        /// layout and mouse handlers can map a panel back to its device.
        /// </summary>
        private readonly Dictionary<string, Panel> Previews;

        /// <summary>
        /// Parsed configuration. It is replaced only after a new file loads and defines at least
        /// one device, so a failed load leaves the previous configuration and devices in place.
        /// </summary>
        private Xmlconfig config;

        /// <summary>
        /// Read from the loaded configuration on every access, so it can only be used once config
        /// is set.
        /// </summary>
        private string DlEnvironment { get { return config.Settings["DorsaListaEnvironment"].Value; } }

        private string RefFileTemplate { get { return config.Settings["ReferenceFileTemplate"].Value; } }

        /// <summary>
        /// Set true by the updater thread itself when it starts, and cleared by StopUIUpdater; the
        /// thread's loop exits once it is false.
        /// </summary>
        private bool uiUpdaterActive;

        /// <summary>
        /// False while a configuration is being applied. During that time delayUpdateTimer_callback
        /// ignores queued updates, and after a failed load MainWindow_Load skips restoring the
        /// window geometry and starting the updater.
        /// </summary>
        private bool isAppInitialized;
        /// <summary>
        /// Each of these flags is true only while its external page runs; together they gate the
        /// Browse button and cancel window closing.
        /// </summary>
        private bool isPropertyPageShowing;
        private bool isOSDMenuShowing;
        /// <summary>
        /// CLSID of the device whose OSD menu is open, or empty; pnlRenderSurface_MouseDown
        /// forwards clicks only from that device's panel.
        /// </summary>
        private string clsidOSDMenuDevice;
        private bool isUpgradePageShowing;

        /// <summary>
        /// Views waiting to repaint, in request order and without duplicates. The list is shared
        /// between the UI thread, the timer path and the updater thread, so every change to it is
        /// made under a lock on the list.
        /// </summary>
        private readonly List<IUpdateView> uiUpdateViews;

        /// <summary>
        /// Auto-reset signal that wakes the updater thread for one pass over the queue; set by the
        /// timer callback and by StopUIUpdater.
        /// </summary>
        private readonly AutoResetEvent uiStartUpdate;

        private Thread uiUpdaterThread;

        /// <summary>
        /// Checked in EventNotify so that a new authorization thread is not started while this one
        /// is alive.
        /// </summary>
        private Thread rtmpAuthorizationThread;

        /// <summary>
        /// One-shot timer that batches repaint requests: each request re-arms it for 100 ms, so a
        /// burst of requests produces a single wake-up.
        /// </summary>
        private readonly Timer delayUpdateTimer;

        /// <summary>
        /// Builds the window and its empty state. Library error messages, which may come from other
        /// threads, are routed to WriteErrorMessage, which marshals them onto the UI thread.
        /// </summary>
        public MainWindow()
        {
            splash = new Splash();
            splash.Show();
            // Pumping messages here lets the splash paint before the slower form construction
            // below.
            Application.DoEvents();

            InitializeComponent();
            isAppInitialized = false;
            
            // set logger event handler to error observe
            DlError.WriteErrorMessage += new ErrorMessageEventHandler(WriteErrorMessage);

            Devices = new Dictionary<string, IDevice>();
            Previews = new Dictionary<string, Panel>();

            uiUpdateViews = new List<IUpdateView>();
            uiStartUpdate = new AutoResetEvent(false);
            delayUpdateTimer = new Timer(new TimerCallback(delayUpdateTimer_callback));
            // Due time and period are both infinite, so the callback cannot run until
            // AddControlUpdate sets a due time.
            delayUpdateTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Loads a configuration file and rebuilds all devices from it. The file is parsed and its
        /// device count checked into a local first. Any exception there, including the one thrown
        /// for zero devices, is traced, and the method returns with the old configuration and
        /// devices untouched. More than MAX_BOARD_SUPPORT devices only causes warnings, and
        /// InitializeDevices later drops the extra ones. The finally block restores the cursor even
        /// when a later step throws.
        /// </summary>
        private void SetConfigurationFile(string fileName)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Xmlconfig newConfig;
                try
                {
                    newConfig = new Xmlconfig(fileName, false, "doc", false) { CommitOnUnload = true };
                    int devCount = newConfig.Settings.GetNamedChildrenCount("Device");
                    if (devCount == 0)
                    {
                        // Thrown only to reach the catch below, which traces the message and
                        // abandons the switch.
                        throw new Exception(String.Format("No devices defined in configuration file '{0}'", fileName));
                    }
                    if (devCount > MAX_BOARD_SUPPORT)
                    {
                        TraceClient.TraceHelper.Warning(String.Format("Configuration file '{0}'", fileName));
                        TraceClient.TraceHelper.Warning(String.Format("Configuration file contains definition for {0} devices.", devCount));
                        TraceClient.TraceHelper.Warning(String.Format("Only first {0} devices will be used.", MAX_BOARD_SUPPORT));
                    }
                }
                catch (Exception e)
                {
                    TraceClient.TraceHelper.Error( e.Message );
                    return;
                }
                // Marks the window as not ready while devices are rebuilt, so the update timer
                // callback does not wake the updater thread in the meantime.
                isAppInitialized = false;

                // show filename as name only if it located in the same folder as executable
                if ((Path.GetDirectoryName(fileName) ?? "") == Directory.GetCurrentDirectory())
                {
                    // The null fallback above covers a root path, for which GetDirectoryName
                    // returns null; the comparison then fails and the full name is kept.
                    fileName = Path.GetFileName(fileName);
                }
                Program.AppConfigFile = fileName;
                edtAppConfigFile.Text = Program.AppConfigFile;

                // The new configuration is installed before InitializeDevices, because that method
                // and the DlEnvironment and RefFileTemplate properties read from config.
                config = newConfig;
                InitializeDevices();
                
                // Asks each device's views to repaint and its inputs to repeat their last event,
                // so the newly built views show the current state.
                foreach (IDevice dv in Devices.Values)
                {
                    RefreshStateOfCurrentAssemblyEntities(dv);
                }

                isAppInitialized = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Tears down every existing device, then builds one Device per "Device" child, passing the
        /// device's position in Devices as an index. A device whose CLSID is already present is
        /// logged and skipped. Each other device gets a hidden preview panel under pnlPreview and
        /// an entry in both maps, until MAX_BOARD_SUPPORT is reached. Afterwards the views are
        /// created for configured devices, the bottom panel height is recomputed and everything is
        /// laid out again.
        /// </summary>
        private void InitializeDevices()
        {
            UninitializeDevices();

            Devices.Clear();
            Previews.Clear();

            // enumerate devices configured in config file
            IList<ConfigSetting> deviceSettings = config.Settings.GetNamedChildren("Device");
            // A configuration with no Device children leaves both maps empty.
            if (deviceSettings == null) return;

            bool isDevClsidDupIssueDetected = false;

            foreach (ConfigSetting dSetting in deviceSettings)
            {
                // Devices.Count is the number of devices accepted so far, so indices run 0, 1, 2
                // without gaps even when a duplicate is skipped in between.
                Device newDevice = new Device(dSetting, DlEnvironment, RefFileTemplate, Devices.Count);
                if (Devices.ContainsKey(newDevice.CLSID))
                {
                    WriteErrorMessage(String.Format("Device with CLSID='{0}' already registered. Devices with duplicate CLSID are not allowed.", newDevice.CLSID));
                    isDevClsidDupIssueDetected = true;
                    // The duplicate instance is not added to either map; only the flag records it,
                    // for the summary message.
                    newDevice.IsConfigured = false;
                    continue;
                }

                // Hidden until ResizeRenderer places it; the Tag CLSID links the panel back to its
                // device.
                Panel prevSurface = new Panel
                {
                    BackColor = Color.Blue,
                    Tag = newDevice.CLSID,
                    Visible = false
                };
                prevSurface.MouseDown += pnlRenderSurface_MouseDown;

                pnlPreview.Controls.Add(prevSurface);

                Devices[newDevice.CLSID] = newDevice;
                Previews[newDevice.CLSID] = prevSurface;

                // For example, with 9 devices in a 32-bit process only the first 8 accepted
                // devices are kept.
                if (Devices.Count >= MAX_BOARD_SUPPORT)
                {
                    break;
                }
            }

            // Only one summary is written, and the first matching case wins: duplicate CLSIDs,
            // then configuration errors, then start failures.
            if (isDevClsidDupIssueDetected)
            {
                WriteErrorMessage("Some of configured devices have identical CLSID. Devices with duplicate CLSID are not allowed.");
            }
            else if (Devices.Values.Any(p => !p.IsConfigured))
            {
                WriteErrorMessage("Some of devices have error in configuration. See trace log for details.");
            }
            else if (Devices.Values.Any(d => !d.IsInitialized))
            {
                WriteErrorMessage("Some of devices failed to start. See trace log for details.");
            }

            // Tallest channel view among the configured devices, used to size the bottom panel.
            int preview_height = 0;
            foreach (IDevice dev in Devices.Values)
            {
                // Devices with configuration errors stay in Devices but get no dashboard, channel
                // tab or input views.
                if (!dev.IsConfigured) continue;

                // The device goes first because its dashboard is created here, and
                // InputEventChanged then adds the input views into that dashboard.
                DeviceEventChanged(dev, EntityEventType.Initialize);

                foreach (IInput inp in dev.Inputs.Values)
                {
                    InputEventChanged(inp, EntityEventType.Initialize);
                }

                ChannelEventChanged(dev.Channel, EntityEventType.Initialize);
                if (dev.Channel.ChannelView != null && dev.Channel.ChannelView.Height > preview_height)
                {
                    preview_height = dev.Channel.ChannelView.Height;
                }


                // EventNotify drops notifications for a device until this is set, so events cannot
                // reach views that are still being built.
                dev.IsInitialized = true;
            }

            // For example, with a 348-pixel dashboard tab, a 400-pixel channel view and a 22-pixel
            // tab header, the bottom panel becomes max(348, 422) = 422 pixels high.
            pnlMain.Height = Math.Max(tabDashboard.Height, preview_height + tabCntrlMain.ItemSize.Height);
            ResizeControls();
            ResizeRenderer();
        }

        /// <summary>
        /// Iterates over a copy of the values, because UninitializeDevice removes entries from
        /// Devices and changing a dictionary while enumerating it throws. The final call re-runs
        /// the preview layout over the panels that remain.
        /// </summary>
        private void UninitializeDevices()
        {
            foreach (IDevice dev in Devices.Values.ToList())
            {
                UninitializeDevice(dev);
            }

            ResizeRenderer();
        }

        /// <summary>
        /// Removes one device in the reverse order of creation: first its preview panel, then the
        /// channel tab, the input views and the dashboard, and finally its engine. The channel and
        /// input handlers look the device up in Devices and do nothing if it is missing, so the
        /// Devices entry is removed only after they have run.
        /// </summary>
        private void UninitializeDevice(IDevice device)
        {
            Panel prevSurface;
            if (Previews.TryGetValue(device.CLSID, out prevSurface))
            {
                prevSurface.MouseDown -= pnlRenderSurface_MouseDown;
                Previews.Remove(device.CLSID);
                pnlPreview.Controls.Remove(prevSurface);
            }

            ChannelEventChanged(device.Channel, EntityEventType.Uninitialize);

            foreach (IInput inp in device.Inputs.Values)
            {
                InputEventChanged(inp, EntityEventType.Uninitialize);
            }

            DeviceEventChanged(device, EntityEventType.Uninitialize);

            if (Devices.ContainsKey(device.CLSID))
            {
                Devices.Remove(device.CLSID);
            }
            // The engine is destroyed only after the device's views and handlers have been
            // detached above.
            device.DestroyEngine();
            // Repaints the preview area so the space the removed panel covered is redrawn.
            pnlPreview.Refresh();
        }

        /// <summary>
        /// Can be called from any thread, including from the library's error event. Off the UI
        /// thread it posts itself with BeginInvoke and returns without waiting, so the trace entry
        /// is written later on the UI thread.
        /// </summary>
        void WriteErrorMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => WriteErrorMessage(message)));
                return;
            }
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, message);
        }

        /// <summary>
        /// Recomputes which buttons may open external pages. The Browse button is enabled only
        /// while no property page, OSD menu or upgrade page is open. Each dashboard and channel
        /// view allows the property page, and each channel view the OSD menu too, only when no
        /// property page is open and that device's assembly container is initialized.
        /// </summary>
        private void SetAvailablePropertyPageModule()
        {
            btnBrowseAppConfigFile.Enabled = !this.isPropertyPageShowing && !this.isOSDMenuShowing && !this.isUpgradePageShowing;

            // update DeviceDashboard
            pnlDevices.Controls.OfType<DeviceDashboardView>().ToList().ForEach( dv => 
                    dv.IsAvailablePropertyPageModule = (!this.isPropertyPageShowing && dv.Device.DlHelper.IsAssemblyContainerInitialized));
           
            // update ChannelView
            tabCntrlMain.TabPages.OfType<TabPage>().ToList().ForEach(
                t => t.Controls.OfType<ChannelView>().ToList().ForEach( 
                    cv => cv.IsAvailablePropertyPageModule = cv.IsAvailableOSDMenuModule = (!this.isPropertyPageShowing && cv.Channel.Device.DlHelper.IsAssemblyContainerInitialized)));
        }

        /// <summary>
        /// Same as SetAvailablePropertyPageModule except that the OSD menu flag gates the views, so
        /// an open OSD menu disables the property page and OSD buttons on every dashboard and
        /// channel view.
        /// </summary>
        private void SetAvailableOSDMenuModule()
        {
            btnBrowseAppConfigFile.Enabled = !this.isPropertyPageShowing && !this.isOSDMenuShowing && !this.isUpgradePageShowing;

            // update DeviceDashboard
            pnlDevices.Controls.OfType<DeviceDashboardView>().ToList().ForEach(dv =>
                   dv.IsAvailablePropertyPageModule = (!this.isOSDMenuShowing && dv.Device.DlHelper.IsAssemblyContainerInitialized));

            // update ChannelView
            tabCntrlMain.TabPages.OfType<TabPage>().ToList().ForEach(
                t => t.Controls.OfType<ChannelView>().ToList().ForEach(
                    cv => cv.IsAvailablePropertyPageModule = cv.IsAvailableOSDMenuModule = (!this.isOSDMenuShowing && cv.Channel.Device.DlHelper.IsAssemblyContainerInitialized)));
        }

        /// <summary>
        /// Starts the background repaint thread unless one is already recorded as running. Being a
        /// background thread, it does not keep the process alive after the window closes.
        /// </summary>
        private void StartUIUpdater()
        {
            if (uiUpdaterThread != null && uiUpdaterActive) return;
            uiUpdaterThread = new Thread(ProcessUIupdate)
            {
                Priority = ThreadPriority.Normal,
                IsBackground = true
            };
            uiUpdaterThread.Start();
        }

        /// <summary>
        /// Stops the repaint thread. Clearing the flag and the queue and then setting the event
        /// lets the thread wake from WaitOne, find nothing to do and leave its loop. Join waits for
        /// that before the field is cleared. Does nothing if the thread never reported itself
        /// active.
        /// </summary>
        private void StopUIUpdater()
        {
            if (uiUpdaterThread == null || !uiUpdaterActive) return;
            // Stop UIDispacherHelper thread
            uiUpdaterActive = false;

            lock (uiUpdateViews)
            {
                uiUpdateViews.Clear();
            }

            uiStartUpdate.Set();
            uiUpdaterThread.Join();
            uiUpdaterThread = null;
        }

        /// <summary>
        /// Body of the repaint thread. It waits for uiStartUpdate, then takes views from the front
        /// of the queue one at a time under the lock. UpdateView is called outside the lock, so new
        /// requests can be queued while a view updates. The loop ends when the form is disposed or
        /// uiUpdaterActive is cleared.
        /// </summary>
        private void ProcessUIupdate()
        {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "Application UI update thread is started.");
            uiUpdaterActive = true;

            while (!IsDisposed && uiUpdaterActive)
            {
                uiStartUpdate.WaitOne();
                // The count check without a lock only decides whether to try; the check under the
                // lock below handles the queue being emptied by StopUIUpdater in between.
                while (!IsDisposed && uiUpdateViews.Count > 0)
                {
                    IUpdateView ucv;
                    lock (uiUpdateViews)
                    {
                        if (uiUpdateViews.Count == 0) break;
                        ucv = uiUpdateViews[0];
                        uiUpdateViews.RemoveAt(0);
                    }
                    ucv.UpdateView();
                }
            }
            // Requests still queued when the loop ends are dropped.
            lock (uiUpdateViews)
            {
                uiUpdateViews.Clear();
            }

            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "Application UI update thread is stopped.");
        }

        /// <summary>
        /// Lays out the preview panels in pnlPreview as a grid of equal cells that keep the video
        /// aspect ratio. On the dashboard tab every device's panel is shown at 16:9. On a channel
        /// tab only that channel's device panel is shown, at the ratio of the selected input's
        /// current width and height. Each placed panel's bounds and window handle are passed to the
        /// device's preview, so it renders into that panel.
        /// </summary>
        private void ResizeRenderer()
        {
            double imageAspectRatio = 16.0 / 9.0;

            // On a channel tab the array has a single slot, which is filled below with that
            // channel's panel.
            Panel[] previewPanels = tabCntrlMain.SelectedTab == tabDashboard
                                    ? Previews.Values.ToArray()
                                    : new Panel[1];

            if (tabCntrlMain.SelectedTab != tabDashboard)
            {
                ChannelView selectedChannelView = tabCntrlMain.SelectedTab.Controls.OfType<ChannelView>().FirstOrDefault();
                // A tab without a channel view, or whose view has no channel, leaves the panels as
                // they are.
                if (selectedChannelView == null)
                {
                    return;
                }
                IChannel channel = selectedChannelView.Channel;
                if (channel == null)
                {
                    return;
                }

                IInput input = selectedChannelView.InputView.Input;
                int w = Convert.ToInt32(input.VideoInputState.ulWidth);
                int h = Convert.ToInt32(input.VideoInputState.ulHeight);
                // When width and height are both reported as zero, 16:9 is used; otherwise
                // 1280x720 gives 1.78 and 720x576 gives 1.25.
                imageAspectRatio = (w == 0 && h == 0) ? 16.0 / 9.0 : (double)w / (double)h;

                Panel prevSurface;
                if (Previews.TryGetValue(channel.Device.CLSID, out prevSurface))
                {
                    previewPanels[0] = prevSurface;
                }
            }

            // Panels not in the array are hidden, so switching to a channel tab hides the other
            // devices' previews.
            foreach (Panel prevSurface in Previews.Values)
            {
                prevSurface.Visible = previewPanels.Contains(prevSurface);
            }

            int count = previewPanels.Length;
            if (count == 0) return;

            int rows;
            int columns;
            // Picks the smallest grid for the count: 1 gives 1x1, 2 gives 1x2, 3-4 give 2x2, 5-6
            // give 2x3, 7-9 give 3x3, 10-12 give 3x4, and more give 4x4, which covers the
            // 16-device limit.
            if (count == 1)
            {
                rows = 1;
                columns = 1;
            }
            else if (count == 2)
            {
                rows = 1;
                columns = 2;
            }
            else if (count <= 4)
            {
                rows = 2;
                columns = 2;
            }
            else if (count <= 6)
            {
                rows = 2;
                columns = 3;
            }
            else if (count <= 9)
            {
                rows = 3;
                columns = 3;
            }
            else if (count <= 12)
            {
                rows = 3;
                columns = 4;
            }
            else
            {
                rows = 4;
                columns = 4;
            }

            // The horizontal and vertical gaps are the averages of the panel's opposite margins.
            int dh = Convert.ToInt32((pnlPreview.Margin.Left + pnlPreview.Margin.Right) / 2.0);
            int dv = Convert.ToInt32((pnlPreview.Margin.Top + pnlPreview.Margin.Bottom) / 2.0);

            // Cell size leaves room for columns + 2 gaps, and integer division rounds down.
            // Example: 3 panels in a 798x439 area with 3-pixel gaps use a 2x2 grid, with cells of
            // (798 - 12) / 2 = 393 by (439 - 12) / 2 = 213.
            int totalWidth = (pnlPreview.Width - (columns + 2) * dh) / columns;
            int totalHeight = (pnlPreview.Height - (rows + 2) * dv) / rows;

            // Fits the aspect ratio into the cell, trying full width first. Continuing the example
            // at 16:9, a width of 393 needs a height of 221, which exceeds 213, so the height
            // becomes 213 and the width 213 * 16 / 9 = 378.67, rounded to 379.
            int videoWidth = totalWidth;
            int videoHeight = Convert.ToInt32(videoWidth / imageAspectRatio);
            if (videoHeight > totalHeight)
            {
                videoHeight = totalHeight;
                videoWidth = Convert.ToInt32(videoHeight * imageAspectRatio);
            }

            // Centers the grid, with gaps only between cells. In the example left0 = (798 - (3 +
            // 758)) / 2 = 18.5, which Convert.ToInt32 rounds to the even 18, and top0 = (439 - (3
            // + 426)) / 2 = 5.
            int left0 = Convert.ToInt32((pnlPreview.Width - ((columns - 1) * dh + columns * videoWidth)) / 2.0);
            int top0 = Convert.ToInt32((pnlPreview.Height - ((rows - 1) * dv + rows * videoHeight)) / 2.0);

            int r = 0;
            int c = 0;
            // Panels fill the grid row by row from the left; c wraps to 0 and r advances after
            // each full row.
            foreach (Panel prevSurface in previewPanels)
            {
                prevSurface.Visible = true;
                prevSurface.Top = top0 + r * (dv + videoHeight);
                prevSurface.Left = left0 + c * (dh + videoWidth);
                prevSurface.Width = videoWidth;
                prevSurface.Height = videoHeight;

                IDevice device;
                // A panel whose Tag CLSID has no device, or whose device has no channel, is still
                // placed but is not handed to any preview.
                if (Devices.TryGetValue(prevSurface.Tag as string ?? "", out device) && device.Channel != null)
                {
                    device.Channel.Preview.Bounds = prevSurface.Bounds;
                    device.Channel.Preview.Handle = prevSurface.Handle;
                }

                c++;
                if (c >= columns)
                {
                    r++;
                    c = 0;
                }
            }
        }

        /// <summary>
        /// Lets every device, channel and input view lay itself out, then stretches the devices
        /// group box to the dashboard height, leaving 10 pixels below it.
        /// </summary>
        private void ResizeControls()
        {
            foreach (IDevice dev in Devices.Values)
            {
                if (dev.DeviceView != null)
                {
                    dev.DeviceView.ResizeView();
                }

                if (dev.Channel != null && dev.Channel.ChannelView != null)
                {
                    dev.Channel.ChannelView.ResizeView();
                }

                foreach (IInput inp in dev.Inputs.Values)
                {
                    if (inp.InputView != null)
                    {
                        inp.InputView.ResizeView();
                    }
                }
            }

            gbDevices.Height = tabDashboard.Height - gbDevices.Top - 10;
        }

        /// <summary>
        /// Asks a device's dashboard and channel view to queue a repaint, and each input to repeat
        /// its last event, so the views show the device's current state. A null device and any
        /// missing views are skipped.
        /// </summary>
        private void RefreshStateOfCurrentAssemblyEntities(IDevice device)
        {
            if (device == null) return;

            if (device.DeviceView != null)
            {
                device.DeviceView.RaiseUpdateEvent();
            }
            if (device.Channel != null && device.Channel.ChannelView != null)
            {
                device.Channel.ChannelView.RaiseUpdateEvent();
            }
            foreach (IInput inp in device.Inputs.Values)
            {
                inp.ReRaiseLastInputEvent();
            }
        }
        /// <summary>
        /// Runs on its own thread after a stream connection failure. It expects an object[] of
        /// exactly four items: the Device, the Streamer, the seconds until the next reconnect
        /// attempt, and whether authorization is required. Any other argument ends the thread at
        /// once. The while loop makes at most one pass, and every path leaves it with break. The
        /// pass may end in a countdown message only, or it may stop the stream, ask for credentials
        /// and restart streaming with them.
        /// </summary>
        private void ProcessAuthorization(Object data)
        {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "RTMP Authorization thread is started.");

            // Compares the runtime type name in lower case, so only an object array such as {
            // device, streamer, 5, false } enters the loop.
            while (data.GetType().Name.ToLower() == "object[]")
            {
                object[] eventargs = (object[])data;
                if (eventargs.Length != 4) break;
                Device device = (Device)eventargs[0];
                Streamer streamer = (Streamer)eventargs[1];
                int seconds4nextconnect = Convert.ToInt32(eventargs[2]);
                bool authRequired = Convert.ToBoolean(eventargs[3]);

                // Check branch status, if Authorized break by condition
                DL.VIT_BRANCH_STATE state = device.DlHelper.GetBranchState(streamer.BranchName);
                if (DL.VIT_BRANCH_STATE.VIT_BS_CONNECTED == state)
                {
                    break;
                }

                var view = streamer.View as StreamView;

                // Auto-restart after seconds4nextconnect
                if (seconds4nextconnect > 0 && !authRequired && view != null)
                {
                    streamer.StateMessage = string.Format("Connection failed, try to reconnect after {0} sec", seconds4nextconnect);
                    view.UpdateView();
                    break;
                }
                
                // Stop streaming, if connection failed (no Authorization required)
                if (DL.VIT_BRANCH_STATE.VIT_BS_OFF == state || DL.VIT_BRANCH_STATE.VIT_BS_FAILURE == state)
                {
                    streamer.Stop();
                    streamer.StateMessage = authRequired ? "Authorization required." : "Connection failed.";
                    if (view != null) view.UpdateView();
                }
               
                // Empty strings are the starting values that the parameter reads below receive by
                // reference.
                object user = "";
                object pass = "";
                object url = "";

                // Request authorization, if false abort monitoring
                bool isOK = false;
                if (authRequired)
                {
                    // Get url
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAddressProperty, ref url);

                    // Get current user/password
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthUserProperty, ref user);
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthPassProperty, ref pass);
                    // the dialog belongs to the window's thread
                    var authDlg = (ConnectDialog)Invoke(new Func<ConnectDialog>(() => new ConnectDialog(url.ToString(), user.ToString(), pass.ToString())));
                    // ShowDialog runs on the UI thread through Invoke, which blocks this worker
                    // until the dialog closes; on OK the entered user and password replace the
                    // values read above.
                    if ((DialogResult)Invoke(new Func<DialogResult>(() => authDlg.ShowDialog(this))) == DialogResult.OK)
                    {
                        user = authDlg.User;
                        pass = authDlg.Password;
                        isOK = true;
                    }
                    else
                    {
                        streamer.StateMessage = "";
                        if (view != null) view.UpdateView();
                    }
                }
                if (!isOK)
                {
                    break;
                }

                // Connect
                device.DlHelper.SetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthUserProperty, user);
                device.DlHelper.SetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthPassProperty, pass);
                // The new credentials are written to the streaming component before Start, so the
                // restarted connection uses them.
                streamer.Start();

                // Streaming Started/
                break;
            }

            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "RTMP Authorization thread is stopped.");
        }

        /// <summary>
        /// Resolves a relative configuration name against the current directory and applies it. The
        /// process bit size is then appended to the title, for example " - x64 bit" in a 64-bit
        /// process. Saved window geometry is restored and the repaint thread started only when the
        /// configuration loaded.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            //Read Window options and device configuration from config file

            string configfile = Program.AppConfigFile;
            if (!Path.IsPathRooted(configfile))
            {
                configfile = Path.Combine(Directory.GetCurrentDirectory(), configfile);
            }
            SetConfigurationFile(configfile);

            // display bit depth in the window title
            Text = string.Format("{0} - x{1} bit", Text, IntPtr.Size*8);

            if (!isAppInitialized) return;

            var window_s = config.Settings["Window"];

            int top = window_s["Top"].intValue;
            int left = window_s["Left"].intValue;
            int width = window_s["Width"].intValue;
            int height = window_s["Height"].intValue;

            // Saved geometry is used only when top and left are both non-zero and the size is
            // positive, so a window saved exactly at x = 0 or y = 0 opens at the default centered
            // position. CheckWindowPosition receives all four values by reference before they are
            // applied.
            if (top != 0 && left != 0 && width > 0 && height > 0)
            {
                Helper.CheckWindowPosition(ref left, ref top, ref width, ref height);
                Size = new Size(width, height);
                SetDesktopLocation(left, top);
            }

            Application.DoEvents();
            StartUIUpdater();
        }

        /// <summary>
        /// Hides the splash once the window is on screen and lays out the views and previews for
        /// the final client size.
        /// </summary>
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            splash.Hide();
            ResizeControls();
            ResizeRenderer();
        }

        /// <summary>
        /// Cancels closing while any external page is open, showing one message per open page. The
        /// first tab, the dashboard, is selected afterwards whether or not closing was cancelled;
        /// if another tab was selected, this fires SelectedIndexChanged and the previews are laid
        /// out again.
        /// </summary>
        private void MainWindow_Closing(object sender, FormClosingEventArgs e)
        {
            if (isPropertyPageShowing)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, "Application closing: Cancel due opened Property Page window.");
                MessageBox.Show("Before exit need to close Property Page module", "Info", MessageBoxButtons.OK);
                e.Cancel = true;
            }
            if (isOSDMenuShowing)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, "Application closing: Cancel due opened OSD Menu window.");
                MessageBox.Show("Before exit need to close OSD Menu module", "Info", MessageBoxButtons.OK);
                e.Cancel = true;
            }
            if (isUpgradePageShowing)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, "Application closing: Cancel due opened Upgrade Page window.");
                MessageBox.Show("Before exit need to close Upgrade Page module", "Info", MessageBoxButtons.OK);
                e.Cancel = true;
            }

            tabCntrlMain.Focus();
            tabCntrlMain.SelectTab(0);
        }

        /// <summary>
        /// Writes the window geometry and grabber settings into the configuration and commits it,
        /// then stops the repaint thread and tears down all devices. Only DlErrorException is
        /// caught here, and it is traced.
        /// </summary>
        private void MainWindow_Closed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (config != null)
                {
                    // store window geometry.
                    ConfigSetting window_s = config.Settings["Window"];
                    window_s["Top"].intValue = this.Top;
                    window_s["Left"].intValue = this.Left;
                    window_s["Width"].intValue = this.Width;
                    window_s["Height"].intValue = this.Height;

                    // store configuration for grabbers
                    foreach (IDevice dev in Devices.Values.Where(d => d.IsConfigured))
                    {
                        // Visits every grabber among the channel feature objects of each
                        // configured device.
                        foreach (IGrabber grab in dev.Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<IGrabber>())
                        {
                            // store current grabber mode into config file
                            grab.ConfigNode.SetAttribute("ImageType", grab.ImageType.ToString());

                            // store grabbers configuration
                            foreach (ConfigSetting imageType in grab.ConfigNode.GetNamedChildren("ImageType"))
                            {
                                StillImageType siType;
                                // For each ImageType child whose Name parses as a StillImageType,
                                // the grabber is switched to that type so that type's path and
                                // counter can be read and stored. The ImageType attribute written
                                // just before this loop keeps the mode that was active before the
                                // switching.
                                if (Enum.TryParse( imageType.GetAttribute("Name") , out siType))
                                {
                                    grab.ImageType = siType;
                                    ConfigSetting iw = imageType["IncrementalFileWriter"];
                                    iw.SetAttribute("DefaultPath", grab.GrabWriterDefaultPathValue);
                                    iw.SetAttribute("DefaultCount", grab.GrabPictureCounter.ToString());
                                }
                            }
                        }
                    }
                    // Persists all the changes above; the configuration was also opened with
                    // CommitOnUnload set.
                    config.Commit();
                }

                this.StopUIUpdater();
                this.UninitializeDevices();
            }
            catch (DlErrorException ex)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Logs the tab change and lays out again, since ResizeRenderer shows all previews on the
        /// dashboard but only one on a channel tab.
        /// </summary>
        private void tabCntrlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabCntrlMain.SelectedTab == null) return;
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("Select Tab: '{0}'; idx:{1}", tabCntrlMain.SelectedTab.Text, tabCntrlMain.SelectedIndex));

            ResizeControls();
            ResizeRenderer();
        }

        /// <summary>
        /// Hooked to Resize, so every size change lays out the views and previews again.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, EventArgs e)
        {
            ResizeControls();
            ResizeRenderer();
        }

        /// <summary>
        /// Lets the user pick another configuration file; cancelling keeps the current one. A file
        /// in the current directory is passed by name only, so SetConfigurationFile then receives a
        /// relative name.
        /// </summary>
        private void btnBrowseAppConfigFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = @"Xml file for target device (*.xml)|*.xml|All files (*.*)|*.*",
                Title = @"Select xml file for target device"
            };
            if (dlg.ShowDialog() == DialogResult.Cancel) return;

            // show filename as name only if it located in the same folder as executable
            string fileName = dlg.FileName;
            if (Path.GetDirectoryName(fileName) == Directory.GetCurrentDirectory())
            {
                fileName = Path.GetFileName(fileName);
            }

            SetConfigurationFile(fileName);
        }

        /// <summary>
        /// Opens the device's property page for a request from either a dashboard or a channel
        /// view. The flag is raised and availability is updated before the call, and both are reset
        /// when ShowPropertyPage returns.
        /// </summary>
        private void ShowPPRequestReceived(object sender, EventArgs e)
        {
            IDevice device = null;
            ChannelView channelView = sender as ChannelView;
            DeviceDashboardView deviceView = sender as DeviceDashboardView;

            if (deviceView != null)
                device = deviceView.Device;
            else if (channelView != null)
                device = channelView.Channel.Device;

            if (device != null)
            {
                isPropertyPageShowing = true;
                SetAvailablePropertyPageModule();
                device.DlHelper.DorsaLista.ShowPropertyPage();
                isPropertyPageShowing = false;
                SetAvailablePropertyPageModule();
            }
        }

        /// <summary>
        /// Toggles the preview for the sender's device only when a preview exists and the device
        /// status is ready, then asks the dashboard to repaint with the new state.
        /// </summary>
        private void ShowPWRequestReceived(object sender, EventArgs e)
        {
            IPreview preview = null;
            IDevice device = null;
            ChannelView channelView = sender as ChannelView;
            DeviceDashboardView deviceView = sender as DeviceDashboardView;

            if (deviceView != null && deviceView.Device.Channel != null)
            {
                device = deviceView.Device;
                preview = deviceView.Device.Channel.Preview;
            }
            else if (channelView != null)
            {
                device = channelView.Channel.Device;
                preview = channelView.Channel.Preview;
            }
            if (preview != null && device != null && device.DeviceStatus == DL.DL_DEVICE_STATUS.DL_DEVICE_STATUS_READY)
            {
                preview.PreviewActive = !preview.PreviewActive; // switch state
                device.DeviceView.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Opens the OSD menu for the channel's device if that device is still in Devices. While it
        /// is open, clsidOSDMenuDevice lets clicks on that device's preview panel position the OSD,
        /// and the property page and OSD buttons are disabled. Both are reset when ShowOsdMenu
        /// returns.
        /// </summary>
        private void ShowOSDRequestReceived(object sender, EventArgs e)
        {
            ChannelView channelView = sender as ChannelView;
            if (channelView == null) return;

            IDevice device;
            if (!Devices.TryGetValue(channelView.Channel.Device.CLSID, out device)) return;

            isOSDMenuShowing = true;
            this.clsidOSDMenuDevice = device.CLSID;
            SetAvailableOSDMenuModule();
            
            device.DlHelper.DorsaLista.ShowOsdMenu("Device", device.OsdChannels);

            this.clsidOSDMenuDevice = "";
            isOSDMenuShowing = false;
            SetAvailableOSDMenuModule();
        }

        /// <summary>
        /// Opens the upgrade page for the channel's device; the flag is set only while
        /// ShowPciUpgradePage runs, and during that time window closing is cancelled.
        /// </summary>
        private void ShowUpgradeRequestReceived(object sender, EventArgs e )
        {
            ChannelView channelView = sender as ChannelView;
            if (channelView == null) return;

            IDevice device;
            if (!Devices.TryGetValue(channelView.Channel.Device.CLSID, out device)) return;

            isUpgradePageShowing = true;
            device.DlHelper.DorsaLista.ShowPciUpgradePage("Device");
            isUpgradePageShowing = false;
        }

        /// <summary>
        /// Queues a view for repaint unless it is already queued, then re-arms the 100 ms timer.
        /// Several requests within 100 ms push the wake-up back each time, so one updater pass
        /// handles them all.
        /// </summary>
        private void AddControlUpdate(object sender, EventArgs e)
        {
            lock (uiUpdateViews)
            {
                if (!uiUpdateViews.Contains(sender as IUpdateView))
                {
                    uiUpdateViews.Add((IUpdateView)sender);
                }
            }
            delayUpdateTimer.Change(100, Timeout.Infinite);
        }

        /// <summary>
        /// Writes the grabber's result to the trace: one summary line, then one line per captured
        /// file.
        /// </summary>
        private void GrabCompleted(object sender, EventArgs e)
        {
            IGrabber grab = sender as IGrabber;
            if (grab == null) return;

            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
            grab.CapturedFiles.Count == 0
                ? String.Format("Grabbing is completed. No files were saved by '{0}' grabber at the and of operation.", grab.Name)
                : String.Format("Grabbing is completed. Granner '{0}' captured {1} snapshots in files:", grab.Name, grab.CapturedFiles.Count));
            foreach (string fileName in grab.CapturedFiles)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, fileName);
            }
        }

        /// <summary>
        /// Builds or removes a device's dashboard. Initialize removes the "No devices defined"
        /// placeholder, subscribes the device's notifications to EventNotify and wires the
        /// dashboard's requests to this window. Uninitialize reverses that and adds a new
        /// placeholder when the panel becomes empty. Both paths end by recomputing button
        /// availability.
        /// </summary>
        private void DeviceEventChanged(IDevice device, EntityEventType eventType)
        {
            if (device == null) return;
            if (eventType == EntityEventType.Initialize)
            {
                // remove no devices label from dashboard if exist
                if (pnlDevices.Controls.OfType<Label>().Any())
                {
                    // Clear removes every control in the panel, not only the label.
                    pnlDevices.Controls.Clear();
                }
                device.EventNotifyDispatch += EventNotify;

                var dashboard = new DeviceDashboardView(device);

                // subscribe events from view
                dashboard.ShowPPRequest += ShowPPRequestReceived;
                dashboard.ShowPWRequest += ShowPWRequestReceived;
                dashboard.ShowOSDRequest += ShowOSDRequestReceived;
                dashboard.ShowUpgradeRequest += ShowUpgradeRequestReceived;
                dashboard.UpdateControlView += AddControlUpdate;
             
                // add dashboard to list
                pnlDevices.Controls.Add(dashboard);
                device.DeviceView = dashboard;
            }
            else if (eventType == EntityEventType.Uninitialize)
            {
                // remove device from Dashboard if exist
                device.EventNotifyDispatch -= EventNotify;
                // Dashboards are matched to their device by CLSID.
                DeviceDashboardView dashboard = pnlDevices.Controls.OfType<DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == device.CLSID);
                if (dashboard != null)
                {
                    // Unsubscribe events from view
                    dashboard.ShowPPRequest -= ShowPPRequestReceived;
                    dashboard.ShowPWRequest -= ShowPWRequestReceived;
                    dashboard.ShowOSDRequest -= ShowOSDRequestReceived;
                    dashboard.ShowUpgradeRequest -= ShowUpgradeRequestReceived;
                    dashboard.UpdateControlView -= AddControlUpdate;

                    pnlDevices.Controls.Remove(dashboard);
                }
                if (pnlDevices.Controls.Count == 0)
                {
                    pnlDevices.Controls.Add(new Label { Text = @"No devices defined" });
                }
            }
            SetAvailablePropertyPageModule();
        }

        /// <summary>
        /// Builds or removes the tab page for a channel, and does nothing if the channel's device
        /// is not in Devices. Initialize wires the channel view, the preview, the encoders and the
        /// feature objects to this window's handlers; Uninitialize detaches those same handlers.
        /// </summary>
        private void ChannelEventChanged(IChannel channel, EntityEventType eventType)
        {
            if (channel == null) return;

            IDevice device;
            if (!Devices.TryGetValue(channel.Device.CLSID, out device)) return;

            if (eventType == EntityEventType.Initialize)
            {
                var channelView = new ChannelView(channel);

                // The channel view's input list holds every input of the device.
                List<IInput> inputs = device.Inputs.Values.ToList();

                // populate inputlist
                channelView.InputView.PopulateInputList(inputs);

                // subscribe events from view
                channelView.ShowPPRequest += ShowPPRequestReceived;
                channelView.ShowOSDRequest += ShowOSDRequestReceived;
                channelView.ShowUpgradeRequest += ShowUpgradeRequestReceived;
                channelView.UpdateControlView += AddControlUpdate;

                IInput input = inputs.FirstOrDefault();
                if (input != null)
                {
                    // Initialize Input View with current profile if any, or with first input in the list
                    string currentInputProfile = device.DlHelper.GetProfile(input.ActivateProfileSegment);
                    // The profile currently active on the device, read through the first input's
                    // segment, selects the matching input; when none matches, the first input is
                    // used. For example, if the profile read equals the second input's
                    // ActivateProfile, the view starts on the second input.
                    input = inputs.FirstOrDefault(p => p.ActivateProfile == currentInputProfile) ?? inputs.First();

                    channelView.InputView.SetInput(input);
                    // Removing before adding leaves exactly one subscription, because removing a
                    // handler that is not attached has no effect.
                    channelView.InputView.UpdateControlView -= AddControlUpdate;
                    channelView.InputView.UpdateControlView += AddControlUpdate;
                }

                channel.ChannelView = channelView;
                channelView.Dock = DockStyle.Fill;

                channel.Preview.PreviewStarted += Preview_PreviewStarted;
                channel.Preview.PreviewStopped += Preview_PreviewStopped;
                channel.Preview.PreviewView.UpdateControlView += AddControlUpdate;

                // Encoders and feature objects also send repaint requests through
                // AddControlUpdate, and grabbers report completion as well.
                foreach (IEncoder encoder in channel.Encoders)
                {
                    encoder.View.UpdateControlView += AddControlUpdate;
                }

                foreach (IFeatureObject obj in channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
                {
                    obj.View.UpdateControlView += AddControlUpdate;
                    IGrabber grab = obj as IGrabber;
                    if (grab != null)
                    {
                        grab.GrabCompleted += GrabCompleted;
                    }
                }

                var tabPageChannel = new TabPage();
                tabPageChannel.Controls.Add(channelView);
                tabPageChannel.Text = channelView.Channel.Name;
                // The Tag holds channel.Key so that Uninitialize can find this page again.
                tabPageChannel.Tag = channel.Key;

                tabCntrlMain.TabPages.Add(tabPageChannel);
            }
            else if (eventType == EntityEventType.Uninitialize)
            {
                // remove tabpage from tabcontrol and unsubscribe events
                TabPage tabPage = tabCntrlMain.TabPages.Cast<TabPage>().FirstOrDefault(page => page.Tag != null && page.Tag.ToString() == channel.Key);
                if (tabPage != null)
                {
                    tabCntrlMain.TabPages.Remove(tabPage);

                    foreach (IFeatureObject obj in channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects))
                    {
                        obj.View.UpdateControlView -= AddControlUpdate;
                        IGrabber grab = obj as IGrabber;
                        if (grab != null)
                        {
                            grab.GrabCompleted -= GrabCompleted;
                        }
                    }
                    foreach (IEncoder encoder in channel.Encoders)
                    {
                        encoder.View.UpdateControlView -= AddControlUpdate;
                    }
                    ChannelView channelView = tabPage.Controls.OfType<ChannelView>().FirstOrDefault();
                    if (channelView != null)
                    {
                        // Unsubscribe events
                        channelView.ShowPPRequest -= ShowPPRequestReceived;
                        channelView.ShowOSDRequest -= ShowOSDRequestReceived;
                        channelView.ShowUpgradeRequest -= ShowUpgradeRequestReceived;
                        channelView.UpdateControlView -= AddControlUpdate;
                        channelView.InputView.UpdateControlView -= AddControlUpdate;
                    }

                    channel.Preview.PreviewStarted -= Preview_PreviewStarted;
                    channel.Preview.PreviewStopped -= Preview_PreviewStopped;
                    channel.Preview.PreviewView.UpdateControlView -= AddControlUpdate;

                }
                // Processes pending window messages before teardown continues.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Adds or removes a short input view inside the device's dashboard, and does nothing if
        /// the device is not in Devices. On Initialize, a missing dashboard is created with only
        /// its repaint request wired. An input view is created only if none with the same Key
        /// exists, and it is then stored on the input.
        /// </summary>
        private void InputEventChanged(IInput input, EntityEventType eventType)
        {
            if (input == null) return;

            IDevice device;
            if (!Devices.TryGetValue(input.Device.CLSID, out device)) return;

            if (eventType == EntityEventType.Initialize)
            {
                // find device in device list
                DeviceDashboardView dashboard = pnlDevices.Controls.OfType<DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == input.Device.CLSID);
                if (dashboard == null)
                {
                    dashboard = new DeviceDashboardView(input.Device);
                    dashboard.UpdateControlView += AddControlUpdate;
                    pnlDevices.Controls.Add(dashboard);
                }

                InputViewShort inputview = dashboard.pnlInputs.Controls.OfType<InputViewShort>().FirstOrDefault(p => p.Input.Key == input.Key);
                if (inputview == null)
                {
                    inputview = new InputViewShort(input);
                    inputview.UpdateControlView += AddControlUpdate;
                    dashboard.AddInputView(inputview);
                    dashboard.RaiseUpdateEvent();
                    input.InputView = inputview;
                    return;
                }
            }
            else if (eventType == EntityEventType.Uninitialize)
            {
                // remove input from dashboard
                DeviceDashboardView dashboard = pnlDevices.Controls.OfType<DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == input.Device.CLSID);
                if (dashboard != null)
                {
                    InputViewShort inputview = dashboard.pnlInputs.Controls.OfType<InputViewShort>().FirstOrDefault(p => p.Input.Key == input.Key);
                    if (inputview != null)
                    {
                        inputview.UpdateControlView -= AddControlUpdate;
                        dashboard.pnlInputs.Controls.Remove(inputview);
                        dashboard.RaiseUpdateEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the device's dashboard to repaint so it reflects the started preview.
        /// </summary>
        private void Preview_PreviewStarted(object sender, EventArgs e)
        {
            Preview preview = sender as Preview;
            if (preview == null) return;
            preview.Channel.Device.DeviceView.RaiseUpdateEvent();
        }

        /// <summary>
        /// Repaints the device's preview panel through the form once rendering has stopped, and
        /// asks the dashboard to repaint.
        /// </summary>
        private void Preview_PreviewStopped(object sender, EventArgs e)
        {
            Preview preview = sender as Preview;
            if (preview == null) return;
            Panel prevSurface;
            if (Previews.TryGetValue(preview.Channel.Device.CLSID, out prevSurface))
            {
                prevSurface.Refresh();
            }
            preview.Channel.Device.DeviceView.RaiseUpdateEvent();
        }

        /// <summary>
        /// While an OSD menu is open, a click on that device's preview panel is converted to
        /// preview coordinates and sent to the device as the OSD position. Clicks on any other
        /// panel, or while no menu is open, are ignored.
        /// </summary>
        private void pnlRenderSurface_MouseDown(object sender, MouseEventArgs e)
        {
            if (!isOSDMenuShowing) return;

            Panel pnl = sender as Panel;
            if (pnl == null) return;

            string clsiddevice = pnl.Tag as string ?? "";
            if (this.clsidOSDMenuDevice != clsiddevice) return;

            IDevice device;
            if (!Devices.TryGetValue(clsiddevice, out device)) return;

            IChannel channel = device.Channel;
            Point point = channel.Preview.GetPointInPreview(e.Location);
            channel.Device.DlHelper.DorsaLista.SetOsdPosition(point.X, point.Y);
        }
        /// <summary>
        /// Runs on a thread-pool thread after the 100 ms delay. While a configuration is being
        /// applied it returns without disarming or signaling, so requests queued then wait for the
        /// next AddControlUpdate. Otherwise it stops the timer and wakes the updater thread once.
        /// </summary>
        private void delayUpdateTimer_callback(object state)
        {
            if (!isAppInitialized)
            {
                return;
            }
            delayUpdateTimer.Change(Timeout.Infinite, Timeout.Infinite);
            uiStartUpdate.Set();
        }

        /// <summary>
        /// Handles device notifications, which may arrive on a library thread. Events for a device
        /// not yet marked initialized, or one without a channel, are dropped without being
        /// forwarded. Most cases only trace. A stream connection success clears the streamer's
        /// message, and a connection failure may start ProcessAuthorization. Every event that
        /// passes the first checks is handed back to the device at the end.
        /// </summary>
        private void EventNotify(IDevice Device, DL.DL_EVENT_MNG pEvent)
        {
            if (!Device.IsInitialized)
            {
                return;
            }
            IChannel channel = Device.Channel;
            if (channel == null) return;
            switch (pEvent.uEventId)
            {
                case DL.DL_EVENT_ENUM.DL_EVT_READY:
                case DL.DL_EVENT_ENUM.DL_EVT_RESET:
                case DL.DL_EVENT_ENUM.DL_EVT_FAILED:
                case DL.DL_EVENT_ENUM.DL_EVT_WAIT_FOR_HARDWARE:
                case DL.DL_EVENT_ENUM.DL_EVT_VLC_STARTED:
                case DL.DL_EVENT_ENUM.DL_EVT_VLC_AWAITING_INPUT:
                case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_OK:
                case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_ERROR:
                case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_MEDIA_LOST:
                    // The branch state is derived only for the trace line. Ready and reset map to
                    // off, failed to failure, and wait-for-hardware to connected. Started maps to
                    // on, awaiting input and a normal exit to initialized, and an error exit or
                    // media loss to stopped.
                    DL.VIT_BRANCH_STATE eBS = DL.VIT_BRANCH_STATE.BS_UNDEFINED;
                    switch (pEvent.uEventId)
                    {
                        case DL.DL_EVENT_ENUM.DL_EVT_READY:
                        case DL.DL_EVENT_ENUM.DL_EVT_RESET:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_OFF;
                            break;
                        case DL.DL_EVENT_ENUM.DL_EVT_FAILED:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_FAILURE;
                            break;
                        case DL.DL_EVENT_ENUM.DL_EVT_WAIT_FOR_HARDWARE:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_CONNECTED;
                            break;
                        case DL.DL_EVENT_ENUM.DL_EVT_VLC_STARTED:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_ON;
                            break;
                        case DL.DL_EVENT_ENUM.DL_EVT_VLC_AWAITING_INPUT:
                        case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_OK:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_INITIALIZED;
                            break;
                        case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_ERROR:
                        case DL.DL_EVENT_ENUM.DL_EVT_VLC_EXIT_MEDIA_LOST:
                            eBS = DL.VIT_BRANCH_STATE.VIT_BS_STOPPED;
                            break;
                    }
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Branch:'{2}'; State:'{3}'", pEvent.uEventId, Device.CLSID, pEvent.strMsg, eBS));
                    break;

                case DL.DL_EVENT_ENUM.DL_EVT_DEVICE_READY: // DeviceStatus was changed
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.DEBUG, String.Format("NotifyEvent:{0}; Device:'{1}'; State:'{2}'", pEvent.uEventId, Device.CLSID, Device.DeviceStatus));
                    break;

                case DL.DL_EVENT_ENUM.DL_EVT_VIDEO_INPUT:
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Video Input:{2} ; Port:{3}; State:{4}; width:{5}, height:{6}, fps:{7} prog/int:.0x{8}",
                                                                              pEvent.uEventId, Device.CLSID,
                                                                              pEvent.stInputState.eUniqueId, pEvent.stInputState.eVideoInput, pEvent.stInputState.eState,
                                                                              pEvent.stInputState.ulWidth, pEvent.stInputState.ulHeight, pEvent.stInputState.ulFrameRate, pEvent.stInputState.ulIsInterlaced));
                    break;
                case DL.DL_EVENT_ENUM.DL_EVT_AUDIO_INPUT: // Audio Input state changed
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Audio Input:{2}; Port:{3}; State:{4}; type:{5}, samplerate:{6}",
                                                                              pEvent.uEventId, Device.CLSID,
                                                                              pEvent.stAudioInputState.eUniqueId, pEvent.stAudioInputState.eAudioInput, pEvent.stAudioInputState.eState,
                                                                              pEvent.stAudioInputState.eFormatType, pEvent.stAudioInputState.ulSampleRate));
                    break;

                // Streaming component events
                case DL.DL_EVENT_ENUM.DL_EVT_STREAM_CONNECTED: // Connection Success 
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Connection success from '{2}'", pEvent.uEventId, Device.CLSID, pEvent.strMsg));
                    // Finds the streamer whose component name matches the event message; its
                    // message is cleared only when its view is a StreamView.
                    var streamer = channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<Streamer>().FirstOrDefault(p => p.StreamingComponentName == pEvent.strMsg);
                    if (streamer != null && streamer.View is StreamView)
                    {
                        streamer.StateMessage = "";
                        streamer.View.UpdateView();
                    }
                    break;

                case DL.DL_EVENT_ENUM.DL_EVT_STREAM_CONNECTION_FAILURE: // Connection Failed
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Connection failed from '{2}'; Next attempt to establish connection in {3} sec.", pEvent.uEventId, Device.CLSID, pEvent.strMsg, pEvent.uData[0]));
                    // Further failures while an authorization thread is alive are only traced.
                    if (rtmpAuthorizationThread != null && rtmpAuthorizationThread.IsAlive) break;                                          
                        
                    // Run rtmp state monitoring and authorization thread
                    var rtmpstreamer = channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<Streamer>().FirstOrDefault(p => p.StreamingComponentName == pEvent.strMsg);
                    if (rtmpstreamer == null) break;
                    rtmpAuthorizationThread = new Thread(ProcessAuthorization)
                    {
                        Priority = ThreadPriority.Normal,
                        IsBackground = true
                    };
                    // uData[0] is the reconnect delay in seconds and a non-zero uData[1] means
                    // authorization is required, giving the four-item array that
                    // ProcessAuthorization expects.
                    rtmpAuthorizationThread.Start(new object[] { Device, rtmpstreamer, pEvent.uData[0], (pEvent.uData[1] != 0u) });
                    break; // Connection Failure

                case DL.DL_EVENT_ENUM.DL_EVT_STREAM_ENCODE_FRAMES:
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, String.Format("NotifyEvent:{0}; Device:'{1}'; Component '{2}' - Encoded frames {3}.", pEvent.uEventId, Device.CLSID, pEvent.strMsg, pEvent.uData[0]));
                    break;                 
            }

            // notify connected host application about event
            Device.EventNotify(pEvent);
        }
    }
}
