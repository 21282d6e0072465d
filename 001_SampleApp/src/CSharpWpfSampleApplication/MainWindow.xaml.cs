/*
 * Loads an XML configuration that lists capture devices and builds, for each accepted device, a
 * dashboard in pnlDevices, a channel tab in tabCntrlMain and a preview rectangle in gridPreview,
 * keyed by the device CLSID. Configuration goes through SetConfigurationFile, which checks the
 * file, swaps it in and calls InitializeDevices. InitializeDevices tears down the old devices and
 * raises Initialize for each device, its inputs and its channel; those handlers create the views
 * and hook their events. View changes reach AddControlUpdate, which queues the view and re-arms a
 * 100 ms one-shot timer whose callback wakes a background thread to call UpdateView on each queued
 * view. Device notifications enter through EventNotify, are traced, may start an RTMP
 * authorization thread, and are then passed back to the device.
 */
using System.Linq;

namespace WpfSampleApp {
    public partial class MainWindow : System.Windows.Window {
        /// <summary>
        /// Defaults to a file name relative to the current directory. A "-f" argument replaces it
        /// in the constructor, and SetConfigurationFile replaces it again: with the bare file name
        /// when the file sits in the current directory, otherwise with the full path.
        /// </summary>
        public static string AppConfigFile = "config.xml";
        /// <summary>
        /// Cap on the number of devices that InitializeDevices accepts. The constructor sets it to
        /// 8 in a 32-bit process and to 16 otherwise.
        /// </summary>
        int MAX_BOARD_SUPPORT;
        #region Private fields
        /// <summary>
        /// Keyed by CLSID. Holds only devices that passed the duplicate check in InitializeDevices;
        /// a device skipped as a duplicate is never added.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<string, SampleAppCommon.IDevice> Devices;
        /// <summary>
        /// Uses the same CLSID keys as Devices. Each rectangle's Tag also holds the CLSID, so
        /// layout and click handlers can map a rectangle back to its device.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<string, System.Windows.Shapes.Rectangle> Previews;
        #region configuration file
        /// <summary>
        /// Swapped in SetConfigurationFile only after the new file has passed validation. A failed
        /// load therefore keeps the previous configuration.
        /// </summary>
        SampleAppCommon.Xmlconfig config;
        /// <summary>
        /// Read from the current config on every access, so after a swap it follows the new file;
        /// config must already be loaded.
        /// </summary>
        string DlEnvironment { get { return config.Settings["DorsaListaEnvironment"].Value; } }
        string RefFileTemplate { get { return config.Settings["ReferenceFileTemplate"].Value; } }
        #endregion configuration file
        #region multythreading
        /// <summary>
        /// Set to true by the updater thread itself once it starts running, and set to false by
        /// StopUIUpdater. The updater's outer loop tests it.
        /// </summary>
        bool uiUpdaterActive;
        #endregion multythreading
        /// <summary>
        /// False while a configuration is being loaded and devices rebuilt.
        /// delayUpdateTimer_callback ignores ticks while it is false, and MainWindow_Load skips
        /// window restore when the load failed.
        /// </summary>
        bool isAppInitialized;
        bool isPropertyPageShowing;
        bool isOSDMenuShowing;
        /// <summary>
        /// CLSID of the device whose OSD menu is open, or empty otherwise. Clicks on that device's
        /// preview rectangle reposition the OSD.
        /// </summary>
        string clsidOSDMenuDevice;
        bool isUpgradePageShowing;
        /// <summary>
        /// FIFO queue of views waiting for UpdateView. It holds no duplicates, and every access
        /// except one count check is made under a lock on the list itself.
        /// </summary>
        readonly System.Collections.Generic.List<SampleAppCommon.IUpdateView> uiUpdateViews;

        /// <summary>
        /// Starts unsignaled. Each Set releases a single WaitOne in ProcessUIupdate, which then
        /// drains the whole queue.
        /// </summary>
        readonly System.Threading.AutoResetEvent uiStartUpdate;

        System.Threading.Thread uiUpdaterThread;
        /// <summary>
        /// Started from EventNotify only when no earlier authorization thread is still alive, so at
        /// most one runs at a time.
        /// </summary>
        System.Threading.Thread rtmpAuthorizationThread;

        /// <summary>
        /// Debounce timer. Every AddControlUpdate pushes its due time back to 100 ms, so a burst of
        /// updates ends in a single wake-up of the updater.
        /// </summary>
        readonly System.Threading.Timer delayUpdateTimer;

        /// <summary>
        /// Set when the window accepts a close request. Both loops in ProcessUIupdate stop when
        /// they see it.
        /// </summary>
        bool _disposed;

        #endregion Private fields
        #region Public constructor
        /// <summary>
        /// Reads the command line, loads the configuration once to detect errors early and creates
        /// the shared collections and the timer. Devices are not created here; MainWindow_Load does
        /// that through SetConfigurationFile.
        /// </summary>
        public MainWindow()
        {
            // initialize P7Client
            TraceClient.TraceHelper.InitP7Client("", "");
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "CSharpSampleApp - WPF - started.");

            InitializeComponent();
            #region application initialization
            isAppInitialized = false;
            // IntPtr.Size is 4 in a 32-bit process, so 4 * 8 = 32 gives 8; size 8 gives 64 and
            // therefore 16.
            MAX_BOARD_SUPPORT = ((System.IntPtr.Size * 8) == 32) ? 8 : 16;
            string[] args = System.Environment.GetCommandLineArgs();
            bool isFileNameArg = false;
            // The token after "-f" is taken as the file name. For example, "-f other.xml" sets
            // AppConfigFile to "other.xml". With repeated "-f" the last one wins, and a trailing
            // "-f" with nothing after it leaves the default.
            for (int i = 0; i < args.Length; i++) {
                if (isFileNameArg) {
                    AppConfigFile = args[i];
                    isFileNameArg = false;
                    TraceClient.TraceHelper.Info($"Use config file from command line argument: {AppConfigFile} ");
                    continue;
                }
                string argLower = args[i].ToLower();
                // Lower-casing plus rewriting a leading "/" to "-" makes "/F", "/f", "-F" and "-f"
                // all equivalent.
                if (argLower.StartsWith("/")) argLower = "-" + argLower.Substring(1);
                if (argLower == "-f") isFileNameArg = true;
            }
            // Path.Combine returns AppConfigFile unchanged when it is already rooted, so an
            // absolute "-f" path is kept as given.
            string currConfigFile = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), AppConfigFile);
            try {
                // On failure a message box is shown but construction continues; isAppInitialized
                // stays false.
                config = new SampleAppCommon.Xmlconfig(currConfigFile, false, "doc", false) { CommitOnUnload = true };
                isAppInitialized = true;
            } catch (System.Exception ex) {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, ex.Message);
                System.Windows.MessageBox.Show(ex.Message, "Configuration error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // Library error messages are routed to WriteErrorMessage, which marshals to the UI
            // thread before tracing.
            SampleAppCommon.DlError.WriteErrorMessage += new SampleAppCommon.ErrorMessageEventHandler(WriteErrorMessage);
            Devices = new System.Collections.Generic.Dictionary<string, SampleAppCommon.IDevice>();
            Previews = new System.Collections.Generic.Dictionary<string, System.Windows.Shapes.Rectangle>();
            uiUpdateViews = new System.Collections.Generic.List<SampleAppCommon.IUpdateView>();

            uiStartUpdate = new System.Threading.AutoResetEvent(false);

            // Created without a due time; the next line keeps it disarmed until AddControlUpdate
            // arms it.
            delayUpdateTimer = new System.Threading.Timer(delayUpdateTimer_callback);
            delayUpdateTimer.Change(-1, -1);
            #endregion application initialization
        }
        #endregion Public constructor
        #region Private methods
        #region application initialization
        /// <summary>
        /// Validation comes first. Loading errors, and a file with zero "Device" entries (raised as
        /// an exception), are both logged, and the method returns with the current config and
        /// devices untouched. Only after that does it swap the config and rebuild devices.
        /// </summary>
        private void SetConfigurationFile(string fileName)
        {
            SampleAppCommon.Xmlconfig xmlconfig;
            try {
                xmlconfig = new SampleAppCommon.Xmlconfig(fileName, false, "doc", false) { CommitOnUnload = true };
                int deviceCount = xmlconfig.Settings.GetNamedChildrenCount("Device");
                if (deviceCount == 0) throw new System.Exception($"No devices defined in configuration file '{fileName}'");
                // Too many devices only produces warnings; InitializeDevices enforces the cap by
                // stopping at MAX_BOARD_SUPPORT.
                if (deviceCount > MAX_BOARD_SUPPORT) {
                    TraceClient.TraceHelper.Warning($"Configuration file '{fileName}'");
                    TraceClient.TraceHelper.Warning($"Configuration file contains definition for {deviceCount} devices.");
                    TraceClient.TraceHelper.Warning($"Only first {MAX_BOARD_SUPPORT} devices will be used.");
                }
            } catch (System.Exception ex) {
                TraceClient.TraceHelper.Error(ex.Message);
                return;
            }
            // Cleared during the rebuild so timer ticks do not wake the updater while devices are
            // being recreated.
            isAppInitialized = false;
            // Shortens paths inside the current directory. For example, "C:\app\cfg.xml" with
            // current directory "C:\app" becomes "cfg.xml". GetDirectoryName returns null for a
            // root path, hence the "" fallback.
            if ((System.IO.Path.GetDirectoryName(fileName) ?? "") == System.IO.Directory.GetCurrentDirectory()) fileName = System.IO.Path.GetFileName(fileName);
            AppConfigFile = fileName;
            edtAppConfigFile.Text = AppConfigFile;
            config = xmlconfig;
            InitializeDevices();
            #region refresh state of entities
            // Raises update events on every new view so each shows the device's current state
            // straight away.
            foreach (SampleAppCommon.IDevice device in Devices.Values) RefreshStateOfCurrentAssemblyEntities(device);
            #endregion refresh state of entities           
            isAppInitialized = true;
        }

        /// <summary>
        /// Rebuilds every device, dashboard, tab and preview from the "Device" entries of the
        /// current config.
        /// </summary>
        private void InitializeDevices()
        {
            // Runs before the Clear calls because UninitializeDevice looks up previews, dashboards
            // and tabs through these dictionaries.
            UninitializeDevices();
            Devices.Clear();
            Previews.Clear();
            System.Collections.Generic.IList<SampleAppCommon.ConfigSetting> confDevices = config.Settings.GetNamedChildren("Device");
            if (confDevices == null) return;
            bool foundDuplicatedClsid = false;
            foreach (SampleAppCommon.ConfigSetting confDevice in confDevices) {
                // The last argument is the number of devices accepted so far, 0 for the first.
                SampleAppCommon.Device device = new SampleAppCommon.Device(confDevice, DlEnvironment, RefFileTemplate, Devices.Count);
                // The first device with a given CLSID wins. Later ones are marked not configured
                // and skipped without a preview, and they never enter Devices.
                if (Devices.ContainsKey(device.CLSID)) {
                    WriteErrorMessage($"Device with CLSID='{device.CLSID}' already registered. Devices with duplicate CLSID are not allowed.");
                    foundDuplicatedClsid = true;
                    device.IsConfigured = false;
                    continue;
                }
                // The rectangle's Tag is the CLSID so ResizeRenderer and the click handler can
                // find the device.
                System.Windows.Shapes.Rectangle preview = new System.Windows.Shapes.Rectangle { Stroke = System.Windows.SystemColors.ControlBrush, Fill = System.Windows.Media.Brushes.Blue, Tag = device.CLSID };
                preview.MouseLeftButtonDown += rectPlaceHolder_MouseLeftButtonDown;
                gridPreview.Children.Add(preview);
                Devices[device.CLSID] = device;
                Previews[device.CLSID] = preview;
                // Stops reading entries at the cap. On 32-bit with 10 entries, only the first 8
                // accepted devices are kept.
                if (Devices.Count >= MAX_BOARD_SUPPORT) break;
            }
            // Only one summary message is written, in priority order: duplicate CLSIDs first, then
            // configuration errors, then start failures.
            if (foundDuplicatedClsid) {
                WriteErrorMessage($"Some of configured devices have identical CLSID. Devices with duplicate CLSID are not allowed.");
            } else if (Devices.Values.Any(p => !p.IsConfigured)) {
                WriteErrorMessage("Some of devices have error in configuration. See trace log for details.");
            } else if (Devices.Values.Any(d => !d.IsInitialized)) {
                WriteErrorMessage("Some of devices failed to start. See trace log for details.");
            }

            // Order matters: the device's dashboard is created first, then an input view for each
            // input inside it, then the channel tab, which reads device.Inputs. Devices that are
            // not configured get no views but keep their preview rectangle.
            foreach (SampleAppCommon.IDevice device in Devices.Values) {
                if (!device.IsConfigured) continue;
                DeviceEventChanged(device, SampleAppCommon.EntityEventType.Initialize);
                foreach (SampleAppCommon.IInput input in device.Inputs.Values) {
                    InputEventChanged(input, SampleAppCommon.EntityEventType.Initialize);
                }
                ChannelEventChanged(device.Channel, SampleAppCommon.EntityEventType.Initialize);
            }
            // Lays out the new views and previews at once instead of waiting for a size or tab
            // change.
            ResizeControls();
            ResizeRenderer();
        }

        private void UninitializeDevices()
        {
            // ToList takes a snapshot because UninitializeDevice removes each device from Devices
            // while the loop runs.
            foreach (SampleAppCommon.IDevice device in Devices.Values.ToList()) UninitializeDevice(device);
        }

        /// <summary>
        /// Reverses initialization: preview first, then channel tab, inputs and dashboard.
        /// DestroyEngine runs last, after all views are detached from the device.
        /// </summary>
        private void UninitializeDevice(SampleAppCommon.IDevice device)
        {
            System.Windows.Shapes.Rectangle rect;
            if (Previews.TryGetValue(device.CLSID, out rect)) {
                rect.MouseLeftButtonDown -= rectPlaceHolder_MouseLeftButtonDown;
                Previews.Remove(device.CLSID);
                gridPreview.Children.Remove(rect);
            }

            // The channel handler returns early unless the device is still in Devices, so this
            // must run before the Remove below.
            ChannelEventChanged(device.Channel, SampleAppCommon.EntityEventType.Uninitialize);
            foreach (SampleAppCommon.IInput input in device.Inputs.Values) {
                InputEventChanged(input, SampleAppCommon.EntityEventType.Uninitialize);
            }
            DeviceEventChanged(device, SampleAppCommon.EntityEventType.Uninitialize);
            if (Devices.ContainsKey(device.CLSID)) Devices.Remove(device.CLSID);
            device.DestroyEngine();
        }
        #endregion application initialization
        #region UI methods
        /// <summary>
        /// Marshals to the UI thread with BeginInvoke, so a call from another thread returns before
        /// the message is written. The message goes only to the trace log at ERROR level.
        /// </summary>
        private void WriteErrorMessage(string message)
        {
            if (!CheckAccess()) {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() => { WriteErrorMessage(message); }));
                return;
            }
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, message);
        }

        /// <summary>
        /// The browse button is enabled only while no property page, OSD menu or upgrade page is
        /// open. Dashboards and channel views allow their modules while no property page is open
        /// and the device's assembly container is initialized. On channel views the property-page
        /// and OSD flags always get the same value.
        /// </summary>
        private void SetAvailablePropertyPageModule()
        {
            btnBrowseAppConfigFile.IsEnabled = !isPropertyPageShowing && !isOSDMenuShowing && !isUpgradePageShowing;
            pnlDevices.Children.OfType<WpfSampleApp.Controls.DeviceDashboardView>().ToList().ForEach(dv => {
                dv.IsAvailablePropertyPageModule = !isPropertyPageShowing && dv.Device.DlHelper.IsAssemblyContainerInitialized;
            });
            tabCntrlMain.Items.OfType<System.Windows.Controls.TabItem>().ToList().ForEach(cv => {
                WpfSampleApp.Controls.ChannelView view = cv.Content as WpfSampleApp.Controls.ChannelView;
                if (view != null) view.IsAvailablePropertyPageModule = view.IsAvailableOSDMenuModule = !isPropertyPageShowing && view.Channel.Device.DlHelper.IsAssemblyContainerInitialized;
            });
        }
        /// <summary>
        /// Mirror of SetAvailablePropertyPageModule, but keyed on the OSD menu flag instead of the
        /// property-page flag.
        /// </summary>
        private void SetAvailableOSDMenuModule()
        {
            btnBrowseAppConfigFile.IsEnabled = !isPropertyPageShowing && !isOSDMenuShowing && !isUpgradePageShowing;
            pnlDevices.Children.OfType<WpfSampleApp.Controls.DeviceDashboardView>().ToList().ForEach(dv => {
                dv.IsAvailablePropertyPageModule = !isOSDMenuShowing && dv.Device.DlHelper.IsAssemblyContainerInitialized;
            });
            tabCntrlMain.Items.OfType<System.Windows.Controls.TabItem>().ToList().ForEach(cv => {
                WpfSampleApp.Controls.ChannelView view = cv.Content as WpfSampleApp.Controls.ChannelView;
                if (view != null) view.IsAvailableOSDMenuModule = view.IsAvailablePropertyPageModule = !isOSDMenuShowing && view.Channel.Device.DlHelper.IsAssemblyContainerInitialized;
            });
        }
        /// <summary>
        /// Returns when an updater thread exists and has already marked itself active. Otherwise it
        /// starts a new background thread, so a stuck thread does not keep the process alive at
        /// exit.
        /// </summary>
        private void StartUIUpdater()
        {
            if (uiUpdaterThread != null && uiUpdaterActive) return;
            uiUpdaterThread = new System.Threading.Thread(ProcessUIupdate) { Priority = System.Threading.ThreadPriority.Normal, IsBackground = true };
            uiUpdaterThread.Start();
        }
        /// <summary>
        /// Order matters. Clearing the flag and the queue ends both loops, Set releases a thread
        /// blocked in WaitOne, and Join waits for it to finish before the reference is dropped.
        /// </summary>
        private void StopUIUpdater()
        {
            if (uiUpdaterThread == null || !uiUpdaterActive) return;
            uiUpdaterActive = false;
            lock (uiUpdateViews) uiUpdateViews.Clear();
            uiStartUpdate.Set();
            uiUpdaterThread.Join();
            uiUpdaterThread = null;
        }
        /// <summary>
        /// The outer loop blocks until signalled. The inner loop takes one view at a time from the
        /// front of the queue under the lock and calls UpdateView outside it, so AddControlUpdate
        /// can keep queueing during a slow update. The count is checked again inside the lock
        /// because the queue may have been emptied between the two checks.
        /// </summary>
        private void ProcessUIupdate()
        {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "Application UI update thread is started.");
            uiUpdaterActive = true;
            while (!_disposed && uiUpdaterActive) {
                uiStartUpdate.WaitOne();
                while (!_disposed && uiUpdateViews.Count > 0) {
                    SampleAppCommon.IUpdateView moduleView;
                    lock (uiUpdateViews) {
                        if (uiUpdateViews.Count == 0) break;
                        moduleView = uiUpdateViews[0];
                        uiUpdateViews.RemoveAt(0);
                    }
                    moduleView.UpdateView();
                }
            }
            lock (uiUpdateViews) uiUpdateViews.Clear();
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "Application UI update thread is stopped.");
        }
        /// <summary>
        /// On the UI thread, sizes and places the preview rectangles in gridPreview and points each
        /// running device's render surface at its rectangle. On the first tab all previews are
        /// tiled; on a channel tab only that channel's preview is shown, and the others are paused.
        /// </summary>
        private void ResizeRenderer()
        {
            if (!CheckAccess()) {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() => { ResizeRenderer(); }));
                return;
            }
            // Default aspect ratio, used for the overview tab and for inputs with no detected
            // resolution.
            double ratio = 16.0 / 9.0;
            double width = gridContainer.ActualWidth;
            // Only the first row of gridContainer is available for previews.
            double height = gridContainer.RowDefinitions[0].ActualHeight;
            // On the overview tab every preview is laid out. On a channel tab a one-slot array is
            // filled below with that channel's rectangle.
            System.Windows.Shapes.Rectangle[] rectsForIgnore = tabCntrlMain.SelectedIndex == 0 ? Previews.Values.ToArray() : new System.Windows.Shapes.Rectangle[1];
            if (tabCntrlMain.SelectedIndex > 0) {
                System.Windows.Controls.TabItem tabPage = tabCntrlMain.SelectedItem as System.Windows.Controls.TabItem;
                if (tabPage == null) return;
                WpfSampleApp.Controls.ChannelView chView = tabPage.Content as WpfSampleApp.Controls.ChannelView;
                if (chView == null) return;
                SampleAppCommon.IChannel channel = chView.Channel;
                SampleAppCommon.IInput currInput = chView.InputView.Input;
                int inputWidth = System.Convert.ToInt32(currInput.VideoInputState.ulWidth);
                int inputHeight = System.Convert.ToInt32(currInput.VideoInputState.ulHeight);
                // Uses the aspect ratio of the input signal. For example, 1280x1024 gives 1.25;
                // 0x0 (no signal) falls back to 16/9.
                ratio = (inputWidth == 0 && inputHeight == 0) ? 16.0 / 9.0 : System.Convert.ToDouble(inputWidth) / System.Convert.ToDouble(inputHeight);
                if (Previews.TryGetValue(channel.Device.CLSID, out System.Windows.Shapes.Rectangle rect)) rectsForIgnore[0] = rect;
            }
            // The grid is rebuilt from scratch, and every rectangle loses its row and column
            // before the visible ones are added back.
            gridPreview.RowDefinitions.Clear();
            gridPreview.ColumnDefinitions.Clear();
            gridPreview.Children.Clear();
            foreach (System.Windows.Shapes.Rectangle rect in Previews.Values) {
                rect.SetValue(System.Windows.Controls.Grid.RowProperty, System.Windows.DependencyProperty.UnsetValue);
                rect.SetValue(System.Windows.Controls.Grid.ColumnProperty, System.Windows.DependencyProperty.UnsetValue);
                // Rectangles that will not be shown have their running, active preview paused; the
                // loop below resumes previews that become visible.
                if (rectsForIgnore.Contains(rect)) continue;
                if (Devices.TryGetValue(rect.Tag as string ?? "", out SampleAppCommon.IDevice device) && device.IsConfigured) {
                    if (device.DeviceStatus == dlCsharpShell.DL_DEVICE_STATUS.DL_DEVICE_STATUS_RUNNING && device.Channel.Preview.PreviewActive && !device.Channel.Preview.PreviewPaused) device.Channel.Preview.PreviewPaused = true;
                }
            }
            // Always 1 on a channel tab; on the overview tab it equals the number of previews, and
            // 0 means nothing to lay out.
            int previewCount = rectsForIgnore.Length;
            if (previewCount == 0) return;
            int rows, columns;
            // Picks the smallest grid that fits. For example, 5 previews give 2x3 and 7 give 3x3,
            // and 13 to 16 give 4x4, which matches the 16-device cap.
            if (previewCount == 1) {
                rows = 1; columns = 1;
            } else if (previewCount == 2) {
                rows = 1; columns = 2;
            } else if (previewCount <= 4) {
                rows = 2; columns = 2;
            } else if (previewCount <= 6) {
                rows = 2; columns = 3;
            } else if (previewCount <= 9) {
                rows = 3; columns = 3;
            } else if (previewCount <= 12) {
                rows = 3; columns = 4;
            } else {
                rows = 4; columns = 4;
            }
            // Half the summed panel margins serves as the gap between cells, horizontally and
            // vertically.
            int dMx = System.Convert.ToInt32((pnlPreview.Margin.Left + pnlPreview.Margin.Right) / 2.0);
            int dMy = System.Convert.ToInt32((pnlPreview.Margin.Top + pnlPreview.Margin.Bottom) / 2.0);
            // Largest cell that fits, with columns + 2 gaps reserved. For example, width 1000, gap
            // 10 and 2 columns give (1000 - 40) / 2 = 480; with 2 rows, height 500 and gap 10,
            // maxH is (500 - 40) / 2 = 230.
            int maxW = System.Convert.ToInt32((width - (columns + 2) * dMx) / columns);
            int maxH = System.Convert.ToInt32((height - (rows + 2) * dMy) / rows);
            int rW = maxW;
            // Starts from full width. In the example, 480 / (16/9) = 270 is taller than 230, so
            // the height is clamped to 230 and the width becomes 230 * 16/9 ≈ 409.
            int rH = System.Convert.ToInt32(rW / ratio);
            if (rH > maxH) { rH = maxH; rW = System.Convert.ToInt32(rH * ratio); }
            // Leftover space split evenly to centre the block. In the example, dW = (1000 - (10 +
            // 2 * 409)) / 2 = 86.
            int dW = System.Convert.ToInt32((width - ((columns - 1) * dMx + columns * rW)) / 2.0);
            int dH = System.Convert.ToInt32((height - ((rows - 1) * dMy + rows * rH)) / 2.0);
            int row = 0;
            int column = 0;
            // Cells are fixed at rectangle size plus one gap, so every rectangle gets the same
            // slot.
            for (int i = 0; i < columns; i++) gridPreview.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { MaxWidth = rW + dMx, MinWidth = rW + dMx });
            for (int i = 0; i < rows; i++) gridPreview.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { MaxHeight = rH + dMy, MinHeight = rH + dMy });
            // Tracks the smallest cell y, which is dH from the first row; it becomes the grid's
            // top margin and pushes the block down so it is centred vertically.
            int offsetY = int.MaxValue;
            foreach (System.Windows.Shapes.Rectangle rect in rectsForIgnore) {
                gridPreview.Children.Add(rect);
                rect.SetValue(System.Windows.Controls.Grid.RowProperty, row);
                rect.SetValue(System.Windows.Controls.Grid.ColumnProperty, column);
                int rx = dW + column * (dMx + rW);
                int ry = dH + row * (dMy + rH);
                if (offsetY > ry) offsetY = ry;
                rect.Width = rW;
                rect.Height = rH;
                // Only running devices get a render surface. Bounds are the cell position shifted
                // by the preview panel's left and top margins.
                if (Devices.TryGetValue(rect.Tag as string ?? "", out SampleAppCommon.IDevice device) && device.Channel != null && device.DeviceStatus == dlCsharpShell.DL_DEVICE_STATUS.DL_DEVICE_STATUS_RUNNING) {
                    device.Channel.Preview.Bounds = new System.Drawing.Rectangle(System.Convert.ToInt32(rx + pnlPreview.Margin.Left), System.Convert.ToInt32(ry + pnlPreview.Margin.Top), rW, rH);
                    // The render surface targets this window's handle at the bounds above. The
                    // surface rectangle is inset 1 pixel and is 3 pixels smaller than the
                    // placeholder.
                    device.Channel.Preview.Handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                    device.Channel.Device.DlHelper.DorsaLista.SetRenderSurfaceRect(device.Channel.Preview.PreviewComponentName, System.Convert.ToInt32(rx + pnlPreview.Margin.Left + 1), System.Convert.ToInt32(ry + pnlPreview.Margin.Top + 1), rW - 3, rH - 3);
                    // Resumes previews paused earlier because they were off screen.
                    if (device.Channel.Preview.PreviewActive && device.Channel.Preview.PreviewPaused) device.Channel.Preview.PreviewPaused = false;
                }
                // Fills the grid row by row, wrapping to the next row after the last column.
                column++;
                if (column >= columns) { row++; column = 0; }
            }
            gridPreview.Margin = new System.Windows.Thickness(0, offsetY, 0, 0);
            // One-shot timer that repaints the preview panel 100 ms later, after the layout
            // changes have been applied; the callback marshals to the UI thread through
            // InvalidatePreviewArea.
            System.Threading.Timer renderTimer = new System.Threading.Timer((obj) => {
                InvalidatePreviewArea();
            });
            renderTimer.Change(100, -1);
        }

        /// <summary>
        /// Callable from timer threads: it re-posts itself to the dispatcher when not on the UI
        /// thread.
        /// </summary>
        private void InvalidatePreviewArea()
        {
            if (!CheckAccess()) {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() => { InvalidatePreviewArea(); }));
                return;
            }
            pnlPreview.InvalidateVisual();
        }

        /// <summary>
        /// Asks every device, channel and input view to resize itself, then schedules a preview
        /// repaint 100 ms later.
        /// </summary>
        private void ResizeControls()
        {
            foreach (SampleAppCommon.IDevice device in Devices.Values) {
                if (device.DeviceView != null) device.DeviceView.ResizeView();
                if (device.Channel != null && device.Channel.ChannelView != null) device.Channel.ChannelView.ResizeView();
                foreach (SampleAppCommon.IInput input in device.Inputs.Values) {
                    if (input.InputView != null) input.InputView.ResizeView();
                }
            }
            System.Threading.Timer renderTimer = new System.Threading.Timer((obj) => {
                InvalidatePreviewArea();
            });
            renderTimer.Change(100, -1);
        }
        /// <summary>
        /// Raises update events on the device view and channel view and re-raises each input's last
        /// event, so views show current state after a configuration change; a null device is
        /// ignored.
        /// </summary>
        private void RefreshStateOfCurrentAssemblyEntities(SampleAppCommon.IDevice device)
        {
            if (device == null) return;
            if (device.DeviceView != null) device.DeviceView.RaiseUpdateEvent();
            if (device.Channel != null && device.Channel.ChannelView != null) device.Channel.ChannelView.RaiseUpdateEvent();
            foreach (SampleAppCommon.IInput input in device.Inputs.Values) {
                input.ReRaiseLastInputEvent();
            }
        }
        #endregion UI methods
        #region Device Events
        /// <summary>
        /// On Initialize, hooks EventNotify, creates the device dashboard with its module request
        /// handlers and adds it to pnlDevices. On Uninitialize, unhooks those handlers, removes the
        /// dashboard and restores the placeholder label when the panel becomes empty. Module
        /// availability is recomputed in both cases.
        /// </summary>
        private void DeviceEventChanged(SampleAppCommon.IDevice device, SampleAppCommon.EntityEventType eventType)
        {
            if (device == null) return;
            if (eventType == SampleAppCommon.EntityEventType.Initialize) {
                // A Label in the panel is the "No devices defined" placeholder, which is removed
                // when the first device arrives.
                if (pnlDevices.Children.OfType<System.Windows.Controls.Label>().Any()) pnlDevices.Children.Clear();
                device.EventNotifyDispatch += new SampleAppCommon.EventDispatcherDelegate(EventNotify);
                WpfSampleApp.Controls.DeviceDashboardView deviceDashboard = new WpfSampleApp.Controls.DeviceDashboardView(device);
                deviceDashboard.ShowPPRequest += new System.EventHandler(ShowPPRequestReceived);
                deviceDashboard.ShowPWRequest += new System.EventHandler(ShowPWRequestReceived);
                deviceDashboard.ShowOSDRequest += new System.EventHandler(ShowOSDRequestReceived);
                deviceDashboard.ShowUpgradeRequest += new System.EventHandler(ShowUpgradeRequestReceived);
                deviceDashboard.UpdateControlView += new System.EventHandler(AddControlUpdate);
                pnlDevices.Children.Add(deviceDashboard);
                device.DeviceView = deviceDashboard;
            } else if (eventType == SampleAppCommon.EntityEventType.Uninitialize) {
                // Removing a newly created delegate works because delegate equality compares
                // target and method.
                device.EventNotifyDispatch -= new SampleAppCommon.EventDispatcherDelegate(EventNotify);
                WpfSampleApp.Controls.DeviceDashboardView deviceDashboard = pnlDevices.Children.OfType<WpfSampleApp.Controls.DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == device.CLSID);
                if (deviceDashboard != null) {
                    deviceDashboard.ShowPPRequest -= new System.EventHandler(ShowPPRequestReceived);
                    deviceDashboard.ShowPWRequest -= new System.EventHandler(ShowPWRequestReceived);
                    deviceDashboard.ShowOSDRequest -= new System.EventHandler(ShowOSDRequestReceived);
                    deviceDashboard.ShowUpgradeRequest -= new System.EventHandler(ShowUpgradeRequestReceived);
                    deviceDashboard.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                    pnlDevices.Children.Remove(deviceDashboard);
                }
                // Shows the placeholder once the last dashboard is gone.
                if (pnlDevices.Children.Count == 0) pnlDevices.Children.Add(new System.Windows.Controls.Label() { Content = "No devices defined" });
            }
            SetAvailablePropertyPageModule();
        }
        #endregion Device Events

        #region Channel Event
        /// <summary>
        /// Does nothing for channels whose device is not registered under its CLSID, such as
        /// duplicates. Initialize builds a ChannelView tab and hooks preview, encoder, feature and
        /// grabber events; Uninitialize finds the tab by channel key and unhooks the same events.
        /// </summary>
        private void ChannelEventChanged(SampleAppCommon.IChannel channel, SampleAppCommon.EntityEventType eventType)
        {
            if (channel == null) return;
            if (!Devices.TryGetValue(channel.Device.CLSID, out SampleAppCommon.IDevice device)) return;
            if (eventType == SampleAppCommon.EntityEventType.Initialize) {
                WpfSampleApp.Controls.ChannelView chView = new WpfSampleApp.Controls.ChannelView(channel);
                // Every input of the device is offered in the channel's input list.
                System.Collections.Generic.List<SampleAppCommon.IInput> clsInputList = device.Inputs.Values.ToList();
                chView.InputView.PopulateInputList(clsInputList);
                chView.ShowPPRequest += new System.EventHandler(ShowPPRequestReceived);
                chView.ShowOSDRequest += new System.EventHandler(ShowOSDRequestReceived);
                chView.ShowUpgradeRequest += new System.EventHandler(ShowUpgradeRequestReceived);
                chView.UpdateControlView += new System.EventHandler(AddControlUpdate);
                SampleAppCommon.IInput clsInput = clsInputList.FirstOrDefault();
                if (clsInput != null) {
                    // Preselects the input whose ActivateProfile matches the profile currently
                    // active on the device, falling back to the first input.
                    string currentInputProfile = device.DlHelper.GetProfile(clsInput.ActivateProfileSegment);
                    clsInput = clsInputList.FirstOrDefault(p => p.ActivateProfile == currentInputProfile) ?? clsInputList.FirstOrDefault();
                    chView.InputView.SetInput(clsInput);
                    // Remove-then-add leaves exactly one subscription even if one already existed.
                    chView.InputView.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                    chView.InputView.UpdateControlView += new System.EventHandler(AddControlUpdate);
                }
                channel.ChannelView = chView;
                chView.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                chView.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                channel.Preview.PreviewStarted += new System.EventHandler(Preview_PreviewStarted);
                channel.Preview.PreviewStopped += new System.EventHandler(Preview_PreviewStopped);
                channel.Preview.PreviewView.UpdateControlView += new System.EventHandler(AddControlUpdate);
                foreach (SampleAppCommon.IEncoder encoder in channel.Encoders) encoder.View.UpdateControlView += new System.EventHandler(AddControlUpdate);
                foreach (SampleAppCommon.IFeatureObject feature in channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects)) {
                    feature.View.UpdateControlView += new System.EventHandler(AddControlUpdate);
                    SampleAppCommon.IGrabber grabber = feature as SampleAppCommon.IGrabber;
                    if (grabber != null) grabber.GrabCompleted += new System.EventHandler(GrabCompleted);
                }
                // The Tag holds channel.Key, which the Uninitialize branch uses to find this tab.
                System.Windows.Controls.TabItem tabpage = new System.Windows.Controls.TabItem {
                    Content = chView,
                    Header = chView.Channel.Name,
                    Tag = channel.Key,
                    Padding = new System.Windows.Thickness(6, 2, 6, 6),
                    Margin = new System.Windows.Thickness(0, 3, 0, 0)
                };
                tabCntrlMain.Items.Add(tabpage);
            } else if (eventType == SampleAppCommon.EntityEventType.Uninitialize) {
                System.Windows.Controls.TabItem tabpage = tabCntrlMain.Items.Cast<System.Windows.Controls.TabItem>().FirstOrDefault(page => (page.Tag != null) && (page.Tag.ToString() == channel.Key));
                // Handlers are detached only when the tab is found; a channel without a tab is
                // left as is.
                if (tabpage != null) {
                    tabCntrlMain.Items.Remove(tabpage);
                    foreach (SampleAppCommon.IFeatureObject feature in channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects)) {
                        feature.View.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                        SampleAppCommon.IGrabber grabber = feature as SampleAppCommon.IGrabber;
                        if (grabber != null) grabber.GrabCompleted -= new System.EventHandler(GrabCompleted);
                    }
                    foreach (SampleAppCommon.IEncoder encoder in channel.Encoders) encoder.View.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                    WpfSampleApp.Controls.ChannelView chView = tabpage.Content as WpfSampleApp.Controls.ChannelView;
                    if (chView != null) {
                        chView.ShowPPRequest -= new System.EventHandler(ShowPPRequestReceived);
                        chView.ShowOSDRequest -= new System.EventHandler(ShowOSDRequestReceived);
                        chView.ShowUpgradeRequest -= new System.EventHandler(ShowUpgradeRequestReceived);
                        chView.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                        chView.InputView.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                    }

                    channel.Preview.PreviewStarted -= new System.EventHandler(Preview_PreviewStarted);
                    channel.Preview.PreviewStopped -= new System.EventHandler(Preview_PreviewStopped);
                    channel.Preview.PreviewView.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                }
            }
        }
        #endregion Channel Event


        #region Input Events
        /// <summary>
        /// Initialize finds the device's dashboard by CLSID, creating one with only an update hook
        /// if none exists. It then adds at most one short input view per input Key. Uninitialize
        /// removes that view and refreshes the dashboard.
        /// </summary>
        private void InputEventChanged(SampleAppCommon.IInput input, SampleAppCommon.EntityEventType eventType)
        {
            if (input == null) return;
            if (!Devices.TryGetValue(input.Device.CLSID, out SampleAppCommon.IDevice device)) return;
            if (eventType == SampleAppCommon.EntityEventType.Initialize) {
                WpfSampleApp.Controls.DeviceDashboardView deviceDashboard = pnlDevices.Children.OfType<WpfSampleApp.Controls.DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == input.Device.CLSID);
                if (deviceDashboard == null) {
                    deviceDashboard = new WpfSampleApp.Controls.DeviceDashboardView(input.Device);
                    deviceDashboard.UpdateControlView += new System.EventHandler(AddControlUpdate);
                    pnlDevices.Children.Add(deviceDashboard);
                }
                WpfSampleApp.Controls.InputViewShort inputViewShort = deviceDashboard.pnlInputs.Children.OfType<WpfSampleApp.Controls.InputViewShort>().FirstOrDefault(p => p.Input.Key == input.Key);
                if (inputViewShort == null) {
                    inputViewShort = new WpfSampleApp.Controls.InputViewShort(input, null);
                    inputViewShort.UpdateControlView += new System.EventHandler(AddControlUpdate);
                    deviceDashboard.AddInputView(inputViewShort);
                    deviceDashboard.RaiseUpdateEvent();
                    input.InputView = inputViewShort;
                }
            } else if (eventType == SampleAppCommon.EntityEventType.Uninitialize) {
                WpfSampleApp.Controls.DeviceDashboardView deviceDashboard = pnlDevices.Children.OfType<WpfSampleApp.Controls.DeviceDashboardView>().FirstOrDefault(p => p.Device.CLSID == input.Device.CLSID);
                if (deviceDashboard != null) {
                    WpfSampleApp.Controls.InputViewShort inputViewShort = deviceDashboard.pnlInputs.Children.OfType<WpfSampleApp.Controls.InputViewShort>().FirstOrDefault(p => p.Input.Key == input.Key);
                    if (inputViewShort != null) {
                        inputViewShort.UpdateControlView -= new System.EventHandler(AddControlUpdate);
                        deviceDashboard.pnlInputs.Children.Remove(inputViewShort);
                        deviceDashboard.RaiseUpdateEvent();
                    }
                }
            }
        }
        #endregion Input Events

        #region Preview events
        /// <summary>
        /// Hides the device's placeholder rectangle once its preview starts, then refreshes the
        /// device dashboard.
        /// </summary>
        private void Preview_PreviewStarted(object sender, System.EventArgs e)
        {
            SampleAppCommon.Preview preview = sender as SampleAppCommon.Preview;
            if (preview == null) return;
            if (Previews.TryGetValue(preview.Channel.Device.CLSID, out System.Windows.Shapes.Rectangle rect)) {
                rect.Visibility = System.Windows.Visibility.Hidden;
            }
            preview.Channel.Device.DeviceView.RaiseUpdateEvent();
        }
        /// <summary>
        /// Shows the placeholder again when the preview stops and repaints the panel 100 ms later.
        /// </summary>
        private void Preview_PreviewStopped(object sender, System.EventArgs e)
        {
            SampleAppCommon.Preview preview = sender as SampleAppCommon.Preview;
            if (preview == null) return;
            if (Previews.TryGetValue(preview.Channel.Device.CLSID, out System.Windows.Shapes.Rectangle rect)) {
                rect.Visibility = System.Windows.Visibility.Visible;
                System.Threading.Timer renderTimer = new System.Threading.Timer((obj) => {
                    InvalidatePreviewArea();
                });
                renderTimer.Change(100, -1);
            }
            preview.Channel.Device.DeviceView.RaiseUpdateEvent();
        }

        /// <summary>
        /// Active only while an OSD menu is open, and only for clicks on the rectangle of the
        /// device that owns it. The click point, in rectangle coordinates, is converted to preview
        /// coordinates and sent as the new OSD position.
        /// </summary>
        private void rectPlaceHolder_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!isOSDMenuShowing) return;
            System.Windows.Shapes.Rectangle rect = sender as System.Windows.Shapes.Rectangle;
            if (rect == null) return;
            string clsid = rect.Tag as string ?? "";
            if (clsidOSDMenuDevice != clsid) return;
            if (Devices.TryGetValue(clsid, out SampleAppCommon.IDevice device)) {
                System.Windows.Point clickPoint = e.GetPosition(rect);
                System.Drawing.Point realPoint = device.Channel.Preview.GetPointInPreview(new System.Drawing.Point(System.Convert.ToInt32(clickPoint.X), System.Convert.ToInt32(clickPoint.Y)));
                device.DlHelper.DorsaLista.SetOsdPosition(realPoint.X, realPoint.Y);
            }
        }
        #endregion Preview events

        #region control events
        /// <summary>
        /// Loads the configuration again through SetConfigurationFile, this time creating devices.
        /// It then appends the process bitness to the title, restores the saved window geometry and
        /// starts the UI updater. The last three steps are skipped when loading failed.
        /// </summary>
        private void MainWindow_Load(object sender, System.Windows.RoutedEventArgs e)
        {
            string confFilename = AppConfigFile;
            // Relative names are resolved against the current directory before validation.
            if (!System.IO.Path.IsPathRooted(confFilename)) confFilename = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), confFilename);
            SetConfigurationFile(confFilename);

            Title = $"{Title} - x{System.IntPtr.Size * 8} bit";
            if (!isAppInitialized) return;
            SampleAppCommon.ConfigSetting windowSize = config.Settings["Window"];
            int confTop = windowSize["Top"].intValue;
            int confLeft = windowSize["Left"].intValue;
            int confWidth = windowSize["Width"].intValue;
            int confHeight = windowSize["Height"].intValue;
            // Saved geometry is applied only when top and left are non-zero and the size is
            // positive, so a saved position of exactly 0 is ignored. The values pass through
            // CheckWindowPosition by ref before use.
            if ((confTop != 0) && (confLeft != 0) && (confWidth > 0) && (confHeight > 0)) {
                SampleAppCommon.Helper.CheckWindowPosition(ref confLeft, ref confTop, ref confWidth, ref confHeight);
                Left = confLeft; Top = confTop; Width = confWidth; Height = confHeight;
            }
            // Runs pending dispatcher work before the updater thread starts.
            DoEvents();
            StartUIUpdater();
        }

        /// <summary>
        /// Makes the OnContentRendered work run only on the first render.
        /// </summary>
        private bool _shown = false;
        protected override void OnContentRendered(System.EventArgs e)
        {
            base.OnContentRendered(e);
            if (_shown) return;
            _shown = true;
            WindowState = System.Windows.WindowState.Normal;
            ShowInTaskbar = true;
            ResizeControls();
        }

        /// <summary>
        /// Closing is refused while a property page, OSD menu or upgrade page is open. Otherwise
        /// the first tab is selected and _disposed is set, which ends the updater loops.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (isPropertyPageShowing) {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, $"Application closing: Cancel due opened Property Page window.");
                System.Windows.MessageBox.Show("Before exit need to close Property Page module", "Info", System.Windows.MessageBoxButton.OK);
                e.Cancel = true;
            } else if (isOSDMenuShowing) {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, $"Application closing: Cancel due opened OSD Menu window.");
                System.Windows.MessageBox.Show("Before exit need to close OSD Menu module", "Info", System.Windows.MessageBoxButton.OK);
                e.Cancel = true;
            } else if (isUpgradePageShowing) {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.WARNING, $"Application closing: Cancel due opened Upgrade Page window.");
                System.Windows.MessageBox.Show("Before exit need to close Upgrade Page module", "Info", System.Windows.MessageBoxButton.OK);
                e.Cancel = true;
            } else {
                // Selecting the first tab raises tabCntrlMain_SelectionChanged when the index
                // changes, which lays out all previews again.
                tabCntrlMain.Focus(); tabCntrlMain.SelectedIndex = 0;
                _disposed = true;
            }
        }
        /// <summary>
        /// Saves window geometry and grabber settings, commits the config, stops the updater and
        /// tears down all devices. Only DlErrorException is caught; tracing is shut down last.
        /// </summary>
        private void MainWindow_Closed(object sender, System.EventArgs e)
        {
            try {
                if (config != null) {
                    SampleAppCommon.ConfigSetting windowSize = config.Settings["Window"];
                    windowSize["Top"].intValue = System.Convert.ToInt32(Top);
                    windowSize["Left"].intValue = System.Convert.ToInt32(Left);
                    windowSize["Width"].intValue = System.Convert.ToInt32(Width);
                    windowSize["Height"].intValue = System.Convert.ToInt32(Height);
                    foreach (SampleAppCommon.IDevice device in Devices.Values.Where(d => d.IsConfigured)) {
                        foreach (SampleAppCommon.IGrabber grabber in device.Channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<SampleAppCommon.IGrabber>()) {
                            // The grabber's current image type is saved first because the loop
                            // below switches grabber.ImageType to each configured type in turn.
                            grabber.ConfigNode.SetAttribute("ImageType", grabber.ImageType.ToString());
                            foreach (SampleAppCommon.ConfigSetting imgTypeConf in grabber.ConfigNode.GetNamedChildren("ImageType")) {
                                SampleAppCommon.StillImageType imageType;
                                // For each ImageType entry with a parseable Name, the grabber is
                                // switched to that type, and its writer path and picture counter
                                // for that type are stored in the entry.
                                if (System.Enum.TryParse(imgTypeConf.GetAttribute("Name"), out imageType)) {
                                    grabber.ImageType = imageType;
                                    SampleAppCommon.ConfigSetting IncrementalFileWriterSect = imgTypeConf["IncrementalFileWriter"];
                                    IncrementalFileWriterSect.SetAttribute("DefaultPath", grabber.GrabWriterDefaultPathValue);
                                    IncrementalFileWriterSect.SetAttribute("DefaultCount", grabber.GrabPictureCounter.ToString());
                                }
                            }
                        }
                    }
                    config.Commit();
                }
                StopUIUpdater();
                UninitializeDevices();
            } catch (SampleAppCommon.DlErrorException ex) {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, ex.Message);
            }
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "CSharpSampleApp - WPF - closed.");
            TraceClient.TraceHelper.UnInitP7Client();
        }
        /// <summary>
        /// SelectionChanged also bubbles up from selectors inside the tabs, so only events raised
        /// by a TabControl relay out controls and previews.
        /// </summary>
        private void tabCntrlMain_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!(e.Source is System.Windows.Controls.TabControl)) return;
            System.Windows.Controls.TabItem tabpage = tabCntrlMain.SelectedItem as System.Windows.Controls.TabItem;
            if (tabpage == null) return;
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"Select Tab: '{tabpage.Header}'; idx:{tabCntrlMain.SelectedIndex}");
            ResizeControls();
            ResizeRenderer();
        }
        private void MainWindow_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            ResizeControls();
            ResizeRenderer();
        }

        /// <summary>
        /// Lets the user pick a new configuration file. A file in the current directory is passed
        /// by bare name. The updater is started only when the new file loaded.
        /// </summary>
        private void btnBrowseAppConfigFile_Click(object sender, System.EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog { Filter = "Application Configuration file (*.xml)|*.xml|All files (*.*)|*.*", Title = "Select xml file for application fonfiguration" };
            if (!(dlg.ShowDialog() ?? false)) return;
            string fileName = dlg.FileName;
            string currDirectory = System.IO.Directory.GetCurrentDirectory();
            if (System.IO.Path.GetDirectoryName(fileName) == currDirectory) fileName = System.IO.Path.GetFileName(fileName);
            SetConfigurationFile(fileName);
            if (isAppInitialized) StartUIUpdater();
        }

        /// <summary>
        /// Accepts requests from a dashboard or a channel view. The flag is held around the
        /// ShowPropertyPage call, which disables the other modules and blocks closing until the
        /// call returns.
        /// </summary>
        private void ShowPPRequestReceived(object sender, System.EventArgs e)
        {
            SampleAppCommon.IDevice device = null;
            WpfSampleApp.Controls.ChannelView chView = sender as WpfSampleApp.Controls.ChannelView;
            WpfSampleApp.Controls.DeviceDashboardView dsView = sender as WpfSampleApp.Controls.DeviceDashboardView;
            if (dsView != null) device = dsView.Device; else if (chView != null) device = chView.Channel.Device;
            if (device != null) {
                isPropertyPageShowing = true;
                SetAvailablePropertyPageModule();
                device.DlHelper.DorsaLista.ShowPropertyPage();
                isPropertyPageShowing = false;
                SetAvailablePropertyPageModule();
            }
        }
        /// <summary>
        /// Toggles the preview of the requesting device, but only while the device is running.
        /// </summary>
        private void ShowPWRequestReceived(object sender, System.EventArgs e)
        {
            SampleAppCommon.IPreview currPreview = null;
            SampleAppCommon.IDevice device = null;
            WpfSampleApp.Controls.ChannelView chView = sender as WpfSampleApp.Controls.ChannelView;
            WpfSampleApp.Controls.DeviceDashboardView dsView = sender as WpfSampleApp.Controls.DeviceDashboardView;
            if (dsView != null && dsView.Device.Channel != null) {
                device = dsView.Device;
                currPreview = dsView.Device.Channel.Preview;
            } else if (chView != null) {
                device = chView.Channel.Device;
                currPreview = chView.Channel.Preview;
            }
            if (currPreview != null && device != null && device.DeviceStatus == dlCsharpShell.DL_DEVICE_STATUS.DL_DEVICE_STATUS_RUNNING) currPreview.PreviewActive = !currPreview.PreviewActive;
        }
        /// <summary>
        /// Only channel views can open the OSD menu. The device CLSID is recorded so preview clicks
        /// during the ShowOsdMenu call move the OSD; the flag and CLSID are reset when the call
        /// returns.
        /// </summary>
        private void ShowOSDRequestReceived(object sender, System.EventArgs e)
        {
            WpfSampleApp.Controls.ChannelView chView = sender as WpfSampleApp.Controls.ChannelView;
            if (chView == null) return;
            if (!Devices.TryGetValue(chView.Channel.Device.CLSID, out SampleAppCommon.IDevice device)) return;
            isOSDMenuShowing = true;
            clsidOSDMenuDevice = device.CLSID;
            SetAvailableOSDMenuModule();
            device.DlHelper.DorsaLista.ShowOsdMenu("Device", device.OsdChannels);
            clsidOSDMenuDevice = "";
            isOSDMenuShowing = false;
            SetAvailableOSDMenuModule();
        }
        /// <summary>
        /// The flag blocks closing the window for as long as the upgrade page call has not
        /// returned.
        /// </summary>
        private void ShowUpgradeRequestReceived(object sender, System.EventArgs e)
        {
            WpfSampleApp.Controls.ChannelView chView = sender as WpfSampleApp.Controls.ChannelView;
            if (chView == null) return;
            if (!Devices.TryGetValue(chView.Channel.Device.CLSID, out SampleAppCommon.IDevice device)) return;
            isUpgradePageShowing = true;
            device.DlHelper.DorsaLista.ShowPciUpgradePage("Device");
            isUpgradePageShowing = false;
        }

        /// <summary>
        /// The sender is cast to IUpdateView, so every source hooked to this handler is such a
        /// view. A view already queued is not added twice. Each call restarts the 100 ms debounce.
        /// </summary>
        private void AddControlUpdate(object sender, System.EventArgs e)
        {
            lock (uiUpdateViews) {
                if (!uiUpdateViews.Contains(sender)) uiUpdateViews.Add((SampleAppCommon.IUpdateView)sender);
            }
            delayUpdateTimer.Change(100, -1);
        }
        private void GrabCompleted(object sender, System.EventArgs e)
        {
            SampleAppCommon.IGrabber grabber = sender as SampleAppCommon.IGrabber; if (grabber == null) return;
            #region additional info for grabber
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, grabber.CapturedFiles.Count == 0 ? $"Grabbing is completed. No files were saved by '{grabber.Name}' grabber at the and of operation." : $"Grabbing is completed. Granner '{grabber.Name}' captured {grabber.CapturedFiles.Count} snapshots in files:");
            foreach (string fileName in grabber.CapturedFiles) TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, fileName);
            #endregion additional info for grabber
        }
        #endregion control events
        #region TimerTimerCallback
        /// <summary>
        /// Ignores ticks while the configuration is being rebuilt. Otherwise it disarms itself and
        /// wakes the updater thread once.
        /// </summary>
        private void delayUpdateTimer_callback(object state)
        {
            if (!isAppInitialized) return;
            delayUpdateTimer.Change(-1, -1);
            uiStartUpdate.Set();
        }
        #endregion TimerTimerCallback
        #region Helpers
        /// <summary>
        /// Pushes a nested dispatcher frame and posts ExitFrame at Background priority, so all
        /// pending work of higher priority runs before the frame ends.
        /// </summary>
        private void DoEvents()
        {
            System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(ExitFrame), frame);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
        private object ExitFrame(object f)
        {
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
            return null;
        }
        #endregion Helpers
        #region Event Process Routine

        /// <summary>
        /// Ignores events for devices that are not initialized or have no channel. It traces each
        /// event by type, handles RTMP connect results, and then always forwards the event to the
        /// device.
        /// </summary>
        void EventNotify(SampleAppCommon.IDevice Device, dlCsharpShell.DL_EVENT_MNG pEvent)
        {
            if (!Device.IsInitialized) return;
            SampleAppCommon.IChannel channel = Device.Channel;
            if (channel == null) return;
            #region Trace Events
            switch (pEvent.uEventId) {
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_ASSEMBLY_ADD:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_ASSEMBLY_REMOVE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_OVERTEMP:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_NORMALTEMP:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDOVERVOLTAGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDINTERFACEOVERCURRENT:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDBUSURENTUNDERVOLTAGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDBUSURENTOVERVOLTAGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDVOLTAGEUNDERVOLTAGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDVOLTAGEOVERVOLTAGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDOUTPUTDIGITALOVERCURRENT:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDOUTPUTANALOGOVERCURRENT:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDSVIDVOLTAGECHANGE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_SYSTEM_BOARDSVIDVOLTAGECOMPLETE:
                    // These system events are forwarded without a trace entry.
                    break; // no trace
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_BUSY:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_IDLE:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_ERROR:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPED:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSED:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STARTING:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPING:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSING:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_RESUMING:
                    // Maps the branch event to a branch state for the trace line only; the value
                    // is not stored.
                    dlCsharpShell.VIT_BRANCH_STATE branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_UNKNOWN;
                    switch (pEvent.uEventId) {
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_IDLE:
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPED:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_IDLE;
                            break;
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_BUSY:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_BUSY;
                            break;
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_ERROR:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_ERROR;
                            break;
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSED:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_PAUSED;
                            break;
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STARTING:
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_RESUMING:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_STARTING;
                            break;
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPING:
                        case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSING:
                            branchState = dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_STOPPING;
                            break;
                    }
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; Branch:'{pEvent.strMsg}'; State:'{branchState}'");
                    break;
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_STREAMING_CONNECTED: // RTMP Connected
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; Connection success from '{pEvent.strMsg}'");
                    // Finds the streamer whose component name matches the event message, then
                    // clears its state message and redraws its view.
                    SampleAppCommon.Streamer streamer = channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<SampleAppCommon.Streamer>().FirstOrDefault(p => p.StreamingComponentName == pEvent.strMsg);
                    if (streamer == null) break;
                    WpfSampleApp.Controls.StreamView streamView = streamer.View as WpfSampleApp.Controls.StreamView;
                    if (streamView == null) break;
                    streamer.StateMessage = "";
                    streamView.UpdateView();
                    break;
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_STREAMING_CONNECT_FAILED: // RTMP Could not connect, automatic reconnect attempt will be done
                    // uData[0] is passed on as the wait in seconds, and a non-zero uData[1]
                    // becomes the authorization flag in ProcessAuthorization.
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; Connection failed from '{pEvent.strMsg}'; Next attempt to establish connection in {pEvent.uData[0]} sec.");
                    // Connect failures that arrive while an authorization thread is still running
                    // are only traced.
                    if (rtmpAuthorizationThread == null || !rtmpAuthorizationThread.IsAlive) {
                        streamer = channel.FeatureContainers.SelectMany(obj => obj.FeatureObjects).OfType<SampleAppCommon.Streamer>().FirstOrDefault(p => p.StreamingComponentName == pEvent.strMsg);
                        if (streamer != null) {
                            rtmpAuthorizationThread = new System.Threading.Thread(ProcessAuthorization) { Priority = System.Threading.ThreadPriority.Normal, IsBackground = true };
                            rtmpAuthorizationThread.Start(new object[] { Device, streamer, pEvent.uData[0], pEvent.uData[1] != 0 });
                        }
                    }
                    break;
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_READY: // Device ready no error
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_NOT_READY:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_DEVICE_STOPPED:
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_DEVICE_ERROR:
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.DEBUG, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; State:'{Device.DeviceStatus}'");
                    break;
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_AV_INPUT_CHANGE: // Video input signal changed to unlock or lock
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; Video Input:{pEvent.stInputState.eUniqueId} ; Port:{pEvent.stInputState.eVideoInput}; State:{pEvent.stInputState.eState}; width:{pEvent.stInputState.ulWidth}, height:{pEvent.stInputState.ulHeight}, fps:{pEvent.stInputState.ulFrameRate} prog/int:.0x{pEvent.stInputState.ulIsInterlaced}");
                    break;
                case dlCsharpShell.DL_EVENT_ENUM.DL_EVENT_AUDIOINPUTCHANGE: // Audio input signal changed to unlock or lock
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, $"NotifyEvent:{pEvent.uEventId}; Device:'{Device.CLSID}'; Audio Input:{pEvent.stAudioInputState.eUniqueId}; Port:{pEvent.stAudioInputState.eAudioInput}; State:{pEvent.stAudioInputState.eState}; type:{pEvent.stAudioInputState.eFormatType}, samplerate:{pEvent.stAudioInputState.ulSampleRate}");
                    break;
            }
            #endregion Trace Events
            Device.EventNotify(pEvent);
        }

        /// <summary>
        /// Runs on its own thread and takes the device, streamer, wait and authorization flag from
        /// a four-item object array. The while loop is a single pass: every path ends in break.
        /// </summary>
        void ProcessAuthorization(object data)
        {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "RTMP Authorization thread is started.");
            // The Type.Name of an object array is "Object[]", so lower-casing makes this check
            // true only for that type.
            while (data.GetType().Name.ToLower() == "object[]") {
                object[] args = data as object[];
                if (args.Length != 4) break;
                SampleAppCommon.Device device = args[0] as SampleAppCommon.Device;
                SampleAppCommon.Streamer streamer = args[1] as SampleAppCommon.Streamer;
                int wait = System.Convert.ToInt32(args[2]);
                bool authOptions = System.Convert.ToBoolean(args[3]);
                #region check conditions
                dlCsharpShell.VIT_BRANCH_STATE branchState = device.DlHelper.GetBranchState(streamer.BranchName);
                // A busy branch means the connection is already up, so nothing is done.
                if (dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_BUSY == branchState) break; // connection established
                WpfSampleApp.Controls.StreamView streamView = streamer.View as WpfSampleApp.Controls.StreamView;
                // When an automatic retry is pending and no authorization is required, it only
                // shows the countdown message and leaves reconnecting to the retry.
                if ((wait > 0) && !authOptions && (streamView != null)) {
                    streamer.StateMessage = $"Connection failed, try to reconnect after {wait} sec";
                    streamView.UpdateView();
                    break;
                }
                // An idle or failed branch stops the streamer and shows whether authorization or
                // the connection failed.
                if ((dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_IDLE == branchState) || (dlCsharpShell.VIT_BRANCH_STATE.VIT_BRANCH_ERROR == branchState)) {
                    streamer.Stop();
                    streamer.StateMessage = authOptions ? "Authorization required." : "Connection failed.";
                    if (streamView != null) streamView.UpdateView();
                }
                object strUser = ""; object strPass = ""; object strURL = ""; bool reconnect = false;
                #endregion check conditions
                // Reads the current URL and credentials, then shows ConnectDialog on the UI thread
                // synchronously with Dispatcher.Invoke. OK takes the new credentials and marks a
                // reconnect; cancel clears the state message.
                if (authOptions) { // show dialog box for authorization
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAddressProperty, ref strURL);
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthUserProperty, ref strUser);
                    device.DlHelper.GetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthPassProperty, ref strPass);
                    Dispatcher.Invoke((System.Action)(() => {
                        ConnectDialog dialog = new ConnectDialog(strURL.ToString(), strUser.ToString(), strPass.ToString()) { Owner = this };
                        if (dialog.ShowDialog() ?? false) { strUser = dialog.User; strPass = dialog.Password; reconnect = true; } else { streamer.StateMessage = ""; if (streamView != null) streamView.UpdateView(); };
                    }));
                }
                if (!reconnect) break;
                // The credentials are written to the streaming component before Start, so the
                // restarted stream uses them.
                device.DlHelper.SetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthUserProperty, strUser);
                device.DlHelper.SetComponentParameter(streamer.StreamingComponentName, streamer.StreamingAuthPassProperty, strPass);
                streamer.Start();
                break;
            }
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "RTMP Authorization thread is stopped.");
        }
        #endregion
        #endregion

    }
}
