/*
 * A WinForms user control that shows and edits one streamer's address, port, CBR option and branch
 * state. UpdateView copies the streamer's values and state into the controls and enables only the
 * inputs and buttons that suit the current branch state. Edits flow the other way: each field
 * writes its value to the streamer when it loses focus, and each button forwards Start, Stop,
 * Pause or Resume. Streamer casts FeatureObject on every access, so the constructor that takes a
 * feature object must be used before any of these paths run.
 */
using System;

using System.Windows.Forms;

using SampleAppCommon;
using dlCsharpShell;

namespace WinFSampleApp.Controls
{
  /// <summary>
  /// Summary description for StreamView.
  /// </summary>
  public partial class StreamView : System.Windows.Forms.UserControl, IStreamerView {
    #region callback dialog pattern

    public IFeatureObject FeatureObject  { get; private set; }

    public IStreamer Streamer {
      get { return FeatureObject as IStreamer; }
    }

    public event System.EventHandler UpdateControlView;

    #endregion // callback dialog pattern

    #region constructors

    /// <summary>constructor.</summary>
    public StreamView() {
      InitializeComponent();
    }

    /// <summary>constructor with streamer.</summary>
    public StreamView(IFeatureObject streamer) : this() {

      // FeatureObject has to be set before the Streamer reads below, because Streamer is derived
      // from it on each access.
      FeatureObject            = streamer;

      //update the group box title with the sink name
      gbItemTitle.Text = streamer.Title;
      if (!string.IsNullOrEmpty(Streamer.StreamingAddressLabel)) {
        lblAddress.Text = Streamer.StreamingAddressLabel;
      }

      if (!string.IsNullOrEmpty(Streamer.StreamingPortLabel)) {
        lblPort.Text = Streamer.StreamingPortLabel;
      }

      // Places the port box six pixels right of the label, because the label auto-sizes and its
      // width may change after a custom text is set above.
      edtPort.Left = lblPort.Left + lblPort.Width + 6;
    } // StreamView

    #endregion // constructors

    #region IEngineStateNotify

    public void NotifyEngineStateChanged(EntityEventType eventType) {
      //n.a.
    } // NotifyEngineStateChanged

    #endregion // IEngineStateNotify

    #region IUpdateView

    /// <summary>UpdateView update the ui controls view.</summary>
    public void UpdateView() {
      // When called from a non-UI thread, this queues the same method onto the UI thread and
      // returns at once without waiting for it.
      if(InvokeRequired) {
        BeginInvoke(new MethodInvoker(UpdateView));
        return;
      }

      chbEnableCBR.Visible               = Streamer.UseCBR && !Streamer.HideCBRInView;
      chbEnableCBR.Checked               = Streamer.EnableCBR;
      // Settings stay editable only while the branch is deactivated, so they are locked while it
      // is activated or frozen.
      chbEnableCBR.Enabled               = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;

      edtAddress.Text                    = Streamer.StreamAddress;
      edtAddress.Enabled                 = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;

      edtPort.Text                       = Streamer.StreamPort;
      edtPort.Enabled                    = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;

      btnStart.Enabled                   = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
      // Enabled buttons follow the state: deactivated allows Start; activated allows Stop and
      // Pause; frozen allows Stop and Resume.
      btnStop.Enabled                    =
        Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED ||
        Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
      btnPause.Enabled                   = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED;
      btnResume.Enabled                  = Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;

      // Shows the state name alone, or "<state name>; <message>" when StateMessage has visible
      // text.
      lblBranchState.Text = String.IsNullOrWhiteSpace(Streamer.StateMessage)
        ? Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState)
        : String.Format("{0}; {1}",  Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState), Streamer.StateMessage);
    } // UpdateView

    /// <summary>RaiseUpdateEvent raise the callback update event.</summary>
    public void RaiseUpdateEvent() {
      // With no subscribers the event is null and nothing is raised.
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

    #region widget events handling

    private void edtAddress_Leave(object sender, EventArgs e) {
      Streamer.StreamAddress = edtAddress.Text.Trim();
    } // edtAddress_Leave

    private void edtPort_Leave(object sender, EventArgs e) {
      int portNumber;
      // For a streamer named "RTMP" the text is stored as is; for any other, text that is not an
      // integer, such as "abc", is rejected and the box reverts to the streamer's current port.
      if(Streamer.Name != "RTMP" && !int.TryParse(edtPort.Text.Trim(), out portNumber)) {
        edtPort.Text = Streamer.StreamPort;
      } else {
        Streamer.StreamPort = edtPort.Text.Trim();
      }
    } // edtPort_Leave

    private void chbEnableCBR_CheckedChanged(object sender, EventArgs e) {
      // This also runs when UpdateView changes Checked, which writes back the value it just read
      // from the streamer.
      Streamer.EnableCBR = chbEnableCBR.Checked;
    }

    private void btnStart_Click(object sender, EventArgs e) {
      Streamer.Start();
    }

    private void btnStop_Click(object sender, EventArgs e) {
      Streamer.Stop();
    }

    private void btnPause_Click(object sender, EventArgs e) {
      Streamer.Pause();
    }

    private void btnResume_Click(object sender, EventArgs e) {
      Streamer.Resume();
    }

    #endregion // widget events handling
  }
}
