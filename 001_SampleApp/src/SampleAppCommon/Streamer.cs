  /*
   * Wraps one configured output stream of a channel. It reads component and property names from a
   * configuration node, checks them against the device, and exposes address, port, rate-control
   * mode, slave-stream count and status-monitor settings as properties. Each of these setters
   * writes through Channel.Device.DlHelper.SetComponentParameter, traces the outcome, then calls
   * the matching Load method, which reads the value back into the private field, so getters report
   * what the device holds rather than what was requested. Start, Stop, Pause and Resume drive the
   * named branch. Before handlers can cancel, and on success the same control code goes to any
   * configured switch settings.
   */
  using System;
  using System.Text;
  using dlCsharpShell;
  namespace SampleAppCommon
  {
    /// <summary>
    /// Properties with a private setter are assigned only in the constructor; View, Title,
    /// BranchState and the cached device values are the parts that change afterwards.
    /// </summary>
    public class Streamer : IStreamer
    {
      #region IStreamer members
        public ConfigSetting ConfigNode { get; private set; }
      public IChannel Channel { get; private set; }
      #endregion IStreamer members


      #region IFeatureObject members
      public IFeatureObjectView View { get; set; }
      public string Name { get; private set; }
      public string Title { get; set; }
      #endregion IFeatureObject members


      #region Branch
      public string BranchName { get; private set; }
      #endregion Branch
      #region Encoder link
        public string EncoderKey { get; private set; }
      #endregion


      #region Streamer
      public string StreamingComponentName  { get; private set; }
      public string StreamingAddressProperty { get; private set; }
      public string StreamingPortProperty { get; private set; }
      public string StreamingAddressLabel { get; private set; }
      public string StreamingPortLabel { get; private set; }
      public string StreamingAuthUserProperty  { get; private set; }
      public string StreamingAuthPassProperty  { get; private set; }
      public string SlaveStreamsComponentName  { get; private set; }
      public string SlaveStreamsBlockMapProperty  { get; private set; }
      public string SlaveStreamsShiftProperty  { get; private set; }
      public bool IsMultipleAudio
      {
        get
        {
          // True only when both the slave-stream component and its block-map property are
          // configured; the shift property is optional and plays no part in this test.
          return !string.IsNullOrWhiteSpace(SlaveStreamsComponentName) && !string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty);
        }
      }
      #region Multiple audio
        /// <summary>
        /// Indexed by slave-stream count 0 to 8. The setter writes entry [count] to the block-map
        /// property, and LoadSlaveStreams turns a read value back into a count by its position
        /// here, so the entries must stay distinct and in this order.
        /// </summary>
        private readonly int[] nChannelsMap = new int[] { 0x1FF, 0x1FE, 0x1F9, 0x1F1, 0x1E1, 0x1C1, 0x181, 0x101, 0x001 };
      /// <summary>
      /// Starts at 0 and is changed only by LoadSlaveStreams, never directly by the setter.
      /// </summary>
      private int multipleAudioCount;
      public int MultipleAudioCount
      {
        get { return multipleAudioCount; }
        set
        {
          // Without both names there is nothing to write, so the request is dropped and the count
          // stays as it was.
          if (string.IsNullOrWhiteSpace(SlaveStreamsComponentName) || string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty))
            return;

          // Compared before clamping, so asking for 12 while the count is 8 still passes and
          // writes the entry for 8 again.
          if (value == multipleAudioCount)
            return;

          // Clamps to the table's range: -3 becomes 0 and 12 becomes 8, and a count of 3 sends
          // nChannelsMap[3].
          int _newCount = (value < 0) ? 0 : ((value > 8) ? 8 : value);
          int _blockMap = nChannelsMap[_newCount];

          // A failed write is only traced; the cached count is still refreshed from the device
          // below, so it keeps reporting the device's value.
          if (Channel.Device.DlHelper.SetComponentParameter(SlaveStreamsComponentName, SlaveStreamsBlockMapProperty, _blockMap))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'=0x{1:x4} for streamer '{2}'", SlaveStreamsBlockMapProperty, _blockMap, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'=0x{1:x4} for streamer '{2}'", SlaveStreamsBlockMapProperty, _blockMap, Name));
          }

          // The shift write is independent of the block-map result and runs whenever its property
          // is configured.
          if (!string.IsNullOrWhiteSpace(SlaveStreamsComponentName) && !string.IsNullOrWhiteSpace(SlaveStreamsShiftProperty))
          {
            // 0 - HEVC, 999 - other stream
            int _shift = Name.StartsWith("HEVC") ? 0 : 999;
            if (Channel.Device.DlHelper.SetComponentParameter(SlaveStreamsComponentName, SlaveStreamsShiftProperty, _shift))
            {
              TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                            string.Format("Set '{0}'={1} for storage '{2}'", SlaveStreamsShiftProperty, _shift, Name));
            }
            else
            {
              TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                            string.Format("Error on setting '{0}'={1} for storage '{2}'", SlaveStreamsShiftProperty, _shift, Name));
            }
          }

          // Reads the block map back and derives multipleAudioCount from it; this is the only way
          // the setter's change reaches the field.
          LoadSlaveStreams();
        }
      }
      #endregion Multiple audio

      #region Stream address
      /// <summary>
      /// Last address read back by LoadStreamer; the setter never assigns it directly.
      /// </summary>
      private string  streamAddress;
      public string StreamAddress
      {
        get { return streamAddress; }
        set
        {
          // Skips the device call when the cache already matches. Because the cache holds only
          // read-back values, repeating a request the device rejected tries the write again.
          if (streamAddress == value)
            return;

          if (Channel.Device.DlHelper.SetComponentParameter(StreamingComponentName, StreamingAddressProperty, value))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", StreamingAddressProperty, value, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", StreamingAddressProperty, value, Name));
          }

          // Refreshes both streamAddress and streamPort from the device before the view is told to
          // redraw, so the view shows read-back values.
          LoadStreamer();

          if (View != null)
            View.RaiseUpdateEvent();
        }
      }
      #endregion Stream address

      #region Stream port
      private string  streamPort;
      public string StreamPort
      {
        get { return streamPort; }
        set
        {
          if (streamPort == value)
            return;

          // For names other than RTMP, port text that parses is sent as an int, e.g. "5000"
          // becomes 5000. RTMP ports and text that does not parse are sent as the original string.
          object valInObj = value;
          int port;

          if (Name != "RTMP" && int.TryParse(value, out port))
          {
            valInObj = port;
          }

          if (Channel.Device.DlHelper.SetComponentParameter(StreamingComponentName, StreamingPortProperty, valInObj))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", StreamingPortProperty, value, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", StreamingPortProperty, value, Name));
          }

          LoadStreamer();

          if (View != null)
            View.RaiseUpdateEvent();
        }
      }
      #endregion Stream port
      #endregion Streamer
      #region Multiplexer
      public string MultiplexerComponentName  { get; private set; }
      public string MultiplexerRCMProperty { get; private set; }
      public string EncodingModeVBRValue { get; private set; }
      public string EncodingModeCBRValue { get; private set; }


      #region Bitrate mode (VBR/CBR)
      /// <summary>
      /// Reset to false at the start of every LoadMultiplexer, so it is true only after the device
      /// reported the CBR mode value.
      /// </summary>
      private bool    enableCBR;
      public bool EnableCBR
      {
        get { return enableCBR; }
        set
        {
          // When any of the four multiplexer settings is blank, the mode cannot be written, so the
          // request is ignored.
          if (!UseCBR)
            return;

          if (enableCBR == value)
            return;

          // True sends the configured CBR mode text and false sends the VBR mode text.
          string _newValue = value ? EncodingModeCBRValue : EncodingModeVBRValue;

          if (Channel.Device.DlHelper.SetComponentParameter(MultiplexerComponentName, MultiplexerRCMProperty, _newValue))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", MultiplexerRCMProperty, _newValue, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", MultiplexerRCMProperty, _newValue, Name));
          }

          LoadMultiplexer();

          if (View != null)
            View.RaiseUpdateEvent();
        }
      }

      public bool UseCBR
      {
        get
        {
          // True only when the component, the rate-control property and both mode values are all
          // non-blank; CheckConfiguration and the EnableCBR setter both depend on it.
          return !string.IsNullOrWhiteSpace(MultiplexerComponentName) && 
                 !string.IsNullOrWhiteSpace(MultiplexerRCMProperty) && !string.IsNullOrWhiteSpace(EncodingModeCBRValue) && !string.IsNullOrWhiteSpace(EncodingModeVBRValue);
        }
        set
        {
        }
      }

      /// <summary>
      /// Set from the ModeHidden attribute; EnableCBR does not consult it, so hiding the mode does
      /// not block writes.
      /// </summary>
      public bool HideCBRInView { get; private set; }
      #endregion Bitrate mode (VBR/CBR)
      #endregion Multiplexer
      #region Switch Settings
      /// <summary>
      /// Created only for the entry named "UDP", and set back to null when its node is not
      /// configured, so every branch command checks for null before using it.
      /// </summary>
      public SwitchConf SwitchAncConf { get; private set; }
      public SwitchConf SwitchKlvConf { get; private set; }
      #endregion Switch Settings
      #region Branch Events
      /// <summary>
      /// Each Before event gets a BeforeBranchEventArgs whose Cancel flag stops the branch command;
      /// the matching After event is raised only when the command succeeded.
      /// </summary>
      public event BeforeBranchEventHandler BeforeStart;
      public event AfterBranchEventHandler AfterStart;


      public event BeforeBranchEventHandler BeforeStop;
      public event AfterBranchEventHandler AfterStop;


      public event BeforeBranchEventHandler BeforePause;
      public event AfterBranchEventHandler AfterPause;


      public event BeforeBranchEventHandler BeforeResume;
      public event AfterBranchEventHandler AfterResume;
      #endregion Branch Events
      #region Branch State
      /// <summary>
      /// Read from the device once in the constructor; Start, Stop, Pause and Resume in this class
      /// do not update it.
      /// </summary>
      public VIT_BRANCH_STATE BranchState { get; set; }
      #endregion Branch State


      #region Configuration
      /// <summary>
      /// Fixed in the constructor from CheckConfiguration. Every Load method returns at once while
      /// it is false, so setters on a badly configured entry still write to the device but never
      /// refresh their cached values.
      /// </summary>
      private readonly bool isProperlyLoaded;
      public bool IsProperlyLoaded { get { return isProperlyLoaded; } }
      #endregion Configuration

      #region Command Monitor
      #region Status Monitor
      public string StatusMonitorComponentName { get; private set; }
      public string StatusMonitorProperty { get; private set; }
      public string StatusMonitorPositionXProperty { get; private set; }
      public string StatusMonitorPositionYProperty { get; private set; }
      #region Graph Monitor On/Off
      private bool statusMonitorActive;
      public bool StatusMonitorActive
      {
        get { return statusMonitorActive; }
        set
        {
          if (statusMonitorActive == value)
            return;

          // The device parameter is an int flag, so true is written as 1 and false as 0;
          // LoadStatusMonitor reverses this.
          int _mapValue = value ? 1 : 0;

          if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorProperty, _mapValue))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", StatusMonitorProperty, value, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", StatusMonitorProperty, value, Name));
          }

          // Unlike the address, port and mode setters, the status-monitor setters refresh the
          // cache without raising a view update.
          LoadStatusMonitor();
        }
      }
      #endregion Graph Monitor On/Off
      #region Position

      private int statusMonitorPositionXValue;
      public int StatusMonitorPositionXValue
      {
        get { return statusMonitorPositionXValue; }
        set
        {
          if (statusMonitorPositionXValue == value)
            return;

          // No range check is made here; the position goes to the device exactly as given.
          if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionXProperty, value))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", StatusMonitorPositionXProperty, value, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", StatusMonitorPositionXProperty, value, Name));
          }

          LoadStatusMonitor();
        }
      }

      private int  statusMonitorPositionYValue;
      public int StatusMonitorPositionYValue
      {
        get { return statusMonitorPositionYValue; }
        set
        {
          if (statusMonitorPositionYValue == value)
            return;

          if (Channel.Device.DlHelper.SetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionYProperty, value))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                          string.Format("Set '{0}'={1} for streamer '{2}'", StatusMonitorPositionYProperty, value, Name));
          }
          else
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                                          string.Format("Error on setting '{0}'={1} for streamer '{2}'", StatusMonitorPositionYProperty, value, Name));
          }

          LoadStatusMonitor();
        }
      }
      #endregion Position

      #region Status Message
      /// <summary>
      /// Start and Stop assign this field directly, bypassing the setter, so their messages do not
      /// call View.UpdateView.
      /// </summary>
      private string stateMessage;
      public string StateMessage
      {
        get { return stateMessage; }
        set
        {
          // Stored with no equality check, and the view is asked to update on every assignment.
          stateMessage = value;
          if (View != null)
            View.UpdateView();
        }
      }
      #endregion Status Message



      #endregion Status Monitor
      #endregion Command Monitor



      /// <summary>
      /// Reads all names from item_cs's child nodes, validates them, and fills the cached values
      /// from the device only when validation passes. isProperlyLoaded must be assigned before the
      /// Load calls, because each Load returns early while it is false.
      /// </summary>
      public Streamer(IChannel channel, ConfigSetting item_cs, string encoderKey)
      {
        ConfigNode = item_cs;
        Channel   = channel;
        EncoderKey  = encoderKey;

        Name        = item_cs.GetAttribute("Name");
        Title       = item_cs.GetAttribute("Title");

        // Blank names read from these nodes are later treated as not configured by
        // CheckConfiguration and by the IsMultipleAudio and UseCBR tests.
        ConfigSetting _streamerCS  = item_cs["Streamer"];
        ConfigSetting _multiplexerCS  = item_cs["Multiplexer"];
        ConfigSetting _statusMonitorCS  = item_cs["StatusMonitor"];
        ConfigSetting  _branchCS   = item_cs["Branch"];
        ConfigSetting _audioCS = item_cs["SlaveStreams"];

        StreamingComponentName  = _streamerCS.GetAttribute("Component");
        StreamingPortProperty   = _streamerCS.GetAttribute("PortParam");
        StreamingAddressProperty = _streamerCS.GetAttribute("IpParam");
        StreamingPortLabel   = _streamerCS.GetAttribute("PortLabel");
        StreamingAddressLabel = _streamerCS.GetAttribute("IpLabel");
        StreamingAuthUserProperty  = _streamerCS.GetAttribute("UserParam");
        StreamingAuthPassProperty   = _streamerCS.GetAttribute("PassParam");
        SlaveStreamsComponentName  = _audioCS.GetAttribute("Component");
        SlaveStreamsBlockMapProperty = _audioCS.GetAttribute("BlockedStreamsParam");
        SlaveStreamsShiftProperty = _audioCS.GetAttribute("SlavesShiftParam");
        MultiplexerComponentName  = _multiplexerCS.GetAttribute("Component");
        MultiplexerRCMProperty   = _multiplexerCS.GetAttribute("RateControlModeParam");
        EncodingModeVBRValue   = _multiplexerCS.GetAttribute("ModeVBR");
        EncodingModeCBRValue  = _multiplexerCS.GetAttribute("ModeCBR");

        // Only the text "true", in any letter case, hides the mode; any other value leaves it
        // shown.
        HideCBRInView = _multiplexerCS.GetAttribute("ModeHidden").ToLower() == "true";

        StatusMonitorComponentName  = _statusMonitorCS.GetAttribute("Component");
        StatusMonitorProperty  = _statusMonitorCS.GetAttribute("StatusParam");
        StatusMonitorPositionXProperty = _statusMonitorCS.GetAttribute("XPositionParam");
        StatusMonitorPositionYProperty  = _statusMonitorCS.GetAttribute("YPositionParam");

        BranchName  = _branchCS.GetAttribute("Name");
        // Queried before validation, so it is read even when the branch turns out not to exist.
        BranchState    = this.Channel.Device.DlHelper.GetBranchState(BranchName);

        // Only the entry named "UDP" gets switch settings; for any other name both stay null.
        if (Name == "UDP")
        {
          SwitchAncConf  = new SwitchConf(channel.Device.DlHelper, item_cs["SwitchAnc"]);
          SwitchKlvConf  = new SwitchConf(channel.Device.DlHelper, item_cs["SwitchKlv"]);

          // An unconfigured switch is dropped to null, so later branch commands skip it.
          if (!SwitchAncConf.IsConfigured)
            SwitchAncConf = null;
          if (!SwitchKlvConf.IsConfigured)
            SwitchKlvConf = null;
        }

        isProperlyLoaded = CheckConfiguration();

        if (isProperlyLoaded)
        {
          LoadStreamer();
          LoadMultiplexer();
          LoadSlaveStreams();
          LoadStatusMonitor();
        }
      }


      public void NotifyEngineStateChanged(EntityEventType eventType)
      {
      }

      public void Start()
      {
        // RTMP gets a connecting notice and other names start with an empty message; the field is
        // set directly, so the view is not told.
        if (Name == "RTMP")
          stateMessage = "Connecting to server...";
        else
          stateMessage = "";
        // Cancel is read only after every BeforeStart handler has run, so the last value any
        // handler leaves decides whether the start goes ahead.
        BeforeBranchEventArgs before = new BeforeBranchEventArgs(this, BranchName);
        if (BeforeStart != null)
        {
          BeforeStart(this, before);
        }
        if (before.Cancel)
          return;

        // On success the start code goes to each configured switch before AfterStart is raised. On
        // failure neither happens; the error is traced and reported through DlError.
        if (Channel.Device.DlHelper.StartBranch(BranchName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                        string.Format("'{0}' started", Name));

          if (SwitchAncConf != null)
            SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_START);
          if (SwitchKlvConf != null)
            SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_START);

          if (AfterStart != null)
          {
            AfterStart(this, new AfterBranchEventArgs(this, BranchName));
          }
        }
        else
        {
          string _msg = string.Format("Error while starting '{0}'", Name);
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, _msg);
          DlError.NotifyAboutError(_msg);
        }
      }

      public void Stop()
      {
        // The message, including the RTMP connecting notice, is cleared before BeforeStop runs,
        // even if a handler then cancels the stop.
        stateMessage = "";
        BeforeBranchEventArgs before = new BeforeBranchEventArgs(this, BranchName);
        if (BeforeStop != null)
        {
          BeforeStop(this, before);
        }
        if (before.Cancel)
          return;

        if (Channel.Device.DlHelper.StopBranch(BranchName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                        string.Format("'{0}' stopped", Name));

          if (SwitchAncConf != null)
            SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_STOP);
          if (SwitchKlvConf != null)
            SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_STOP);

          if (AfterStop != null)
          {
            AfterStop(this, new AfterBranchEventArgs(this, BranchName));
          }
        }
        else
        {
          string _msg = string.Format("Error while stopping '{0}'", Name);
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, _msg);
          DlError.NotifyAboutError(_msg);
        }
      }

      public void Pause()
      {
        // Pause and Resume follow the same order as Start and Stop but leave stateMessage
        // untouched.
        BeforeBranchEventArgs before = new BeforeBranchEventArgs(this, BranchName);
        if (BeforePause != null)
        {
          BeforePause(this, before);
        }
        if (before.Cancel)
          return;

        if (Channel.Device.DlHelper.PauseBranch(BranchName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                        string.Format("'{0}' paused", Name));

          if (SwitchAncConf != null)
            SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_PAUSE);
          if (SwitchKlvConf != null)
            SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_PAUSE);

          if (AfterPause != null)
          {
            AfterPause(this, new AfterBranchEventArgs(this, BranchName));
          }
        }
        else
        {
          string _msg = string.Format("Error while pausing '{0}'", Name);
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, _msg);
          DlError.NotifyAboutError(_msg);
        }
      }

      public void Resume()
      {
        BeforeBranchEventArgs before = new BeforeBranchEventArgs(this, BranchName);
        if (BeforeResume != null)
        {
          BeforeResume(this, before);
        }
        if (before.Cancel)
          return;

        if (Channel.Device.DlHelper.ResumeBranch(BranchName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                                        string.Format("'{0}' resumed", Name));

          if (SwitchAncConf != null)
            SwitchAncConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_RESUME);
          if (SwitchKlvConf != null)
            SwitchKlvConf.SwitchBranchCmd(VIT_CONTROL_CODE.VIT_CONTROL_RESUME);

          if (AfterResume != null)
          {
            AfterResume(this, new AfterBranchEventArgs(this, BranchName));
          }
        }
        else
        {
          string _msg = string.Format("Error while resuming '{0}'", Name);
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, _msg);
          DlError.NotifyAboutError(_msg);
        }
      }

      /// <summary>
      /// Checks run in order, and the first failure is traced and returns false, so later problems
      /// are not logged until earlier ones pass. Branch and streaming component must exist in the
      /// device, and the address and port property names must be non-blank.
      /// </summary>
      private bool CheckConfiguration()
      {
        if (!Channel.Device.DlHelper.CheckBranchExistence(BranchName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
            string.IsNullOrWhiteSpace(BranchName) ?
            "Unable initialize Streamer: Node 'Branch', attribute 'Name' is empty or does not exist." :
            string.Format("Unable initialize Streamer: Branch '{0}' is not found in current assembly.", BranchName));
          return false;
        }

        if (!Channel.Device.DlHelper.CheckComponentExistence(StreamingComponentName))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
            string.IsNullOrWhiteSpace(StreamingComponentName) ?
            "Unable initialize Streamer: Node 'FileWriter', attribute 'Component' is empty or does not exist." :
            string.Format("Unable initialize Streamer: Node 'FileWriter', component '{0}' is not found in current assembly.", StreamingComponentName));
          return false;
        }

        if (string.IsNullOrWhiteSpace(StreamingAddressProperty))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Stream: Node 'Streamer', attribute 'IpParam' is empty or does not exist.");
          return false;
        }

        if (string.IsNullOrWhiteSpace(StreamingPortProperty))
        {
          TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Stream: Node 'Streamer', attribute 'PortParam' is empty or does not exist.");
          return false;
        }

        // Only RTMP needs the user and password property names; other names pass without them.
        if (this.Name == "RTMP")
        {
          if (string.IsNullOrWhiteSpace(StreamingAuthUserProperty))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Stream: Node 'Streamer', attribute 'UserName' is empty or does not exist.");
            return false;
          }
          if (string.IsNullOrWhiteSpace(StreamingAuthPassProperty))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Stream: Node 'Streamer', attribute 'Password' is empty or does not exist.");
            return false;
          }
        }

        // The multiplexer is optional: when UseCBR is false these checks are skipped and EnableCBR
        // ignores writes.
        if (UseCBR)
        {
          if (!Channel.Device.DlHelper.CheckComponentExistence(MultiplexerComponentName))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
              string.IsNullOrWhiteSpace(MultiplexerComponentName) ?
              "Unable initialize Storage: Node 'Multiplexer', attribute 'Component' is empty or does not exist." :
              string.Format("Unable initialize Storage: Node 'Multiplexer', component '{0}' is not found in current assembly.", MultiplexerComponentName));
            return false;
          }

          if (string.IsNullOrWhiteSpace(MultiplexerRCMProperty))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'RateControlModeParam' is empty or does not exist.");
            return false;
          }

          if (string.IsNullOrWhiteSpace(EncodingModeVBRValue))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'ModeVBR' is empty or does not exist.");
            return false;
          }

          if (string.IsNullOrWhiteSpace(EncodingModeCBRValue))
          {
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, "Unable initialize Storage: Node 'Multiplexer', attribute 'ModeCBR' is empty or does not exist.");
            return false;
          }
        }
        return true;
      }


      private void LoadStreamer()
      {
        // While the entry failed validation nothing is read, and the cached address and port keep
        // their previous values, null at first.
        if (!isProperlyLoaded)
          return;

        if (string.IsNullOrWhiteSpace(StreamingComponentName))
          return;

        // The seeds match the types StreamPort's setter writes: a string for RTMP and an int for
        // other names, with the address seeded as a string.
        object val = "";
        object portValue;
        if (this.Name == "RTMP")
          portValue = "";
        else
          portValue = 0;

        // Each read updates its field only on success; a failed read leaves the old cached text.
        if (!string.IsNullOrWhiteSpace(StreamingAddressProperty) && Channel.Device.DlHelper.GetComponentParameter(StreamingComponentName, StreamingAddressProperty, ref val))
        {
          streamAddress = val.ToString();
        }

        if (!string.IsNullOrWhiteSpace(StreamingPortProperty) && Channel.Device.DlHelper.GetComponentParameter(StreamingComponentName, StreamingPortProperty, ref portValue))
        {
          // Stored as text, so an int port 5000 becomes "5000", the form the StreamPort setter
          // compares against.
          streamPort = portValue.ToString();
        }
      }


      private void LoadMultiplexer()
      {
        if (!isProperlyLoaded)
          return;

        // Reset first, so every early return below reports VBR.
        enableCBR = false;

        if (string.IsNullOrWhiteSpace(MultiplexerComponentName))
          return;

        object val = "";
        if (string.IsNullOrWhiteSpace(MultiplexerRCMProperty) || !Channel.Device.DlHelper.GetComponentParameter(MultiplexerComponentName, MultiplexerRCMProperty, ref val))
          return;

        // The read value is cast to string, so the device must return text; CBR is reported only
        // on an exact, case-sensitive match with EncodingModeCBRValue.
        enableCBR = (string) val == EncodingModeCBRValue;
      }

      private void LoadSlaveStreams()
      {
        if (!isProperlyLoaded)
          return;

        if (string.IsNullOrWhiteSpace(SlaveStreamsComponentName) || string.IsNullOrWhiteSpace(SlaveStreamsBlockMapProperty))
          return;

        // Seeded as an int; the lookup below compares the boxed read value with the table entries
        // by equality, so a value of another type finds no match.
        object val = 0;
        if (!Channel.Device.DlHelper.GetComponentParameter(SlaveStreamsComponentName, SlaveStreamsBlockMapProperty, ref val))
          return;

        // Position in nChannelsMap is the count: reading back nChannelsMap[3] gives 3, while a
        // value not in the table gives -1 and the count falls back to 0.
        int _index = Array.IndexOf(nChannelsMap, val);
        multipleAudioCount = (_index < 0) ? 0 : ((_index > 8) ? 8 : _index);
      }

      private void LoadStatusMonitor()
      {
        if (!isProperlyLoaded)
          return;

        if (string.IsNullOrWhiteSpace(StatusMonitorComponentName))
          return;

        // val is reused by all three reads, each overwriting it; the int casts require the device
        // to return boxed ints.
        object val = 0;
        if (!string.IsNullOrWhiteSpace(StatusMonitorProperty) && Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorProperty, ref val))
        {
          // Any value other than exactly 1 reads as inactive.
          statusMonitorActive = (int) val == 1;
        }

        if (!string.IsNullOrWhiteSpace(StatusMonitorPositionXProperty) && Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionXProperty, ref val))
        {
          statusMonitorPositionXValue = (int) val;
        }

        if (!string.IsNullOrWhiteSpace(StatusMonitorPositionYProperty) && Channel.Device.DlHelper.GetComponentParameter(StatusMonitorComponentName, StatusMonitorPositionYProperty, ref val))
        {
          statusMonitorPositionYValue = (int) val;
        }
      }


      public bool EventNotify(DL_EVENT_MNG pEvent)
      {
        // Returns false for every event and does nothing with it.
        return false;
      }
    }
  }
