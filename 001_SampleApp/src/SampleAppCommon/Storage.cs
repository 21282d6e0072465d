/*
 * Wraps one recording branch of a device pipeline, described by a configuration node, and exposes
 * its file-writer path, rate-control mode, slave-stream count and status-monitor settings as
 * properties. Each such setter writes a component parameter through Channel.Device.DlHelper and
 * then calls a Load method that reads the value back into the backing field, so the property shows
 * what the device reports rather than what was asked for. Start, Stop, Pause and Resume raise
 * cancellable Before events, drive the branch and the optional switch components, arm or disarm a
 * split timer, and raise After events only on success. EventNotify keeps BranchState in step with
 * device events, and the split timer either splits the output or stops the branch once a part
 * counter runs out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using TraceClient;

using dlCsharpShell;

namespace SampleAppCommon
{
    public class Storage : IStorage
    {
        public ConfigSetting ConfigNode { get; private set; }

        public IChannel Channel { get; private set; }

        /// <summary>
        /// When set, the property setters and the timer ask this view to refresh after device state
        /// changes; every use checks for null, so a storage works without a view.
        /// </summary>
        public IFeatureObjectView View { get; set; }

        public String Name { get; private set; }

        public String Title { get; set; }

        /// <summary>
        /// Each Before event gets a BeforeBranchEventArgs whose Cancel flag, once set by any
        /// handler, makes the matching operation return before touching the branch. The After
        /// events fire only when the device call succeeded.
        /// </summary>
        public event BeforeBranchEventHandler BeforeStart;

        public event AfterBranchEventHandler AfterStart;


        public event BeforeBranchEventHandler BeforeStop;

        public event AfterBranchEventHandler AfterStop;


        public event BeforeBranchEventHandler BeforePause;

        public event AfterBranchEventHandler AfterPause;


        public event BeforeBranchEventHandler BeforeResume;

        public event AfterBranchEventHandler AfterResume;

        /// <summary>
        /// BranchName and the component and parameter names below are read once in the constructor
        /// from child nodes of the configuration entry. They are only assigned there, so changing
        /// them needs a new Storage.
        /// </summary>
        public String BranchName { get; private set; }

        /// <summary>
        /// Stored as given to the constructor; nothing else in this class reads it.
        /// </summary>
        public String EncoderKey { get; private set; }

        public String FileWriterComponentName { get; private set; }

        public String FileWriterPathProperty { get; private set; }

        public String FileWriterDefaultPathValue { get; private set; }

        public String FileWriterFilterExtensionValue { get; private set; }

        public String SlaveStreamsComponentName { get; private set; }

        public String SlaveStreamsBlockMapProperty { get; private set; }

        public String SlaveStreamsShiftProperty { get; private set; }

        public String MultiplexerComponentName { get; private set; }

        public String MultiplexerRCMProperty { get; private set; }

        public String EncodingModeVBRValue { get; private set; }

        public String EncodingModeCBRValue { get; private set; }

        public String StatusMonitorComponentName { get; private set; }

        public String StatusMonitorProperty { get; private set; }

        public String StatusMonitorPositionXProperty { get; private set; }

        public String StatusMonitorPositionYProperty { get; private set; }

        /// <summary>
        /// Set only for a storage named "TS" whose switch node is configured, and null otherwise;
        /// Start, Stop, Pause and Resume skip a null switch.
        /// </summary>
        public SwitchConf SwitchAncConf { get; private set; }

        public SwitchConf SwitchKlvConf { get; private set; }

        /// <summary>
        /// True when both the slave-stream component and its block-map parameter are named.
        /// MultipleAudioCount and LoadSlaveStreams make the same check before touching the device.
        /// </summary>
        public bool IsMultipleAudio
        {
            get { return !string.IsNullOrWhiteSpace(SlaveStreamsComponentName) && !string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty); }
        }

        private int multipleAudioCount;
        /// <summary>
        /// Number of extra audio streams, kept in the range 0 to 8. The getter returns the value
        /// last read back from the device, not the value last assigned.
        /// </summary>
        public int MultipleAudioCount
        {
            get
            {
                return multipleAudioCount;
            }
            set
            {
                // Without a slave-stream component or block-map parameter, assignments are ignored
                // and the count stays where it was.
                if (string.IsNullOrWhiteSpace(SlaveStreamsComponentName) || string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty))
                {
                    return;
                }
                // The comparison uses the unclamped value, so assigning 12 while the count is 8
                // still writes the same 8-entry map again.
                if (value == multipleAudioCount)
                {
                    return;
                }
                // Clamps before indexing so the table lookup stays in bounds. For example -2
                // becomes 0 and 12 becomes 8, and 3 selects index 3, which is 0x1f1.
                int newCount = (value < 0) ? 0 : (value > 8 ? 8 : value);
                int blockMap = nChannelsMap[newCount];
                if (Channel.Device.DlHelper.SetComponentParameter(SlaveStreamsComponentName, SlaveStreamsBlockMapProperty, blockMap))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'=0x{1:x4} for storage '{2}'", SlaveStreamsBlockMapProperty, blockMap, Name));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'=0x{1:x4} for storage '{2}'", SlaveStreamsBlockMapProperty, blockMap, Name));
                }
                // The shift parameter is optional. When it is configured, a storage whose Name
                // begins with "HEVC" gets 0 and every other storage gets 999.
                if (!string.IsNullOrWhiteSpace(SlaveStreamsComponentName) && !string.IsNullOrWhiteSpace(SlaveStreamsShiftProperty))
                {
                    int slavesShift = (Name.StartsWith("HEVC")) ? 0 : 999;
                    if (Channel.Device.DlHelper.SetComponentParameter(SlaveStreamsComponentName, SlaveStreamsShiftProperty, slavesShift))
                    {
                        TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", SlaveStreamsShiftProperty, slavesShift, Name));
                    }
                    else
                    {
                        TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", SlaveStreamsShiftProperty, slavesShift, Name));
                    }
                }
                // Reads the block map back and updates multipleAudioCount from it. If the write
                // above failed, the count keeps whatever the device still reports.
                LoadSlaveStreams();
            }
        }

        /// <summary>
        /// Indexed by stream count, 0 through 8, when writing. LoadSlaveStreams looks up the
        /// position of the device value to get the count back, so writing and reading both depend
        /// on this order.
        /// </summary>
        private readonly int[] nChannelsMap = { 0x1ff, 0x1fe, 0x1f9, 0x1f1, 0x1e1, 0x1c1, 0x181, 0x101, 1 };

        private String savePath;
        /// <summary>
        /// Path or file-name pattern given to the file writer. The backing field changes only in
        /// LoadStorage, after the device has been read.
        /// </summary>
        public String SavePath
        {
            get
            {
                return savePath;
            }
            set
            {
                // Assigning the current value does nothing: no device write, no reload and no view
                // update.
                if (savePath == value)
                {
                    return;
                }
                if (Channel.Device.DlHelper.SetComponentParameter(FileWriterComponentName, FileWriterPathProperty, value))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", FileWriterPathProperty, value, Name));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", FileWriterPathProperty, value, Name));
                }
                // Reads the path back so savePath matches the device. If the device now reports an
                // empty path, LoadStorage supplies a fallback and writes that instead.
                LoadStorage();
                if (View != null)
                {
                    View.RaiseUpdateEvent();
                }
            }
        }

        private bool enableCBR;
        /// <summary>
        /// True when the multiplexer reports the configured CBR mode value. The getter returns the
        /// state last read by LoadMultiplexer.
        /// </summary>
        public bool EnableCBR
        {
            get
            {
                return enableCBR;
            }
            set
            {
                // Ignored unless all four multiplexer settings are configured, and also when the
                // value would not change. Otherwise it writes the CBR or VBR mode string, reloads
                // the state and refreshes the view.
                if (UseCBR && enableCBR != value)
                {
                    String mode = value ? EncodingModeCBRValue : EncodingModeVBRValue;
                    if (Channel.Device.DlHelper.SetComponentParameter(MultiplexerComponentName, MultiplexerRCMProperty, mode))
                    {
                        TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", MultiplexerRCMProperty, mode, Name));
                    }
                    else
                    {
                        TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", MultiplexerRCMProperty, mode, Name));
                    }
                    LoadMultiplexer();
                    if (View != null)
                    {
                        View.RaiseUpdateEvent();
                    }
                }
            }
        }

        /// <summary>
        /// True only when the multiplexer component, its rate-control parameter and both mode
        /// values are all non-blank in the configuration. CheckConfiguration and EnableCBR use it
        /// to decide whether the multiplexer is involved at all.
        /// </summary>
        public bool UseCBR
        {
            get
            {
                return !String.IsNullOrWhiteSpace(MultiplexerComponentName) && !String.IsNullOrWhiteSpace(MultiplexerRCMProperty) &&
                       !String.IsNullOrWhiteSpace(EncodingModeCBRValue) && !String.IsNullOrWhiteSpace(EncodingModeVBRValue);
            }
            set
            {
                //stub, useCBR property is deducted at initialization from cnc settings
            }
        }

        /// <summary>
        /// Read from the multiplexer's ModeHidden attribute and compared ignoring case, so only
        /// "true" in any casing sets it.
        /// </summary>
        public bool HideCBRInView { get; private set; }

        public bool AutoSplit { get; set; }

        public bool UsePartsCounter { get; set; }

        public int SplitRestCounter { get; private set; }

        /// <summary>
        /// Length of one split part in seconds; Start and Resume multiply it by 1000 for the timer
        /// period in milliseconds. The constructor sets 60.
        /// </summary>
        public int SplitPartDuration { get; set; }

        /// <summary>
        /// Number of parts to record when UsePartsCounter is on. Start copies it into
        /// SplitRestCounter, and SplitTimer_Tick counts that copy down.
        /// </summary>
        public int SplitPartCounter { get; set; }

        /// <summary>
        /// Seeded from the device in the constructor, then updated by EventNotify. Split acts only
        /// while this is VIT_BRANCH_RUNNING.
        /// </summary>
        public VIT_BRANCH_STATE BranchState
        {
            get;
            set;
        }

        /// <summary>
        /// Result of CheckConfiguration. When false, the split timer is never created and every
        /// Load method returns at once, so the backing fields stay at their defaults.
        /// </summary>
        private readonly bool isProperlyLoaded;
        public bool IsProperlyLoaded
        {
            get
            {
                return isProperlyLoaded;
            }
        }

        /// <summary>
        /// Drives automatic splitting. It exists only for a properly loaded storage and stays
        /// disarmed until Start or Resume arms it with AutoSplit on.
        /// </summary>
        private readonly Timer splitTimer;

        private readonly Stopwatch stopWatch;

        private bool isPaused;

        private bool statusMonitorActive;
        /// <summary>
        /// Switches the status-monitor component on or off by writing 1 or 0. The getter returns
        /// the state LoadStatusMonitor last read, which is true only for a reported value of 1.
        /// </summary>
        public bool StatusMonitorActive
        {
            get
            {
                return statusMonitorActive;
            }
            set
            {
                if (statusMonitorActive == value)
                {
                    return;
                }
                int nValue = value ? 1 : 0;
                if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorProperty, nValue))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", StatusMonitorProperty, value, Name));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", StatusMonitorProperty, value, Name));
                }
                LoadStatusMonitor();
            }
        }

        private int statusMonitorPositionXValue;
        /// <summary>
        /// Horizontal position parameter of the status monitor. Like the Y position, it skips
        /// unchanged values, writes to the device, then reloads all three monitor values.
        /// </summary>
        public int StatusMonitorPositionXValue
        {
            get
            {
                return statusMonitorPositionXValue;
            }
            set
            {
                if (statusMonitorPositionXValue == value)
                {
                    return;
                }
                if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionXProperty, value))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", StatusMonitorPositionXProperty, value, Name));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", StatusMonitorPositionXProperty, value, Name));
                }
                LoadStatusMonitor();
            }
        }

        private int statusMonitorPositionYValue;
        public int StatusMonitorPositionYValue
        {
            get
            {
                return statusMonitorPositionYValue;
            }
            set
            {
                if (statusMonitorPositionYValue == value)
                {
                    return;
                }
                if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionYProperty, value))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for storage '{2}'", StatusMonitorPositionYProperty, value, Name));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for storage '{2}'", StatusMonitorPositionYProperty, value, Name));
                }
                LoadStatusMonitor();
            }
        }

        /// <summary>
        /// Reads every attribute from item_cs and its FileWriter, Multiplexer, StatusMonitor,
        /// Branch and SlaveStreams child nodes. It then validates the branch and components and,
        /// only if that passes, creates the timer and loads the current device values.
        /// </summary>
        public Storage(IChannel channel, ConfigSetting item_cs, string encoderKey)
        {
            ConfigNode = item_cs;
            this.Channel = channel;

            EncoderKey = encoderKey;

            Name = item_cs.GetAttribute("Name");
            Title = item_cs.GetAttribute("Title");

            ConfigSetting writerNode = item_cs["FileWriter"];
            ConfigSetting multiplexerNode = item_cs["Multiplexer"];
            ConfigSetting statusMonitorNode = item_cs["StatusMonitor"];
            ConfigSetting branchNode = item_cs["Branch"];
            ConfigSetting slaveStreamsNode = item_cs["SlaveStreams"];

            FileWriterComponentName = writerNode.GetAttribute("Component");
            FileWriterPathProperty = writerNode.GetAttribute("PathParam");
            FileWriterDefaultPathValue = writerNode.GetAttribute("DefaultPath");
            FileWriterFilterExtensionValue = writerNode.GetAttribute("FileExtension");

            SlaveStreamsComponentName = slaveStreamsNode.GetAttribute("Component");
            SlaveStreamsBlockMapProperty = slaveStreamsNode.GetAttribute("BlockedStreamsParam");
            SlaveStreamsShiftProperty = slaveStreamsNode.GetAttribute("SlavesShiftParam");

            MultiplexerComponentName = multiplexerNode.GetAttribute("Component");
            MultiplexerRCMProperty = multiplexerNode.GetAttribute("RateControlModeParam");
            EncodingModeVBRValue = multiplexerNode.GetAttribute("ModeVBR");
            EncodingModeCBRValue = multiplexerNode.GetAttribute("ModeCBR");
            // Only the lower-cased text "true" turns this on; any other text turns it off.
            HideCBRInView = multiplexerNode.GetAttribute("ModeHidden").ToLower() == "true";

            StatusMonitorComponentName = statusMonitorNode.GetAttribute("Component");
            StatusMonitorProperty = statusMonitorNode.GetAttribute("StatusParam");
            StatusMonitorPositionXProperty = statusMonitorNode.GetAttribute("XPositionParam");
            StatusMonitorPositionYProperty = statusMonitorNode.GetAttribute("YPositionParam");

            BranchName = branchNode.GetAttribute("Name");
            // Queries the device for the branch's state before the configuration is validated.
            // EventNotify later keeps this value current.
            BranchState = Channel.Device.DlHelper.GetBranchState(BranchName);

            SplitPartCounter = 1;
            // 60 seconds per part and a single part by default; callers may change both before
            // Start.
            SplitPartDuration = 60;

            // Only a storage named "TS" builds the ancillary and KLV switch configurations, and
            // each is dropped again unless its node is fully configured.
            if (Name == "TS")
            {
                SwitchAncConf = new SwitchConf(channel.Device.DlHelper, item_cs["SwitchAnc"]);
                SwitchKlvConf = new SwitchConf(channel.Device.DlHelper, item_cs["SwitchKlv"]);

                if (!SwitchAncConf.IsConfigured)
                {
                    SwitchAncConf = null;
                }
                if (!SwitchKlvConf.IsConfigured)
                {
                    SwitchKlvConf = null;
                }
            }

            // Must come after every attribute above is read, because the check uses the branch,
            // writer and multiplexer names.
            isProperlyLoaded = CheckConfiguration();

            if (isProperlyLoaded)
            {
                // The timer is created disarmed so no tick can run before Start sets a due time.
                splitTimer = new Timer(SplitTimer_Tick);
                splitTimer.Change(Timeout.Infinite, Timeout.Infinite);
                stopWatch = new Stopwatch();
                isPaused = false;
                // The four reads fill savePath, enableCBR, multipleAudioCount and the
                // status-monitor fields from the device. LoadStorage may also write a fallback
                // path.
                LoadStorage();
                LoadMultiplexer();
                LoadSlaveStreams();
                LoadStatusMonitor();
            }
        }

        /// <summary>
        /// Handles a device event and returns true only for an input-found event on this channel's
        /// video input. Branch events update BranchState but return false, and any other event is
        /// ignored.
        /// </summary>
        public bool EventNotify(DL_EVENT_MNG pEvent)
        {
            Boolean result = false;

            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.DL_EVENT_BRANCH_FRAME_MISSED:
                case DL_EVENT_ENUM.DL_EVENT_BRANCH_STARTED:
                case DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPED:
                case DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSED:
                case DL_EVENT_ENUM.DL_EVENT_BRANCH_RESUMED:
                case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_STATE_CHANGE:
                case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_PREPARING:
                case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_RUNNING:
                case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_STOPPING:
                    // The event's message carries the branch name, so events for other branches
                    // sharing the device leave this storage alone.
                    if (BranchName == pEvent.strMsg)
                    {
                        VIT_BRANCH_STATE state = VIT_BRANCH_STATE.VIT_BRANCH_NONE;
                        switch (pEvent.uEventId)
                        {
                            case DL_EVENT_ENUM.DL_EVENT_BRANCH_STARTED:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_RUNNING;
                                break;
                            case DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSED:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_PAUSED;
                                break;
                            case DL_EVENT_ENUM.DL_EVENT_BRANCH_RESUMED:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_RUNNING;
                                break;
                            case DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPED:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_STOP;
                                break;
                            // Both preparing and running device notifications map to
                            // VIT_BRANCH_PREPARING. Only the explicit started or resumed events
                            // set VIT_BRANCH_RUNNING and so enable Split.
                            case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_PREPARING:
                            case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_RUNNING:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_PREPARING;
                                break;
                            // A device state change and a missed frame are both recorded as
                            // VIT_BRANCH_ERROR_RESTART.
                            case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_STATE_CHANGE:
                            case DL_EVENT_ENUM.DL_EVENT_BRANCH_FRAME_MISSED:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_ERROR_RESTART;
                                break;
                            case DL_EVENT_ENUM.DL_EVENT_DEVICE_BRANCH_STOPPING:
                                state = VIT_BRANCH_STATE.VIT_BRANCH_STOPPING;
                                break;
                        }
                        BranchState = state;
                    }
                    break;
                case DL_EVENT_ENUM.DL_EVENT_INPUT_STATE:
                    {
                        INPUT_STATE inputState = pEvent.stInputState;
                        IInput input = Channel.Input;
                        // Matches the unique id and video port of the channel's current input, and
                        // reacts only to the found state. A lost signal or a null Input returns
                        // false without a refresh.
                        if (input != null && input.VideoUniqueId == inputState.eUniqueId && input.VideoPort == inputState.eVideoInput && inputState.eState == INPUT_SIGNAL_STATE.INPUT_SIGNAL_FOUND)
                        {
                            if (View != null) View.RaiseUpdateEvent();
                            result = true;
                        }
                        break;
                    }
            }

            return result;
        }

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Ensures the save directory exists, lets BeforeStart handlers cancel, and starts the
        /// branch. On success it arms the split timer if AutoSplit is on, starts the switches and
        /// raises AfterStart; on failure it traces the error and reports it through DlError.
        /// </summary>
        public void Start()
        {
            // Clears the field directly, so no UpdateView call happens here, unlike the
            // StateMessage setter.
            stateMessage = "";
            // Path.GetDirectoryName returns null for a null path, so the fallback passes an empty
            // string instead. A bare file-name pattern also gives an empty directory.
            Helper.CheckIfDirectoryExists(Path.GetDirectoryName(SavePath) ?? "");

            var beforeArgs = new BeforeBranchEventArgs(this, BranchName);
            if (BeforeStart != null)
            {
                BeforeStart(this, beforeArgs);
            }
            if (beforeArgs.Cancel)
            {
                return;
            }

            if (Channel.Device.DlHelper.StartBranch(BranchName))
            {
                if (AutoSplit)
                {
                    // The remaining-part count is reset only at Start, not at Resume, so a pause
                    // keeps the parts already counted.
                    if (UsePartsCounter)
                    {
                        SplitRestCounter = SplitPartCounter;
                    }
                    // Due time and period are the same, so the first tick comes one full part
                    // after start. With the default 60 the timer fires every 60000 ms.
                    splitTimer.Change(SplitPartDuration * 1000, SplitPartDuration * 1000);
                }

                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("'{0}' started", Name));

                // The switches are started only after the branch itself started. If the start
                // failed they are left as they were.
                if (SwitchAncConf != null)
                {
                    SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_SWITCH);
                }

                if (SwitchKlvConf != null)
                {
                    SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_SWITCH);
                }

                if (AfterStart != null)
                {
                    AfterStart(this, new AfterBranchEventArgs(this, BranchName));
                }
            }
            else
            {
                var message = String.Format("Error while starting '{0}'", Name);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
            }
        }

        /// <summary>
        /// Lets BeforeStop handlers cancel, puts the switches into pass mode, then stops the
        /// branch. The switch commands are sent even if stopping the branch fails afterwards.
        /// </summary>
        public void Stop()
        {
            stateMessage = "";
            var beforeArgs = new BeforeBranchEventArgs(this, BranchName);
            if (BeforeStop != null)
            {
                BeforeStop(this, beforeArgs);
            }
            if (beforeArgs.Cancel)
            {
                return;
            }

            if (SwitchAncConf != null)
            {
                SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_PASS);
            }

            if (SwitchKlvConf != null)
            {
                SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_PASS);
            }

            if (Channel.Device.DlHelper.StopBranch(BranchName))
            {
                // Zeroing the counter and disarming the timer happen only after a successful stop.
                // A failed stop leaves the timer running.
                SplitRestCounter = 0;
                splitTimer.Change(Timeout.Infinite, Timeout.Infinite);

                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("'{0}' stopped", Name));

                if (AfterStop != null)
                {
                    AfterStop(this, new AfterBranchEventArgs(this, BranchName));
                }
            }
            else
            {
                var message = String.Format("Error while stopping '{0}'", Name);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
            }
        }

        /// <summary>
        /// Puts the switches on hold before pausing the branch. On success it disarms the split
        /// timer but keeps SplitRestCounter, so Resume can continue the part count.
        /// </summary>
        public void Pause()
        {
            var beforeArgs = new BeforeBranchEventArgs(this, BranchName);
            if (BeforePause != null)
            {
                BeforePause(this, beforeArgs);
            }
            if (beforeArgs.Cancel)
            {
                return;
            }

            if (SwitchAncConf != null)
            {
                SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_HOLD);
            }

            if (SwitchKlvConf != null)
            {
                SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_START_HOLD);
            }

            if (Channel.Device.DlHelper.PauseBranch(BranchName))
            {
                splitTimer.Change(Timeout.Infinite, Timeout.Infinite);
                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("'{0}' paused", Name));

                if (AfterPause != null)
                {
                    AfterPause(this, new AfterBranchEventArgs(this, BranchName));
                }
            }
            else
            {
                var message = String.Format("Error while pausing '{0}'", Name);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
            }
        }

        /// <summary>
        /// Releases the switch hold before resuming the branch, then re-arms the timer with a full
        /// period. The time already spent in the interrupted part is not credited.
        /// </summary>
        public void Resume()
        {
            var beforeArgs = new BeforeBranchEventArgs(this, BranchName);
            if (BeforeResume != null)
            {
                BeforeResume(this, beforeArgs);
            }
            if (beforeArgs.Cancel)
            {
                return;
            }

            if (SwitchAncConf != null)
            {
                SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_STOP_HOLD);
            }

            if (SwitchKlvConf != null)
            {
                SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_CODE_STOP_HOLD);
            }

            if (Channel.Device.DlHelper.ResumeBranch(BranchName))
            {
                if (AutoSplit)
                {
                    splitTimer.Change(SplitPartDuration * 1000, SplitPartDuration * 1000);
                }
                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("'{0}' resumed", Name));

                if (AfterResume != null)
                {
                    AfterResume(this, new AfterBranchEventArgs(this, BranchName));
                }
            }
            else
            {
                var message = String.Format("Error while resuming '{0}'", Name);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
            }
        }

        /// <summary>
        /// Posts control command VIT_CONTROL_CODE_COMMAND2 for this branch through the device's
        /// command interface. It does nothing unless BranchState is VIT_BRANCH_RUNNING, so a
        /// paused, preparing or stopped branch is never split.
        /// </summary>
        public void Split()
        {
            if (BranchState != VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
            {
                return;
            }

            var cmd = new DL_CONTROL_COMMAND_MNG
            {
                strBranch = BranchName,
                lControlCode = (int)VIT_CONTROL_CODE.VIT_CONTROL_CODE_COMMAND2,
                lReturnParameter = 0
            };

            if (Channel.Device.DlHelper.DorsaLista.PostAndExecuteCommand(ref cmd))
            {
                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("'{0}' splitted", BranchName));
            }
            else
            {
                var message = String.Format("Error while '{0}' splitting file.", BranchName);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
            }
        }

        /// <summary>
        /// Checks, in order, that the branch exists, that the file-writer component exists and that
        /// its path parameter is named, and stops at the first failure with a specific trace. The
        /// multiplexer is checked only when UseCBR is true, so an unconfigured multiplexer disables
        /// CBR instead of failing. Slave streams and the status monitor are not checked.
        /// </summary>
        private bool CheckConfiguration()
        {
            if (!Channel.Device.DlHelper.CheckBranchExistence(BranchName))
            {
                // An empty name and a name missing from the assembly get different messages, so
                // the trace shows whether the configuration or the assembly is at fault.
                TraceHelper.Write(
                    TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(BranchName)
                    ? "Unable initialize Storage: Node 'Branch', attribute 'Name' is empty or does not exist."
                    : string.Format("Unable initialize Storage: Branch '{0}' is not found in current assembly.", BranchName));
                return false;
            }

            if (!Channel.Device.DlHelper.CheckComponentExistence(FileWriterComponentName))
            {
                TraceHelper.Write(
                    TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(FileWriterComponentName)
                    ? "Unable initialize Storage: Node 'FileWriter', attribute 'Component' is empty or does not exist."
                    : String.Format("Unable initialize Storage: Node 'FileWriter', component '{0}' is not found in current assembly.", FileWriterComponentName));
                return false;
            }

            if (string.IsNullOrWhiteSpace(FileWriterPathProperty))
            {
                TraceHelper.Write(TraceInfoLevel.ERROR,
                    "Unable initialize Storage: Node 'FileWriter', attribute 'PathParam' is empty or does not exist.");
                return false;
            }

            if (UseCBR)
            {
                if (!Channel.Device.DlHelper.CheckComponentExistence(MultiplexerComponentName))
                {
                    TraceHelper.Write(
                        TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(MultiplexerComponentName)
                        ? "Unable initialize Storage: Node 'Multiplexer', attribute 'Component' is empty or does not exist."
                        : String.Format("Unable initialize Storage: Node 'Multiplexer', component '{0}' is not found in current assembly.", MultiplexerComponentName));
                    return false;
                }

                if (string.IsNullOrWhiteSpace(MultiplexerRCMProperty))
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'RateControlModeParam' is empty or does not exist.");
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EncodingModeVBRValue))
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'ModeVBR' is empty or does not exist.");
                    return false;
                }

                if (string.IsNullOrWhiteSpace(EncodingModeCBRValue))
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'ModeCBR' is empty or does not exist.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets savePath from the file writer. If the device reports a blank path, it falls back to
        /// the configured DefaultPath, then to a built-in pattern chosen by Name, and writes the
        /// chosen value to the device. For example, for Name "MP4" with an empty device path and no
        /// DefaultPath it writes "stream_%d_%t.mp4".
        /// </summary>
        private void LoadStorage()
        {
            if (!isProperlyLoaded)
            {
                return;
            }

            object o = "";
            // If the parameter cannot be read, savePath keeps its previous value and nothing is
            // written.
            if (!Channel.Device.DlHelper.GetComponentParameter(FileWriterComponentName, FileWriterPathProperty, ref o))
            {
                return;
            }
            // noPath marks that the value did not come from the device, so it has to be written
            // back before being accepted.
            bool noPath = string.IsNullOrWhiteSpace(o as String);
            if (noPath)
            {
                //assign the default saving string from configuration file
                o = FileWriterDefaultPathValue;
            }
            if (string.IsNullOrWhiteSpace(o as String))
            {
                noPath = true;
                // A Name outside these five cases leaves o blank, so nothing is written and
                // savePath is left unchanged.
                switch (Name)
                {
                    case "TS":
                        o = "stream_%d_%t.ts";
                        break;
                    case "MP4":
                        o = "stream_%d_%t.mp4";
                        break;
                    case "HEVC":
                        o = "h265stream_%d_%t.ts";
                        break;
                    case "MPEG-1":
                        o = "mp1_stream_%d_%t.mpg";
                        break;
                    case "MPEG-2":
                        o = "mp2_stream_%d_%t.ts";
                        break;
                    default:
                        break;
                }
            }
            if (noPath && !string.IsNullOrWhiteSpace((string)o))
            {
                // After a fallback, savePath is updated only if the device accepted the write. A
                // rejected write leaves the old path.
                noPath = !Channel.Device.DlHelper.SetComponentParameter(FileWriterComponentName, FileWriterPathProperty, o);
                if (noPath)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error initiating '{0}' component, '{1}' property as '{2}'", FileWriterComponentName, FileWriterPathProperty, o));
                }
                else
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}' component, '{1}' property as '{2}'", FileWriterComponentName, FileWriterPathProperty, o));
                }
            }
            if (!noPath)
            {
                savePath = (string)o;
                TraceHelper.Write(TraceInfoLevel.TRACE, String.Format("Save path for '{0}' is '{1}'", FileWriterComponentName, savePath));
            }
        }

        /// <summary>
        /// Sets enableCBR to true only when the reported rate-control mode equals the configured
        /// ModeCBR text exactly; any other value, VBR included, gives false. A failed read leaves
        /// enableCBR unchanged.
        /// </summary>
        private void LoadMultiplexer()
        {
            if (!isProperlyLoaded)
            {
                return;
            }

            object o = "";
            if (!Channel.Device.DlHelper.GetComponentParameter(MultiplexerComponentName, MultiplexerRCMProperty, ref o))
            {
                return;
            }

            enableCBR = (string)o == EncodingModeCBRValue;
        }

        /// <summary>
        /// Turns the device's block map back into a stream count by finding its position in
        /// nChannelsMap. For example, a reported 0x1f1 gives 3.
        /// </summary>
        private void LoadSlaveStreams()
        {
            if (!isProperlyLoaded)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(SlaveStreamsComponentName) || string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty))
            {
                return;
            }

            object o = 0;
            if (!Channel.Device.DlHelper.GetComponentParameter(SlaveStreamsComponentName, SlaveStreamsBlockMapProperty, ref o))
            {
                return;
            }
            // A reported value that matches no table entry gives -1, which is stored as 0.
            int count = Array.IndexOf(nChannelsMap, o);
            multipleAudioCount = (count < 0) ? 0 : (count > 8 ? 8 : count);
        }

        /// <summary>
        /// Reads the on/off state and both positions in three independent reads. A failed read
        /// leaves only that field unchanged, and the same object o is reused across the three
        /// calls.
        /// </summary>
        private void LoadStatusMonitor()
        {
            if (!isProperlyLoaded)
            {
                return;
            }

            object o = 0;
            if (Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorProperty, ref o))
            {
                statusMonitorActive = (int)o == 1;
            }
            if (Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionXProperty, ref o))
            {
                statusMonitorPositionXValue = (int)o;
            }
            if (Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionYProperty, ref o))
            {
                statusMonitorPositionYValue = (int)o;
            }
        }

        /// <summary>
        /// Runs on a System.Threading.Timer callback thread once per part. With UsePartsCounter and
        /// SplitPartCounter 3, the first two ticks bring the counter to 2 and 1 and split, and the
        /// third brings it to 0 and calls Stop instead of splitting. A counter of 1 stops at the
        /// first tick with no split.
        /// </summary>
        private void SplitTimer_Tick(object state)
        {
            if (UsePartsCounter)
            {
                SplitRestCounter--;

                if (SplitRestCounter <= 0)
                {
                    // Stop also disarms the timer and resets the counter. Returning here keeps
                    // Split from running on a branch that is being stopped.
                    Stop();
                    return;
                }
            }

            Split();
            // Refreshes the view after each split.
            if (View != null) View.RaiseUpdateEvent();
        }

        private string stateMessage;
        /// <summary>
        /// Status text for the view. Assigning it refreshes the view through UpdateView, while
        /// Start and Stop clear the field directly without a refresh.
        /// </summary>
        public string StateMessage
        {
            get
            {
                return stateMessage;
            }
            set
            {
                stateMessage = value;
                if (View != null)
                {
                    View.UpdateView();
                }
            }
        }
    }
}
