/*
 * Lets the user edit an encoder's video settings (bitrate, custom resolution, custom frame rate)
 * and its audio stream count. UpdateView copies the state of Encoder into the controls, narrowing
 * their ranges to the limits the encoder reports and enabling editing only when the encoder is
 * editable and its input has a good video signal. The event handlers go the other way: checkboxes
 * write to Encoder as soon as they change, and numeric fields write when they lose focus. Encoder
 * is set only by the constructor that takes an encoder, so the handlers and UpdateView depend on
 * that constructor being used.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SampleAppCommon;

namespace WinFSampleApp.Controls
{
    public partial class EncoderTwinPEGView : UserControl, IEncoderView, IUpdateView, IResizeView, IEngineStateNotify
    {
        public IEncoder Encoder { get; private set; }
        /// <summary>
        /// Last value seen by the frame-rate ValueChanged handler. It is compared with the new
        /// value to detect a step of exactly 1, the NumericUpDown default Increment, which is not
        /// changed by the designer.
        /// </summary>
        private decimal oldValueOfFrameRateEditControl = 0;

        public event EventHandler UpdateControlView;

        public EncoderTwinPEGView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the audio-stream row up onto the bitrate row and puts the auto-selected label
        /// where lblRunning sits. It then cuts the height just below the bitrate field, so in
        /// designer units the height is 37 + 20 + 2 = 59.
        /// </summary>
        public EncoderTwinPEGView( IEncoder encoder )
            : this( )
        {
            Encoder = encoder;
            lblRunning.Visible = false;

            lblAudioStreamCounter.Top = lblVideoBitrate.Top;
            lblAudioStreamCounter.Left = lblHeight.Left;
            edtAudioStreamCounter.Top = edtEncoderBitrate.Top;
            edtAudioStreamCounter.Left = chbCustomFrameRate.Left;

            lblAutoSelectedValue.Top = lblRunning.Top;
            lblAutoSelectedValue.Left = lblRunning.Left;

            Height = edtEncoderBitrate.Top + edtEncoderBitrate.Height + 2;
        }

        public void NotifyEngineStateChanged( EntityEventType eventType )
        {
        }
        public void UpdateView()
        {
            // Calls from other threads are queued to the UI thread with BeginInvoke and return at
            // once, so the controls update later.
            if ( InvokeRequired )
            {
                BeginInvoke( new MethodInvoker( UpdateView ) );
                return;
            }

            bool bEnable = Encoder.IsEditable && Encoder.Channel.Input != null &&
                (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;


            chbDownScaling.Checked = Encoder.DownScaling;

            // Encoder limits replace the designer bounds only when they are above 1. The current
            // value is pulled into the new bound first, so the later value assignments stay in
            // range.
            if ( Encoder.MaxDownScalingWidth > 1 )
            {
                if ( edtDownWidth.Value > Encoder.MaxDownScalingWidth )
                    edtDownWidth.Value = Encoder.MaxDownScalingWidth;

                edtDownWidth.Maximum = Encoder.MaxDownScalingWidth;
            }

            if ( Encoder.MinDownScalingWidth > 1 )
            {
                if ( edtDownWidth.Value < Encoder.MinDownScalingWidth )
                    edtDownWidth.Value = Encoder.MinDownScalingWidth;

                edtDownWidth.Minimum = Encoder.MinDownScalingWidth;
            }

            if ( Encoder.MaxDownScalingHeight > 1 )
            {
                if ( edtDownHeight.Value > Encoder.MaxDownScalingHeight )
                    edtDownHeight.Value = Encoder.MaxDownScalingHeight;

                edtDownHeight.Maximum = Encoder.MaxDownScalingHeight;
            }

            if ( Encoder.MinDownScalingHeight > 1 )
            {
                if ( edtDownHeight.Value < Encoder.MinDownScalingHeight )
                    edtDownHeight.Value = Encoder.MinDownScalingHeight;

                edtDownHeight.Minimum = Encoder.MinDownScalingHeight;
            }

            // Only the upper frame-rate bound comes from the encoder; the lower bound stays at 1.
            if ( Encoder.MaxFrameRate > 0 )
            {
                if ( edtCustomFrameRate.Value > Encoder.MaxFrameRate )
                    edtCustomFrameRate.Value = Encoder.MaxFrameRate;

                edtCustomFrameRate.Maximum = Encoder.MaxFrameRate;
            }

            // NumericUpDown throws ArgumentOutOfRangeException on a Value outside
            // Minimum..Maximum, so encoder values must lie in these ranges. Setting Checked or
            // Value here also fires the change handlers, which write the same value back to
            // Encoder.
            edtEncoderBitrate.Value = Encoder.AvgBitRate;
            chbDownScaling.Enabled = bEnable;
            edtEncoderBitrate.Enabled = bEnable;

            edtDownWidth.Value = Encoder.DownScalingWidth;
            edtDownHeight.Value = Encoder.DownScalingHeight;
            edtDownWidth.Enabled = bEnable && chbDownScaling.Checked;
            edtDownHeight.Enabled = bEnable && chbDownScaling.Checked;

            chbCustomFrameRate.Checked = Encoder.IsCustomFrameRate;
            edtCustomFrameRate.Value = Encoder.CustomFrameRate;
            chbCustomFrameRate.Enabled = bEnable;
            edtCustomFrameRate.Enabled = bEnable && chbCustomFrameRate.Checked;


            // The audio stream limit depends on the input name: 8 for SDI, 4 for HDMI, 1
            // otherwise.
            int nMaxMultiAudioCount = 1;

            if ( Encoder.Channel.Input != null )
            {
                switch ( Encoder.Channel.Input.Name )
                {
                    case "SDI":
                    {
                        nMaxMultiAudioCount = 8;
                        break;
                    }

                    case "HDMI":
                    {
                        nMaxMultiAudioCount = 4;
                        break;
                    }
                }
            }

            edtAudioStreamCounter.Enabled = bEnable;
            lblAudioStreamCounter.Visible = Encoder.IsMultipleAudio;
            edtAudioStreamCounter.Visible = Encoder.IsMultipleAudio;
            edtAudioStreamCounter.Minimum = 0;
            edtAudioStreamCounter.Maximum = nMaxMultiAudioCount;
            // Clamps the encoder's count to 0..max. For example, HDMI with a count of 6 shows 4,
            // and a count of -1 shows 0.
            edtAudioStreamCounter.Value = Encoder.MultipleAudioCount > nMaxMultiAudioCount ?
                nMaxMultiAudioCount : Encoder.MultipleAudioCount < 0 ? 0 : Encoder.MultipleAudioCount;

            // lblRunning and lblAutoSelectedValue share one spot and show in opposite cases. That
            // spot follows the audio counter when the counter is visible.
            lblRunning.Visible = !Encoder.IsEditable;
            lblRunning.Left = lblAudioStreamCounter.Visible ? edtAudioStreamCounter.Left + edtAudioStreamCounter.Width + 12 : lblAudioStreamCounter.Left;

            lblAutoSelectedValue.Text = Encoder.SelectedResolution;
            lblAutoSelectedValue.Visible = Encoder.IsEditable;
            lblAutoSelectedValue.Left = lblRunning.Left;
        }

        /// <summary>
        /// Sends UpdateControlView with this control as sender, and does nothing when there are no
        /// subscribers.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if ( UpdateControlView != null )
            {
                UpdateControlView( this, new EventArgs() );
            }
        }

        public void ResizeView()
        {
            // Nothing
        }

        public int GetHeight()
        {
            return Height;
        }

        #region Events

        /// <summary>
        /// Clicking the label toggles the checkbox only while it is enabled. The toggle reaches
        /// Encoder through CheckedChanged.
        /// </summary>
        private void lblDownScaling_Click( object sender, EventArgs e )
        {
            if ( chbDownScaling.Enabled )
            {
                chbDownScaling.Checked = !chbDownScaling.Checked;
            }
        }

        private void chbDownScaling_CheckedChanged( object sender, EventArgs e )
        {
            Encoder.DownScaling = chbDownScaling.Checked;
        }

        /// <summary>
        /// Writes on Leave, so the encoder sees a new value only after focus leaves the field.
        /// </summary>
        private void edtDownWidth_Leave( object sender, EventArgs e )
        {
            Encoder.DownScalingWidth = Convert.ToInt32( edtDownWidth.Value );
        }

        private void edtDownHeight_Leave( object sender, EventArgs e )
        {
            Encoder.DownScalingHeight = Convert.ToInt32( edtDownHeight.Value );
        }

        private void edtEncoderBitrate_Leave( object sender, EventArgs e )
        {
            Encoder.AvgBitRate = Convert.ToInt32( edtEncoderBitrate.Value );
        }

        private void edtAudioStreamCounter_Leave( object sender, EventArgs e )
        {
            Encoder.MultipleAudioCount = Convert.ToInt32( edtAudioStreamCounter.Value );
        }

        private void lblCustomFrameRate_Click( object sender, EventArgs e )
        {
            if ( chbCustomFrameRate.Enabled )
            {
                chbCustomFrameRate.Checked = !chbCustomFrameRate.Checked;
            }
        }

        private void chbCustomFrameRate_CheckedChanged( object sender, EventArgs e )
        {
            Encoder.IsCustomFrameRate = chbCustomFrameRate.Checked;
        }

        private void edtCustomFrameRate_Leave( object sender, EventArgs e )
        {
            Encoder.CustomFrameRate = edtCustomFrameRate.Value;
        }

        /// <summary>
        /// When an arrow step lands on a fractional rate, it snaps to the neighbouring whole
        /// number. For example, 23.97 up to 24.97 becomes Ceiling(23.97) = 24, and 23.97 down to
        /// 22.97 becomes Floor(23.97) = 23. Setting Value again re-enters this handler with a whole
        /// number, which passes through unchanged. Typed fractional values such as 29.97 are kept.
        /// </summary>
        private void edtCustomFrameRate_ValueChanged( object sender, EventArgs e )
        {
            decimal val = edtCustomFrameRate.Value;

            if ( Math.Abs( val - Math.Truncate( val ) ) != 0.00M )
            {
                if ( val - oldValueOfFrameRateEditControl == -1 )
                {
                    val = Math.Floor( oldValueOfFrameRateEditControl );
                    edtCustomFrameRate.Value = val;
                }
                else if ( val - oldValueOfFrameRateEditControl == 1 )
                {
                    val = Math.Ceiling( oldValueOfFrameRateEditControl );
                    edtCustomFrameRate.Value = val;
                }
            }

            // Stores the value after any snapping, so the next step is compared against what is
            // actually shown.
            this.oldValueOfFrameRateEditControl = val;
        }

        #endregion
    }
}
