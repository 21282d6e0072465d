/*
 * Shows a single line for a device: its name and a colored state label. It implements the same
 * device view contract as the dashboard, but its input, resize and module-availability members do
 * nothing. UpdateView moves itself onto the UI thread when needed, sets the state text and color
 * from the device status, and then passes an enable flag to the channel view. GetHeight returns
 * the control's current height, since no resizing logic runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dlCsharpShell;

namespace WinFSampleApp.Controls
{
    public partial class DeviceStateView : UserControl, SampleAppCommon.IDeviceView
    {
        /// <summary>
        /// Set only by the public constructor; read on every UpdateView.
        /// </summary>
        public SampleAppCommon.IDevice Device { get; private set; }

        // Events
        #region Events
        public event EventHandler UpdateControlView;
        public event EventHandler ShowPPRequest;
        public event EventHandler ShowOSDRequest;
        public event EventHandler ShowUpgradeRequest;
        public event EventHandler ShowPWRequest;
        #endregion Events

        // Public properties
        #region Public properties

        // Used by external entity to enable the View Property Page Feature
        public bool IsAvailablePropertyPageModule
        {
            // The value is discarded; this view has no property page or preview button to enable.
            set { }
        }

        public bool IsAvailablePreviewModule
        {
            set { }
        }
        #endregion Public properties

        /// <summary>
        /// Builds the designer layout only; Device stays null here.
        /// </summary>
        protected DeviceStateView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The state shows "---" until the first UpdateView.
        /// </summary>
        public DeviceStateView(SampleAppCommon.IDevice device)
            : this()
        {
            this.Device = device;

            this.lblDeviceName.Text = device.Name;
            this.lblDeviceState.Text = "---";
        }

        // IEngineStateNotify Methods
        #region IEngineStateNotify Methods
        public void NotifyEngineStateChanged(SampleAppCommon.EntityEventType eventType)
        {
            // Nothing to do here
        }
        #endregion IEngineStateNotify Methods

        // IUpdateView Methods
        #region IUpdateView Methods
        public void UpdateView()
        {
            // From a non-UI thread, the call is queued asynchronously on the owning thread and
            // this invocation returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.UpdateView));
                return;
            }

            // For example, DL_DEV_TRANSITION shows gray "Transition", and any status not listed
            // shows gray "---".
            switch (this.Device.DeviceStatus)
            {
                case DL_DEVICE_STATUS.DL_DEV_OFF:
                    this.lblDeviceState.Text = "OFF";
                    this.lblDeviceState.ForeColor = Color.Maroon;
                    break;
                case DL_DEVICE_STATUS.DL_DEV_READY:
                    this.lblDeviceState.Text = "Ready";
                    this.lblDeviceState.ForeColor = Color.Green;
                    break;

                case DL_DEVICE_STATUS.DL_DEV_TRANSITION:
                    this.lblDeviceState.Text = "Transition";
                    this.lblDeviceState.ForeColor = Color.Gray;
                    break;

                case DL_DEVICE_STATUS.DL_DEV_ERR_MASK:
                    this.lblDeviceState.Text = "Error mask";
                    this.lblDeviceState.ForeColor = Color.Red;
                    break;
                case DL_DEVICE_STATUS.DL_DEV_ERR_MEM:
                    this.lblDeviceState.Text = "No memory";
                    this.lblDeviceState.ForeColor = Color.Red;
                    break;
                case DL_DEVICE_STATUS.DL_DEV_ERROR:
                    this.lblDeviceState.Text = "Error";
                    this.lblDeviceState.ForeColor = Color.Red;
                    break;
                case DL_DEVICE_STATUS.DL_DEV_END:
                    this.lblDeviceState.Text = "End";
                    this.lblDeviceState.ForeColor = Color.Maroon;
                    break;

                default:
                    this.lblDeviceState.Text = "---";
                    this.lblDeviceState.ForeColor = Color.Gray;
                    break;
            }

            // Called last so the channel view's enabled state follows the status just shown.
            this.SetEnableChannelViews();
        }

        /// <summary>
        /// With a subscriber attached, refreshing is left to it; otherwise the view updates itself
        /// directly.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            // If there isn't any event register then update the
            // Control View directly
            if (this.UpdateControlView != null)
            {
                this.UpdateControlView(this, new EventArgs());
            }
            else
            {
                this.UpdateView();
            }
        }
        #endregion IUpdateView Methods

        // IResizeView Methods
        #region IResizeView Methods
        public void ResizeView()
        {
        }

        /// <summary>
        /// ResizeComponents does nothing, so this returns the height as it stands (15 from the
        /// designer unless the container changed it).
        /// </summary>
        public int GetHeight()
        {
            this.ResizeComponents();

            return this.Height;
        }
        #endregion IResizeView methods

        /// <summary>
        /// Input views are not displayed here; the call has no effect.
        /// </summary>
        public void AddInputView(SampleAppCommon.IInputView inputView)
        {
        }

        public void RemoveInputView(SampleAppCommon.IInputView inputView)
        {

        }

        /// <summary>
        /// Enabled for ready, transition, end and the two error-code statuses; disabled for error,
        /// off and unknown values.
        /// </summary>
        private void SetEnableChannelViews()
        {
            bool enable;
            switch (this.Device.DeviceStatus)
            {
                case DL_DEVICE_STATUS.DL_DEV_READY:
                case DL_DEVICE_STATUS.DL_DEV_TRANSITION:
                case DL_DEVICE_STATUS.DL_DEV_END:
                case DL_DEVICE_STATUS.DL_DEV_ERR_MASK:
                case DL_DEVICE_STATUS.DL_DEV_ERR_MEM:
                    enable = true;
                    break;
                case DL_DEVICE_STATUS.DL_DEV_ERROR:
                case DL_DEVICE_STATUS.DL_DEV_OFF:
                default:
                    enable = false;
                    break;
            }

            // No null check here: Device.Channel and its ChannelView must both be non-null
            // whenever UpdateView runs.
            this.Device.Channel.ChannelView.SetEnableView(enable);
        }

        private void ResizeComponents()
        {
        }
    }
}
