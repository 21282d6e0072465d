using System;

using System.Windows.Forms;

using SampleAppCommon;
using dlCsharpShell;

namespace WinFSampleApp.Controls
{
  /// <summary>
  /// Summary description for StreamRTSPView.
  /// </summary>
  public partial class StreamRTSPView : System.Windows.Forms.UserControl, IStreamerView {
    #region callback dialog pattern

    public IFeatureObject FeatureObject  { get; private set; }

    public IStreamer Streamer {
      get { return FeatureObject as IStreamer; }
    }

    public event System.EventHandler UpdateControlView;

    #endregion // callback dialog pattern

    #region constructors

    /// <summary>constructor.</summary>
    public StreamRTSPView() {
      InitializeComponent();
    }

    /// <summary>constructor with streamer.</summary>
    public StreamRTSPView(IFeatureObject streamer) : this() {

      FeatureObject            = streamer;

      //update the group box title with the sink name
      gbItemTitle.Text = streamer.Title;
    } // StreamRTSPView

    #endregion // constructors

    #region IEngineStateNotify

    public void NotifyEngineStateChanged(EntityEventType eventType) {
      //n.a.
    } // NotifyEngineStateChanged

    #endregion // IEngineStateNotify

    #region IUpdateView

    /// <summary>UpdateView update the ui controls view.</summary>
    public void UpdateView() {
      // Streamer callbacks may arrive on another thread. The update is then queued to the UI
      // thread and this call returns without waiting.
      if(InvokeRequired) {
        BeginInvoke(new MethodInvoker(UpdateView));
        return;
      }

      ParseRtspUri(Streamer.StreamAddress);

      int portNumber;
      // The server port is stored apart from the URI. Non-numeric text shows 8554.
      edtRtspServerPort.Value             = int.TryParse(Streamer.StreamPort, out portNumber) ? portNumber : 8554;

      // Settings and Start are available only while the branch is deactivated. Stop applies when
      // activated or frozen, Pause only when activated, and Resume only when frozen.
      edtChannelName.Enabled              = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      edtTargetAddress.Enabled            = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      edtTargetPort.Enabled               = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      edtTTL.Enabled                      = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      edtRtspServerPort.Enabled           = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;

      btnStart.Enabled                    = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      btnStop.Enabled                     =
        Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED ||
        Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
      btnPause.Enabled                    = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED;
      btnResume.Enabled                   = Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;

      lblBranchState.Text = String.IsNullOrWhiteSpace(Streamer.StateMessage)
        ? Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState)
        : String.Format("{0}; {1}",  Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState), Streamer.StateMessage);
    } // UpdateView

    /// <summary>RaiseUpdateEvent raise the callback update event.</summary>
    public void RaiseUpdateEvent() {
      if(UpdateControlView != null) {
        UpdateControlView(this, new EventArgs());
      }
    } // RaiseUpdateEvent

    #endregion // IUpdateView

    #region IResizeView

    /// <summary>ResizeView resize the ui view.</summary>
    public void ResizeView() {
      //n.a.
    } // ResizeView

    /// <summary>GetHeight height.</summary>
    public int GetHeight() {
      return Height;
    } // GetHeight

    #endregion // IResizeView

    #region private helpers

    private string ComposeRtspUri() {

      string targetAddress = edtTargetAddress.Text.Trim();

      //format string should use [::FFFF:239.0.0.0] as argument
      if (targetAddress.Contains(":")){
        targetAddress = String.Format("[{0}]", targetAddress);
      }
      return String.Format("{0}=1,2:{1}:{2}:{3}",  edtChannelName.Text.Trim(),
        targetAddress,
        Convert.ToInt32(edtTargetPort.Value), 
        Convert.ToInt32(edtTTL.Value));
    } // ComposeRtspUri

    /// <summary>
    /// Reverse of ComposeRtspUri. A missing or non-numeric port or TTL falls back to 40002 or 10.
    /// </summary>
    private void ParseRtspUri(string uri) {

      bool isIpV6          = uri.Contains("[") && uri.Contains("]");
      string ipV6Address   = "";

      //parse the IPv6 Address first if the address is IPv6
      //because IPv6 format is like [::123.234.345.456]
      //the uri string needs to be replaced to avoid messing up channel name in string splitter
      if(isIpV6) {
        int ipStartIndex = uri.IndexOf('[');
        int ipEndIndex   = uri.IndexOf(']');
        ipV6Address      = uri.Substring(ipStartIndex, ipEndIndex - ipStartIndex + 1);
        uri              = uri.Replace(ipV6Address, ""); // replace IPv6 address with empty char
        ipV6Address      = ipV6Address.Trim(new[] { '[', ']' }); //remove the parenthesis
      }

      //parse the rtsp uri
      string[] uriArray = uri.Split(new[]{':'});
      string channelPayload = uriArray[0];
      int separatorIndex    = channelPayload.IndexOf('=');
      // The channel name is the text before '='. With no '=' the whole first field is used.
      edtChannelName.Text   = separatorIndex < 0 ? channelPayload : channelPayload.Substring(0, separatorIndex);

      // For IPv4 the address is the second field. With IPv6 that field is empty and the extracted
      // address is kept instead.
      if(ipV6Address == "" && uriArray.Length > 1) { //if not IPv6
        ipV6Address = uriArray[1];
      }
      edtTargetAddress.Text = ipV6Address;

      int result;
      // Assigning Value outside Minimum..Maximum throws. That range is 1025..65535 here and 1..255
      // for TTL, so out-of-range numbers also get the default.
      try {
        edtTargetPort.Value = uriArray.Length > 2 && int.TryParse(uriArray[2], out result)
          ? result : 40002;
      } catch {
        edtTargetPort.Value = 40002;
      }

      try {
        edtTTL.Value        = uriArray.Length > 3 && int.TryParse(uriArray[3], out result)
          ? result : 10;
      } catch {
        edtTTL.Value = 10;
      }
    } // ParseRtspUri

    #endregion // private helpers

    #region widget events handling

    private void edtChannelName_Leave(object sender, EventArgs e) {
      //format string should not use '[' and ']' as channel name
      //they are used to indicate IP addresses (e.g. [::FFFF:239.0.0.0])
      edtChannelName.Text = edtChannelName.Text.Trim().Replace('[', '_').Replace(']', '_');
      // Every field's Leave handler rebuilds the whole address from all four fields.
      Streamer.StreamAddress = ComposeRtspUri();

    } // edtChannelName_Leave

    private void edtRtspServerPort_Leave(object sender, EventArgs e) {
      Streamer.StreamPort = Convert.ToInt32(edtRtspServerPort.Value).ToString();
    } // edtRtspServerPort_Leave

    private void edtTargetAddress_Leave(object sender, EventArgs e) {
      Streamer.StreamAddress = ComposeRtspUri();
    } // edtTargetAddress_Leave

    private void edtTargetPort_Leave(object sender, EventArgs e) {
      Streamer.StreamAddress = ComposeRtspUri();
    } // edtTargetPort_Leave

    private void edtTTL_Leave(object sender, EventArgs e) {
      Streamer.StreamAddress = ComposeRtspUri();
    } // edtTTL_Leave

    private void btnStart_Click(object sender, EventArgs e) {
      Streamer.Start();
    } // btnStart_Click

    private void btnStop_Click(object sender, EventArgs e) {
      Streamer.Stop();
    } // btnStop_Click

    private void btnPause_Click(object sender, EventArgs e) {
      Streamer.Pause();
    } // btnPause_Click

    private void btnResume_Click(object sender, EventArgs e) {
      Streamer.Resume();
    } // btnResume_Click

    #endregion // widget events handling
  }
}
