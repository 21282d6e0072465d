/*
 * Binds a UDP, RTP or RTMP streamer to a form. UpdateView copies the streamer's address, port, CBR
 * setting and branch state into the controls, and the leave and check handlers write edits
 * straight back to the streamer. Address and port are kept as single text values, with no
 * splitting or clamping. The buttons call the streamer's Start, Stop, Pause and Resume.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using dlCsharpShell;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for StreamView.xaml: a UDP, RTP or RTMP streamer.
    /// </summary>
    public partial class StreamView : UserControl, IStreamerView
    {
        public IFeatureObject FeatureObject { get; private set; }

        /// <summary>
        /// Null when the bound feature object is not an IStreamer.
        /// </summary>
        public IStreamer Streamer { get { return FeatureObject as IStreamer; } }

        public event EventHandler UpdateControlView;

        #region Constructors

        public StreamView()
        {
            InitializeComponent();
        }

        public StreamView(IFeatureObject streamer) : this()
        {
            FeatureObject = streamer;
            gbItemTitle.Header = streamer.Title;
            // The streamer may rename the address and port labels; an empty label text leaves the
            // label's current content.
            if (!string.IsNullOrEmpty(Streamer.StreamingAddressLabel))
            {
                lblAddress.Content = Streamer.StreamingAddressLabel;
            }
            if (!string.IsNullOrEmpty(Streamer.StreamingPortLabel))
            {
                lblPort.Content = Streamer.StreamingPortLabel;
            }
        }
        #endregion

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Update view
        /// </summary>
        public void UpdateView()
        {
            // A call from another thread is queued on the UI thread and returns at once, so the
            // update runs later.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }
            bool idle = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
            // The CBR box is shown only when the streamer uses CBR and doesn't ask to hide it, and
            // is editable only while idle.
            chbEnableCBR.Visibility = Streamer.UseCBR && !Streamer.HideCBRInView ? Visibility.Visible : Visibility.Collapsed;
            chbEnableCBR.IsChecked = Streamer.EnableCBR;
            chbEnableCBR.IsEnabled = idle;
            edtAddress.Text = Streamer.StreamAddress;
            edtAddress.IsEnabled = idle;
            edtPort.Text = Streamer.StreamPort;
            edtPort.IsEnabled = idle;
            btnStart.IsEnabled = idle;
            // Stop needs the branch activated or frozen, Pause activated, Resume frozen;
            // everything else is editable only when deactivated.
            btnStop.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED || Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
            btnPause.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED;
            btnResume.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
            lblBranchState.Content = string.IsNullOrWhiteSpace(Streamer.StateMessage) ?
                Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState) :
                string.Format("{0}; {1}", Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState), Streamer.StateMessage);
        }

        public void RaiseUpdateEvent()
        {
            if (UpdateControlView != null)
            {
                UpdateControlView(this, new EventArgs());
            }
        }

        public void ResizeView()
        {
        }

        public int GetHeight()
        {
            // Rounds the double height to the nearest integer, halves to even.
            return Convert.ToInt32(ActualHeight);
        }

        #region Events handler
        private void edtAddress_Leave(object sender, RoutedEventArgs e)
        {
            // The address is stored trimmed, without any check.
            Streamer.StreamAddress = edtAddress.Text.Trim();
        }

        private void edtPort_Leave(object sender, RoutedEventArgs e)
        {
            int portNumber;
            // For any streamer not named "RTMP", the port must parse as an integer or the field
            // reverts to the stored port; RTMP port text is stored as entered. No range is
            // enforced either way.
            if (Streamer.Name != "RTMP" && !int.TryParse(edtPort.Text.Trim(), out portNumber))
            {
                edtPort.Text = Streamer.StreamPort;
                return;
            }
            Streamer.StreamPort = edtPort.Text.Trim();
        }

        private void chbEnableCBR_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) check state counts as off.
            Streamer.EnableCBR = chbEnableCBR.IsChecked.HasValue && chbEnableCBR.IsChecked.Value;
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            Streamer.Start();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            Streamer.Stop();
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            Streamer.Pause();
        }

        private void btnResume_Click(object sender, RoutedEventArgs e)
        {
            Streamer.Resume();
        }
        #endregion
    }
}
