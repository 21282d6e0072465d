/*
 * Two check boxes turn a channel's preview and audio meter on or off, and two labels show each
 * branch's state under the device helper's name for it. UpdateView copies the channel's state into
 * the controls. The CheckedChanged handlers write the controls back into the channel, but only
 * where the two disagree.
 */
using System;
using System.Windows.Forms;

namespace WinFSampleApp.Controls
{
    using SampleAppCommon;

    public partial class PreviewView : UserControl, IPreviewView
    {
        /// <summary>
        /// Holds the audio meter state from when preview was last unchecked, so checking preview
        /// again turns the meter back on.
        /// </summary>
        private bool AudioMeterPrevActivity = false;

        public PreviewView()
        {
            InitializeComponent();
            
            lblPreviewBranchState.Text = "";
            lblAudioMeterBranchState.Text = "";
        }

        public void NotifyEngineStateChanged( EntityEventType eventType )
        {
        }

        public void UpdateView()
        {
            if ( InvokeRequired )
            {
                BeginInvoke( new MethodInvoker( UpdateView ) );
                return;
            }

            lblPreviewBranchState.Text = Channel.Device.DlHelper.BranchStateName( Channel.Preview.PreviewBranchState );
            lblAudioMeterBranchState.Text = Channel.Device.DlHelper.BranchStateName( Channel.Preview.AudioMeterBranchState );

            // Preview can be toggled only when both its component and branch names are set; the
            // audio meter also needs preview to be active.
            chbPreview.Enabled = ( ( !String.IsNullOrEmpty( Channel.Preview.PreviewComponentName ) )
                && ( !String.IsNullOrEmpty( Channel.Preview.PreviewBranchName ) ) );
            chbAudioMeter.Enabled = chbPreview.Enabled
                && Channel.Preview.PreviewActive
                && ( ( !String.IsNullOrEmpty( Channel.Preview.AudioMeterComponentName ) )
                && ( !String.IsNullOrEmpty( Channel.Preview.AudioMeterBranchName ) ) );

            // Changing Checked here fires the handlers below. The channel already matches, so
            // PreviewActive is not written, though unchecking preview still saves and clears the
            // meter state.
            chbPreview.Checked = Channel.Preview.PreviewActive;
            chbAudioMeter.Checked = Channel.Preview.AudioMeterActive;
        }

        public void RaiseUpdateEvent()
        {
            // Unlike InputViewShort, nothing is redrawn when no one has subscribed.
            if ( UpdateControlView != null )
            {
                UpdateControlView( this, new EventArgs() );
            }
        }

        public void ResizeView()
        {
        }

        public int GetHeight()
        {
            return ( Height );
        }

        private void chbPreview_CheckedChanged( object sender, EventArgs e )
        {
            if ( !Channel.Preview.PreviewActive && chbPreview.Checked )
            {
                Channel.Preview.PreviewActive = true;
            }
            else if ( Channel.Preview.PreviewActive && !chbPreview.Checked )
            {
                Channel.Preview.PreviewActive = false;
            }

            if ( chbPreview.Checked )
            {
                if ( AudioMeterPrevActivity )
                {
                    Channel.Preview.AudioMeterActive = true;
                }
            }
            else
            {
                // Saved before the meter is switched off; otherwise the stored value would always
                // be false.
                AudioMeterPrevActivity = Channel.Preview.AudioMeterActive;
                if ( Channel.Preview.AudioMeterActive )
                {
                    Channel.Preview.AudioMeterActive = false;
                }
            }
        }

        private void chbAudioMeter_CheckedChanged( object sender, EventArgs e )
        {
            if ( !Channel.Preview.AudioMeterActive && chbAudioMeter.Checked )
            {
                Channel.Preview.AudioMeterActive = true;
            }
            else if ( Channel.Preview.AudioMeterActive && !chbAudioMeter.Checked )
            {
                Channel.Preview.AudioMeterActive = false;
            }
        }
    }
}
