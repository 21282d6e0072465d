/*
 * Shows and toggles a channel's preview and audio meter. UpdateView copies the channel's preview
 * state into two branch-state labels and two check boxes and decides which boxes can be used. The
 * check box handlers write the user's choices back to Channel.Preview. Channel must be assigned
 * before UpdateView or any handler runs, because each of them reads it without a null check.
 * Turning preview off also turns the audio meter off, and turning preview back on restores the
 * meter if it was on before.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SampleAppCommon;
using TraceClient;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for PreviewView.xaml
    /// </summary>
    public partial class PreviewView : UserControl, IPreviewView, IUpdateView, IResizeView, IEngineStateNotify
    {
        public IChannel Channel { get; set; }


        /// <summary>
        /// Records whether the audio meter was active the last time preview was unchecked; it is
        /// read when preview is checked again.
        /// </summary>
        private bool AudioMeterPrevActivity = false;

        public event System.EventHandler UpdateControlView;
        
        public PreviewView()
        {
            InitializeComponent();

            lblPreviewBranchState.Content = "";
            lblAudioMeterBranchState.Content = "";
        }
        

        

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        public void UpdateView()
        {
            if (!CheckAccess())
            {
                // A call from off the UI thread is queued on the dispatcher and returns
                // immediately.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }

            lblPreviewBranchState.Content = Channel.Device.DlHelper.BranchStateName(Channel.Preview.PreviewBranchState);
            lblAudioMeterBranchState.Content = Channel.Device.DlHelper.BranchStateName(Channel.Preview.AudioMeterBranchState);
            chbPreview.IsEnabled = !string.IsNullOrEmpty(Channel.Preview.PreviewComponentName) && !string.IsNullOrEmpty(Channel.Preview.PreviewBranchName);
            // The meter box can be toggled only while preview is usable and active and both meter
            // names are set. For example, with preview off the meter box is disabled even if its
            // names are present.
            chbAudioMeter.IsEnabled = chbPreview.IsEnabled && Channel.Preview.PreviewActive && !string.IsNullOrEmpty(Channel.Preview.AudioMeterComponentName) && !string.IsNullOrEmpty(Channel.Preview.AudioMeterBranchName);
            chbPreview.IsChecked = Channel.Preview.PreviewActive;
            chbAudioMeter.IsChecked = Channel.Preview.AudioMeterActive;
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
            return System.Convert.ToInt32(ActualHeight);
        }

        #region Methods

        private void chbPreview_Checked(object sender, RoutedEventArgs e)
        {
            // Each guard writes the property only when it differs, so checking a box that already
            // matches the channel state changes nothing.
            if (!Channel.Preview.PreviewActive)
                Channel.Preview.PreviewActive = true;
            // Turns the meter back on if it was on when preview was last turned off.
            if (AudioMeterPrevActivity)
                Channel.Preview.AudioMeterActive = true;
        }

        private void chbPreview_Unchecked(object sender, RoutedEventArgs e)
        {
            if (Channel.Preview.PreviewActive)
                Channel.Preview.PreviewActive = false;
            // The meter state is saved before the meter is switched off; otherwise the restore in
            // chbPreview_Checked would always see false.
            AudioMeterPrevActivity = Channel.Preview.AudioMeterActive;
            if (Channel.Preview.AudioMeterActive)
                Channel.Preview.AudioMeterActive = false;
        }

        private void chbAudioMeter_Checked(object sender, RoutedEventArgs e)
        {
            if (!Channel.Preview.AudioMeterActive)
                Channel.Preview.AudioMeterActive = true;
        }

        private void chbAudioMeter_Unchecked(object sender, RoutedEventArgs e)
        {
            if (Channel.Preview.AudioMeterActive)
                Channel.Preview.AudioMeterActive = false;
        }
        #endregion
    }
}
