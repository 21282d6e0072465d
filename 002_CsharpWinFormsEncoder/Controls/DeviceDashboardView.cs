/*
 * Shows one device's status inside a group box: a colored state label, the current assembly, the
 * reference file name, a stacked list of input views, and two buttons that raise request events.
 * UpdateView moves itself onto the UI thread when needed. It then refreshes the labels, enables
 * each button only when the device is ready and the matching module flag is set, and passes an
 * enable flag to the channel view. AddInputView and RemoveInputView swap the placeholder label in
 * and out of the inputs panel and recompute heights, so GetHeight reflects the inputs present at
 * that moment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SampleAppCommon;
using dlCsharpShell;

namespace WinFSampleApp.Controls
{
    public partial class DeviceDashboardView : UserControl, IDeviceView
    {
        /// <summary>
        /// Set only by the public constructor. Every refresh reads status, assembly, reference file
        /// and channel from it, so it must be non-null before UpdateView runs.
        /// </summary>
        public IDevice Device { get; private set; }

        // Events
        #region Events
        public event EventHandler UpdateControlView;
        /// <summary>
        /// Raised by the property page button's click, and only when a handler is attached.
        /// </summary>
        public event EventHandler ShowPPRequest;
        public event EventHandler ShowOSDRequest;
        public event EventHandler ShowUpgradeRequest;
        public event EventHandler ShowPWRequest;
        #endregion Events

        // Public properties
        #region Public properties

        // Used by external entity to enable the View Property Page Feature
        private bool isAvailablePropertyPageModule = false;
        /// <summary>
        /// Write-only; assigning it refreshes the view at once, so the property page button follows
        /// the new value and Device must already be set.
        /// </summary>
        public bool IsAvailablePropertyPageModule
        {
            set
            {
                this.isAvailablePropertyPageModule = value;
                this.UpdateView();
            }
        }


        /// <summary>
        /// Starts false, but the public constructor sets this field to true directly, without
        /// triggering a refresh.
        /// </summary>
        private bool isAvailablePreviewModule = false;
        public bool IsAvailablePreviewModule
        {
            set
            {
                this.isAvailablePreviewModule = value;
                this.UpdateView();
            }
        }


        #endregion Public properties

        /// <summary>
        /// Builds the designer layout only; Device stays null here.
        /// </summary>
        protected DeviceDashboardView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Labels show "---" until the first UpdateView fills them from the device.
        /// </summary>
        public DeviceDashboardView(IDevice device) : this()
        {
            this.Device = device;

            this.gbDevice.Text = device.Name;
            this.lblDeviceState.Text = "---";
            this.lblAssembly.Text = "---";
            this.lblReferenceFile.Text = "---";

            // Set to be visible and later we'll hide/enable-disable depending
            // on some configurability.
            this.isAvailablePreviewModule = true;
        }

        // IEngineStateNotify Methods
        #region IEngineStateNotify Methods
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
            // Nothing to do here
        }
        #endregion IEngineStateNotify Methods

        // IUpdateView Methods
        #region IUpdateView Methods
        public void UpdateView()
        {
            // From a non-UI thread, the call is queued asynchronously on the owning thread and
            // this invocation returns, so controls are only touched on their own thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.UpdateView));
                return;
            }

            // Maps status to text and color, e.g. DL_DEV_ERR_MEM shows "No memory" in red; any
            // value not listed falls to the default and shows gray "---".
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

            this.lblAssembly.Text = this.Device.CurrentAssembly;

            string fileName = this.Device.ReferenceFileName;
            // Trims the path to its file name only when its directory string equals the current
            // directory, e.g. with current directory C:\work, "C:\work\ref.avi" shows "ref.avi"
            // while "C:\other\ref.avi" stays full; ?? "" covers a null directory result.
            if ((Path.GetDirectoryName(fileName) ?? "") == Directory.GetCurrentDirectory())
                fileName = Path.GetFileName(fileName);
            this.lblReferenceFile.Text = fileName;

            // Enable property page if privilege exist
            bool isEnableProperty = this.isAvailablePropertyPageModule &&
                                    Device.DeviceStatus == DL_DEVICE_STATUS.DL_DEV_READY;
            // Both buttons require DL_DEV_READY; any other status disables them whatever the
            // module flags say.
            this.btnShowPropertyPage.Enabled = isEnableProperty;

            // Enable/Disable preview button
            bool isEnablePreview = this.isAvailablePreviewModule &&
                                   Device.DeviceStatus == DL_DEVICE_STATUS.DL_DEV_READY;
            this.btnShowPreview.Enabled = isEnablePreview;

            // Shows a different icon for button preview
            if (isEnablePreview)
            {
                // The green icon means the channel exists and its preview is active; a disabled
                // button gets the "off" icon, the same as the designer default.
                this.btnShowPreview.Image = Device.Channel != null && Device.Channel.Preview.PreviewActive
                    ? Properties.Resources.GenVideoDoc_16x16_72_green
                    : Properties.Resources.GenVideoDoc_16x16_72;
            }
            else
            {
                this.btnShowPreview.Image = Properties.Resources.GenVideoDoc_16x16_72_off;
            }

            // Runs on every refresh so the channel view's enabled state tracks the device status.
            this.SetEnableChannelViews();
        }

        public void RaiseUpdateEvent()
        {
            // If there isn't any event register then update the
            // Control View directly
            if (this.UpdateControlView != null)
            {
                // With a subscriber, refreshing is left to that handler; UpdateView is only called
                // directly when nobody is subscribed.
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
        /// Recomputes the heights first so the returned value accounts for the inputs added or
        /// removed so far.
        /// </summary>
        public int GetHeight()
        {
            this.ResizeComponents();

            return this.Height;
        }
        #endregion IResizeView methods

        /// <summary>
        /// Removes every Label directly in the panel, the placeholder included; ToList copies them
        /// first so the live collection isn't modified while enumerated. The cast below requires
        /// inputView to be a Control.
        /// </summary>
        public void AddInputView(IInputView inputView)
        {
            // Remove the text "No inputs defined" if it's showing
            this.pnlInputs.Controls.OfType<Label>().ToList().ForEach(
                label => this.pnlInputs.Controls.Remove(label));

            // Add
            Control control = (Control)inputView;

            this.pnlInputs.Controls.Add(control);

            // Zero padding and margin keep the stacked heights equal to the plain sum that
            // ResizeComponents computes; width matches the panel at the time of adding.
            control.Width = this.pnlInputs.Width;
            control.Padding = new Padding(0);
            control.Margin = new Padding(0);

            this.ResizeComponents();
        }

        public void RemoveInputView(IInputView inputView)
        {
            // When the last input goes, a new placeholder Label is added so the panel is never
            // left blank.
            this.pnlInputs.Controls.Remove((Control)inputView);

            // If no input define, show label "No inputs defined"
            if (this.pnlInputs.Controls.Count == 0)
            {
                this.pnlInputs.Controls.Add(new Label
                {
                    Text = "No inputs defined"
                });
            }

            this.ResizeComponents();
        }

        /// <summary>
        /// Enables channel views for ready, transition, end and the two error-code statuses;
        /// disables for error, off and unknown values. Skipped when the channel or its view is
        /// null.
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

            if (this.Device.Channel != null && this.Device.Channel.ChannelView != null)
            {
                this.Device.Channel.ChannelView.SetEnableView(enable);
            }
        }

        /// <summary>
        /// Example with two 20 px inputs: panel 40, inputs box 60, control height 16 + 13 + 60 + 10
        /// + 26 = 125, using the designer heights of the info panel and the reference label.
        /// </summary>
        private void ResizeComponents()
        {
            // Resize Inputs box
            this.pnlInputs.Height = this.pnlInputs.Controls.Cast<Control>().Sum(control => control.Height);
            this.gbInputs.Height = this.pnlInputs.Height + 20;
            this.Height = this.pnlDeviceInfo.Height + this.lblReferenceFile.Height + this.gbInputs.Height + 10 + 26;
        }

        private void btnShowPropertyPage_Click(object sender, EventArgs e)
        {
            if (this.ShowPPRequest != null)
            {
                this.ShowPPRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised only when a handler is attached; the button is enabled only in the ready state
        /// with preview available.
        /// </summary>
        private void btnShowPreview_Click(object sender, EventArgs e)
        {
            if (this.ShowPWRequest != null)
            {
                this.ShowPWRequest(this, new EventArgs());
            }
        }
    }
}
