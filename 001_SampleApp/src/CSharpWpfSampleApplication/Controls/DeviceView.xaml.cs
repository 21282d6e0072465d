/*
 * Shows a device as a compact row with its name and a coloured state label, refreshed by
 * UpdateView on the UI thread. It fulfils the same device view contract as the dashboard, but here
 * the module availability setters, input view methods and resizing do nothing, so GetHeight just
 * reports the laid-out height. RaiseUpdateEvent sends refreshes to an UpdateControlView subscriber
 * if there is one and otherwise refreshes directly. Every refresh also passes an enabled flag,
 * derived from the status, to the device's channel view.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using dlCsharpShell;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for DeviceView.xaml
    /// </summary>
    public partial class DeviceView : UserControl, IDeviceView
    {
        public IDevice Device { get; private set; }

        public event EventHandler UpdateControlView;
        public event EventHandler ShowPPRequest;
        public event EventHandler ShowOSDRequest;
        public event EventHandler ShowPWRequest;
        public event EventHandler ShowUpgradeRequest;
        /// <summary>
        /// Both setters discard the value. This view has no property page or preview buttons, so
        /// availability changes trigger no refresh.
        /// </summary>
        public Boolean IsAvailablePropertyPageModule
        { set {} }
        public Boolean IsAvailablePreviewModule
        { set {} }

        #region Constructor
        protected DeviceView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the device name at once and a placeholder state until the first UpdateView.
        /// </summary>
        public DeviceView(IDevice device) : this()
        {
            this.Device = device;
            this.lblDeviceName.Content = device.Name;
            this.lblDeviceState.Content = "---";
        }
        #endregion

        public void NotifyEngineStateChanged(SampleAppCommon.EntityEventType eventType)
        {
        }
        
        public void UpdateView()
        {
            // When called from a worker thread, the call is queued on the dispatcher and returns
            // at once. The lambda then re-enters UpdateView on the UI thread, where CheckAccess
            // succeeds.
            if (!this.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                {
                    this.UpdateView();
                }));
                return;
            }

            // Uses the same status-to-text and colour mapping as the dashboard view. Unknown
            // values show "---" in grey.
            switch (this.Device.DeviceStatus)
            {
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_NONE:
                    this.lblDeviceState.Content = "OFF";
                    this.lblDeviceState.Foreground = Brushes.Maroon;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_READY:
                    this.lblDeviceState.Content = "Ready";
                    this.lblDeviceState.Foreground = Brushes.Green;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_TRANSIT:
                    this.lblDeviceState.Content = "Transition";
                    this.lblDeviceState.Foreground = Brushes.Gray;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_ERROR:
                    this.lblDeviceState.Content = "Error";
                    this.lblDeviceState.Foreground = Brushes.Red;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_NOMEM:
                    this.lblDeviceState.Content = "No memory";
                    this.lblDeviceState.Foreground = Brushes.Red;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_END:
                    this.lblDeviceState.Content = "End";
                    this.lblDeviceState.Foreground = Brushes.Maroon;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_ERRORMASK:
                    this.lblDeviceState.Content = "Error mask";
                    this.lblDeviceState.Foreground = Brushes.Red;
                    break;
                default:
                    this.lblDeviceState.Content = "---";
                    this.lblDeviceState.Foreground = Brushes.Gray;
                    break;
            }

            // Update device name
            this.lblDeviceName.Content = this.Device.Name;
            
            // Passes the status on to the channel view on every refresh.
            this.SetEnableChannelViews();
        }

        /// <summary>
        /// With no UpdateControlView subscriber, the view refreshes itself immediately.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if( this.UpdateControlView != null )
                this.UpdateControlView(this, new EventArgs());
            else
                this.UpdateView();
        }

        public void ResizeView()
        {
        }

        /// <summary>
        /// ResizeComponents is empty here, so this only rounds ActualHeight to an integer.
        /// </summary>
        public int GetHeight()
        {
            this.ResizeComponents();
            return Convert.ToInt32(this.ActualHeight);
        }

        /// <summary>
        /// Add the Input Control View 
        /// </summary>
        /// <param name="inputView"></param>
        public void AddInputView(IInputView inputView)
        {
        }

        /// <summary>
        /// Remove the InputControl View
        /// </summary>
        /// <param name="inputView"></param>
        public void RemoveInputView(IInputView inputView)
        {
        }

        #region Private methods

        /// <summary>
        /// Set whether to process channels or not
        /// </summary>        
        private void SetEnableChannelViews()
        {
            // NONE and ERROR disable the channel view and the other listed statuses enable it. An
            // unlisted value keeps the default of disabled.
            Boolean isEnabled = false;
            switch (this.Device.DeviceStatus)
            {
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_NONE:
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_ERROR:
                    isEnabled = false;
                    break;
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_TRANSIT:
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_READY:
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_END:
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_NOMEM:
                case DL_DEVICE_STATUS.DL_DEVICE_STATUS_ERRORMASK:
                    isEnabled = true;
                    break;
            }

            this.Device.Channel.ChannelView.SetEnableView(isEnabled);
        }

        private void ResizeComponents()
        {
        }
        #endregion
    }
}
