/*
 * Shows one device as a group box with its state, current assembly, reference file, two action
 * buttons and a panel of input views. A caller refreshes it through UpdateView. UpdateView moves
 * itself onto the UI thread, recolours the state label, swaps the button icons and passes an
 * enabled flag to the device's channel view. The two availability setters and RaiseUpdateEvent
 * send each refresh to an UpdateControlView subscriber if there is one, or else straight to
 * UpdateView. Input views are added to and removed from a panel that holds a placeholder label
 * when empty, and every such change recomputes the stacked group box heights.
 */
namespace WpfSampleApp.Controls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Media.Imaging; 

    using dlCsharpShell;
    using SampleAppCommon;

    /// <summary>
    /// Interaction logic for DeviceDashboardView.xaml
    /// </summary>
    public partial class DeviceDashboardView : UserControl, IDeviceView
    {
        #region Private Field

        /// <summary>
        /// Enables the property page button only together with READY status. It is changed through
        /// IsAvailablePropertyPageModule, so each change triggers a refresh.
        /// </summary>
        private Boolean isAvailablePropertyPageModule = false;
        private Boolean isAvailablePreviewModule = false;

        #endregion

        #region Public Property

        public IDevice Device { get; private set; }
        #endregion

        #region Public Events

        public event EventHandler UpdateControlView;
        public event EventHandler ShowPPRequest;
        public event EventHandler ShowOSDRequest;
        public event EventHandler ShowPWRequest;
        public event EventHandler ShowUpgradeRequest;
        /// <summary>
        /// Write-only property. Storing the flag alone would leave the buttons stale, so the setter
        /// also raises a refresh, which goes to an UpdateControlView subscriber when one is
        /// attached.
        /// </summary>
        public Boolean IsAvailablePropertyPageModule 
        {
            set
            {
                this.isAvailablePropertyPageModule = value;
                this.RaiseUpdateEvent();
            }
        }
        public Boolean IsAvailablePreviewModule 
        {
            set
            {
                this.isAvailablePreviewModule = value;
                this.RaiseUpdateEvent();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Protected, so callers must supply a device. It loads the XAML and puts the greyed-out
        /// icons on both buttons until the first UpdateView replaces them.
        /// </summary>
        protected DeviceDashboardView()
        {
            this.InitializeComponent();            
            this.btnShowPropertyPage.Content = new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/edit_off.png", UriKind.RelativeOrAbsolute)) };
            this.btnShowPreview.Content = new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/GenVideoDoc_16x16_72_off.png", UriKind.RelativeOrAbsolute)) };            
        }

        /// <summary>
        /// Fills the labels with "---" placeholders until UpdateView reads real values from the
        /// device.
        /// </summary>
        public DeviceDashboardView(IDevice device) : this()
        {
            this.Device = device;
            this.gbDevice.Header = device.Name;
            this.lblDeviceState.Content = "---";
            this.lblAssembly.Content = "---";
            this.lblReferenceFile.Content = "---";

            // Assigned to the field rather than the property, so no refresh is raised while the
            // control is still being built. Preview availability starts on and property page
            // availability starts off.
            this.isAvailablePreviewModule = true;
        }
        #endregion

        public void NotifyEngineStateChanged(SampleAppCommon.EntityEventType eventType)
        {
        }

        /// <summary>
        /// Rereads every displayed value from Device on each call, so it can be repeated freely and
        /// from any thread.
        /// </summary>
        public void UpdateView()
        {
            // When called off the UI thread, it queues itself on the dispatcher and returns at
            // once, and the refresh then runs later on the UI thread.
            if (!this.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(this.UpdateView));
                return;
            }

            // Each known status maps to a label text and colour. Any other value shows "---" in
            // grey.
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


            // Update Assembly & Reference File
            this.lblAssembly.Content = this.Device.CurrentAssembly;

            // A null name becomes empty so that Length and IndexOf below never receive null.
            String rfname = this.Device.ReferenceFileName ?? "";
            if( rfname.Length > 0 && (Path.GetDirectoryName(rfname) ?? "") == Directory.GetCurrentDirectory() )
            {
                rfname = Path.GetFileName(rfname);
            }
            // A WPF Label treats an underscore as an access-key marker and hides it, so the first
            // underscore is doubled to make it display, e.g. ref_a.xml becomes ref__a.xml.
            int underscoreIndex = rfname.IndexOf('_');
            if( underscoreIndex >= 0 )
            {
                rfname = rfname.Substring(0, underscoreIndex) + "__" + rfname.Substring(underscoreIndex+1);
            }

            this.lblReferenceFile.Content = rfname;

            // The property page button is usable only when the module is available and the device
            // is READY. In every other case it is disabled and shows the off icon.
            Boolean isEnableProperty = isAvailablePropertyPageModule && this.Device.DeviceStatus == DL_DEVICE_STATUS.DL_DEVICE_STATUS_READY;
            this.btnShowPropertyPage.IsEnabled = isEnableProperty;
            this.btnShowPropertyPage.Content = (isEnableProperty ) ?
                                                    new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/edit.png", UriKind.RelativeOrAbsolute)) } :
                                                    new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/edit-off.png", UriKind.RelativeOrAbsolute)) };


            // Preview follows the same rule. When it is enabled, the green icon marks a channel
            // whose preview is active, and a null Channel counts as inactive.
            Boolean isEnablePreview = isAvailablePreviewModule && this.Device.DeviceStatus == DL_DEVICE_STATUS.DL_DEVICE_STATUS_READY;
            this.btnShowPreview.IsEnabled = isEnablePreview;
            if (isEnablePreview)
                this.btnShowPreview.Content = (this.Device.Channel == null || !this.Device.Channel.Preview.PreviewActive) ?
                                                        new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/GenVideoDoc_16x16_72.png", UriKind.RelativeOrAbsolute)) } :
                                                        new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/GenVideoDoc_16x16_72_green.png", UriKind.RelativeOrAbsolute)) };
            else
                this.btnShowPreview.Content = new Image { Source = new BitmapImage(new Uri("/CSharpWpfSampleApplication;component/Images/GenVideoDoc_16x16_72_off.png", UriKind.RelativeOrAbsolute)) };                 
                
            // Passes the status on to the channel view on every refresh.
            this.SetEnableChannelViews();
        }

        /// <summary>
        /// A subscriber to UpdateControlView takes over refreshing. With no subscriber, the view
        /// refreshes itself immediately.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if (this.UpdateControlView != null)
                this.UpdateControlView(this, new EventArgs());
            else
                this.UpdateView();
        }

        public void ResizeView()
        {
        }

        /// <summary>
        /// Recomputes the panel heights before reading ActualHeight. Convert.ToInt32 rounds that
        /// value to the nearest integer, with halves going to even.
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
            // A Label child is the empty-panel placeholder that RemoveInputView adds, so the panel
            // is cleared before the first real view goes in.
            if(this.pnlInputs.Children.OfType<Label>().Any() )          // remove first
            {
                this.pnlInputs.Children.Clear();
            }
            // The cast throws InvalidCastException unless the input view is a UserControl.
            this.pnlInputs.Children.Add((UserControl)inputView);
            this.ResizeComponents();
        }

        /// <summary>
        /// Remove the InputControl View
        /// </summary>
        /// <param name="inputView"></param>
        public void RemoveInputView(IInputView inputView)
        {
            this.pnlInputs.Children.Remove((UserControl)inputView);
            // After the last view is removed, a placeholder label is added so the panel is not
            // blank. AddInputView clears it again.
            if( this.pnlInputs.Children.Count == 0 )
            {
                this.pnlInputs.Children.Add(new Label() { Content = "No inputs defined" } );
            }
            this.ResizeComponents();
        }

        #region Private methods

        /// <summary>
        /// Set whether to process channels or not
        /// </summary>        
        private void SetEnableChannelViews()
        {
            // NONE and ERROR disable the channel view and the other listed statuses enable it. Any
            // unlisted value leaves the default of disabled.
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

            // Skipped when the device has no channel.
            if (this.Device.Channel != null) this.Device.Channel.ChannelView.SetEnableView(isEnabled);
        }

        private void ResizeComponents()
        {
            // Only UserControl children are counted, so the placeholder label adds no height.
            // Example: two input views of height 30 give a panel of 60, an inputs box of 88 and a
            // device box of info + reference file + 114.
            this.pnlInputs.Height = this.pnlInputs.Children.OfType<UserControl>().Sum((ctl) => ctl.Height);
            this.gbInputs.Height = this.pnlInputs.Height + 28; 
            this.gbDevice.Height =  this.pnlDeviceInfo.Height
                                    + this.pnlReferenceFile.Height
                                    + this.gbInputs.Height
                                    + 26;
        }
        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Raises ShowPPRequest and does nothing when there is no subscriber.
        /// </summary>
        private void btnShowPropertyPage_Click(object sender, EventArgs e)
        {
            if (this.ShowPPRequest != null)
                this.ShowPPRequest(this, new EventArgs());
        }

        /// <summary>
        /// Raises ShowPWRequest and does nothing when there is no subscriber.
        /// </summary>
        private void btnShowPreview_Click(object sender, EventArgs e)
        {
            if (this.ShowPWRequest != null)
                this.ShowPWRequest(this, new EventArgs());
        }

        #endregion

    }
}
