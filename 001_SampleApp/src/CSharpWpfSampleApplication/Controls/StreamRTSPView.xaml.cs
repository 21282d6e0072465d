/*
 * Binds an RTSP streamer to a form. UpdateView reads the streamer's address, RTSP server port and
 * branch state into the fields and buttons, and the leave handlers write edited fields back. The
 * streamer keeps the address as one string. ComposeRtspUri builds it from the channel, target
 * address, port and TTL fields, and ParseRtspUri splits it back into them, so both must keep the
 * same "name=1,2:address:port:ttl" layout. Port and TTL values go through InRange both when shown
 * and when stored, and the buttons call the streamer's Start, Stop, Pause and Resume directly.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using dlCsharpShell;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for StreamRTSPView.xaml: an RTSP streamer.
    /// </summary>
    public partial class StreamRTSPView : UserControl, IStreamerView
    {
        public IFeatureObject FeatureObject { get; private set; }

        /// <summary>
        /// Null when the bound feature object is not an IStreamer.
        /// </summary>
        public IStreamer Streamer { get { return FeatureObject as IStreamer; } }

        public event EventHandler UpdateControlView;

        #region Constructors

        public StreamRTSPView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor binds a streamer; after the parameterless one, Streamer is null
        /// for UpdateView and the handlers.
        /// </summary>
        public StreamRTSPView(IFeatureObject streamer) : this()
        {
            FeatureObject = streamer;
            gbItemTitle.Header = streamer.Title;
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
            // update then runs later and asynchronously.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }
            ParseRtspUri(Streamer.StreamAddress);
            // An out-of-range or non-numeric port is shown clamped or defaulted, e.g. "70000"
            // shows as 65535 and "abc" as 8554.
            edtRtspServerPort.Text = InRange(Streamer.StreamPort, 1025, 65535, 8554).ToString();

            // Settings can be edited and streaming started only while the branch is deactivated;
            // Stop needs it activated or frozen, Pause activated, Resume frozen.
            bool idle = Streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED;
            edtChannelName.IsEnabled = edtTargetAddress.IsEnabled = edtTargetPort.IsEnabled = idle;
            edtTTL.IsEnabled = edtRtspServerPort.IsEnabled = btnStart.IsEnabled = idle;
            btnStop.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED || Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
            btnPause.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED;
            btnResume.IsEnabled = Streamer.BranchState == VIT_BRANCH_STATE.VBS_FROZEN;
            // A state message that isn't blank is appended after the branch state name, separated
            // by a semicolon.
            lblBranchState.Content = string.IsNullOrWhiteSpace(Streamer.StateMessage) ?
                Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState) :
                string.Format("{0}; {1}", Streamer.Channel.Device.DlHelper.BranchStateName(Streamer.BranchState), Streamer.StateMessage);
        }

        public void RaiseUpdateEvent()
        {
            // With no subscribers, nothing is raised.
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
            // Convert.ToInt32 rounds the double height to the nearest integer, halves to even, so
            // 120.5 gives 120.
            return Convert.ToInt32(ActualHeight);
        }

        #region Private helpers
        /// <summary>
        /// A number field's value: the text's number kept within min..max, the default when the text is no number.
        /// </summary>
        private static int InRange(string text, int min, int max, int defaultValue)
        {
            int value;
            // Example: InRange("0", 1, 255, 10) gives 1, and InRange("", 1, 255, 10) gives 10.
            return int.TryParse(text, out value) ? Math.Max(min, Math.Min(max, value)) : defaultValue;
        }

        /// <summary>
        /// The streamer address "name=1,2:address:port:ttl"; an IPv6 address is put in brackets.
        /// </summary>
        private string ComposeRtspUri()
        {
            string targetAddress = edtTargetAddress.Text.Trim();
            // Any colon is taken as an IPv6 address, which needs brackets because colons also
            // separate the fields.
            if (targetAddress.Contains(":"))
            {
                targetAddress = string.Format("[{0}]", targetAddress);
            }
            // Port and TTL fields are rewritten with their clamped values before composing, so the
            // form shows what is stored. Example: channel "cam", address "::1", port "80", TTL ""
            // give "cam=1,2:[::1]:1025:10".
            edtTargetPort.Text = InRange(edtTargetPort.Text.Trim(), 1025, 65535, 40002).ToString();
            edtTTL.Text = InRange(edtTTL.Text.Trim(), 1, 255, 10).ToString();
            return string.Format("{0}=1,2:{1}:{2}:{3}", edtChannelName.Text.Trim(), targetAddress, edtTargetPort.Text, edtTTL.Text);
        }

        /// <summary>
        /// Shows the parts of the streamer address in the fields.
        /// </summary>
        private void ParseRtspUri(string uri)
        {
            string ipV6Address = "";
            // The bracketed address is cut out first so its colons don't split the string;
            // "cam=1,2:[::1]:1025:10" leaves "cam=1,2::1025:10" with address "::1".
            if (uri.Contains("[") && uri.Contains("]"))
            {
                int ipStartIndex = uri.IndexOf('[');
                ipV6Address = uri.Substring(ipStartIndex, uri.IndexOf(']') - ipStartIndex + 1);
                uri = uri.Replace(ipV6Address, "");
                ipV6Address = ipV6Address.Trim('[', ']');
            }
            // Missing fields fall back: no second field gives an empty address, no third gives
            // port 40002, no fourth gives TTL 10.
            string[] uriArray = uri.Split(':');
            // Only the text before '=' is the channel name, so "cam=1,2" shows as "cam".
            int separatorIndex = uriArray[0].IndexOf('=');
            edtChannelName.Text = separatorIndex < 0 ? uriArray[0] : uriArray[0].Substring(0, separatorIndex);
            edtTargetAddress.Text = ipV6Address == "" && uriArray.Length > 1 ? uriArray[1] : ipV6Address;
            edtTargetPort.Text = InRange(uriArray.Length > 2 ? uriArray[2] : "", 1025, 65535, 40002).ToString();
            edtTTL.Text = InRange(uriArray.Length > 3 ? uriArray[3] : "", 1, 255, 10).ToString();
        }
        #endregion

        #region Events handler
        private void edtNumericField_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text whose first character isn't a digit is rejected, so keyboard input into
            // these fields is digits only.
            e.Handled = !char.IsDigit(e.Text, 0);
        }

        private void edtChannelName_Leave(object sender, RoutedEventArgs e)
        {
            // '[' and ']' mark IPv6 addresses in the streamer address
            edtChannelName.Text = edtChannelName.Text.Trim().Replace('[', '_').Replace(']', '_');
            // Editing any address field rebuilds and stores the whole address string.
            Streamer.StreamAddress = ComposeRtspUri();
        }

        private void edtRtspUri_Leave(object sender, RoutedEventArgs e)
        {
            Streamer.StreamAddress = ComposeRtspUri();
        }

        private void edtRtspServerPort_Leave(object sender, RoutedEventArgs e)
        {
            // The clamped text is stored, so this field never hands the streamer an out-of-range
            // or non-numeric port.
            edtRtspServerPort.Text = InRange(edtRtspServerPort.Text.Trim(), 1025, 65535, 8554).ToString();
            Streamer.StreamPort = edtRtspServerPort.Text;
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
