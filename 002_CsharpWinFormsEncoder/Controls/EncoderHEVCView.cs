/*
 * Binds an IEncoder's CBR flag, average bitrate and audio stream count to a small WinForms panel.
 * The constructor that takes an encoder stores it and shrinks the panel. UpdateView first moves
 * onto the UI thread, then copies encoder state into the controls and sets what is enabled or
 * visible from IsEditable, the input signal state, UseCBR and IsMultipleAudio. User edits go back
 * to the encoder through event handlers: the CBR checkbox writes at once, and the numeric fields
 * write only when they lose focus.
 */
using System;
using System.Windows.Forms;
using SampleAppCommon;

namespace WinFSampleApp.Controls
{
    public partial class EncoderHEVCView : UserControl, IEncoderView, IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets the encoder.
        /// </summary>
        public IEncoder Encoder { get; private set; }

        /// <summary>
        /// Occurs when [update control view].
        /// </summary>
        public event EventHandler UpdateControlView;

        public int MaxDownscalingWidth { get; set; }
        public int MaxDownscalingHeight { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderHEVCView"/> class.
        /// </summary>
        public EncoderHEVCView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderHEVCView"/> class.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public EncoderHEVCView(IEncoder encoder) : this()
        {
            this.Encoder = encoder;
            // Kept hidden until UpdateView decides from IsEditable.
            this.lblRunning.Visible = false;
            // Trims the panel to end just under the CBR row; at designer sizes that is 39 + 14 + 2
            // = 55 pixels.
            this.Height = this.chbEnableCBR.Top + this.chbEnableCBR.Height + 2;
        }

        /// <summary>
        /// Notifies the state of the engine changed.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        public void UpdateView()
        {
            // Controls may only be touched on their creating thread, so a call from another thread
            // is queued with BeginInvoke and returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }

            // The null check must come before the signal-state read; && short-circuits, so a
            // missing input makes every editor read-only.
            var editable = Encoder.IsEditable && Encoder.Channel.Input != null && (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;

            // If this changes Checked, chbEnableCBR_CheckedChanged fires and writes the same value
            // back to Encoder.EnableCBR.
            this.chbEnableCBR.Checked = Encoder.EnableCBR;

            // AvgBitRate must lie within the spinner's range, 0 to 60000000 from the designer, or
            // NumericUpDown rejects it.
            this.edtEncoderBitrate.Value = Encoder.AvgBitRate;

            this.chbEnableCBR.Enabled = editable;
            this.chbEnableCBR.Visible = Encoder.UseCBR;
            this.lblEnableCBR.Visible = Encoder.UseCBR;
            this.edtEncoderBitrate.Enabled = editable;

            // Any input other than SDI or HDMI, and a missing input, allow one stream.
            ushort maxMultipleInputAudioStream = 1;
            if (Encoder.Channel.Input != null)
            {
                // Max number of audio streams: SDI - 8, HDMI - 4, all other inputs - 1
                switch (Encoder.Channel.Input.Name)
                {
                    case "SDI":
                        maxMultipleInputAudioStream = 8;
                        break;
                    case "HDMI":
                        maxMultipleInputAudioStream = 4;
                        break;
                }
            }

            this.edtAudioStreamCounter.Enabled = editable;
            this.lblAudioStreamCounter.Visible = Encoder.IsMultipleAudio;
            this.edtAudioStreamCounter.Visible = Encoder.IsMultipleAudio;
            // Minimum and Maximum are set before Value so the clamped count below always fits.
            this.edtAudioStreamCounter.Minimum = 0;
            this.edtAudioStreamCounter.Maximum = maxMultipleInputAudioStream;
            // Clamps the encoder's count into 0..max; with HDMI a count of 6 shows as 4, and -1
            // shows as 0.
            this.edtAudioStreamCounter.Value = Encoder.MultipleAudioCount > maxMultipleInputAudioStream
                ? maxMultipleInputAudioStream
              : Encoder.MultipleAudioCount < 0
                ? 0 : Encoder.MultipleAudioCount;

            this.lblRunning.Visible = !Encoder.IsEditable;
            // With the audio spinner visible the label goes 12 pixels to its right (309 + 50 + 12
            // = 371); otherwise it takes the audio label's place.
            this.lblRunning.Left = this.lblAudioStreamCounter.Visible
                ? this.edtAudioStreamCounter.Left + this.edtAudioStreamCounter.Width + 12
                : this.lblAudioStreamCounter.Left;
        }

        /// <summary>
        /// Raises the update event.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            if (UpdateControlView != null) { UpdateControlView(this, new EventArgs()); }
        }

        /// <summary>
        /// Resizes the view if need.
        /// </summary>
        public void ResizeView()
        {
        }

        /// <summary>
        /// Gets the height of the view.
        /// </summary>
        /// <returns></returns>
        public int GetHeight()
        {
            return this.Height;
        }

        /// <summary>
        /// Lets a click on the caption toggle the checkbox, but only while the checkbox is enabled.
        /// </summary>
        void lblEnableCBR_Click(object sender, EventArgs e)
        {
            if (this.chbEnableCBR.Enabled)
                this.chbEnableCBR.Checked = !this.chbEnableCBR.Checked;
        }

        void chbEnableCBR_CheckedChanged(object sender, EventArgs e)
        {
            Encoder.EnableCBR = chbEnableCBR.Checked;
        }

        /// <summary>
        /// The bitrate reaches the encoder only on focus loss, not on each spin.
        /// </summary>
        private void edtEncoderBitrate_Leave(object sender, EventArgs e)
        {
            Encoder.AvgBitRate = Convert.ToInt32(edtEncoderBitrate.Value);
        }

        void edtAudioStreamCounter_Leave(object sender, EventArgs e)
        {
            Encoder.MultipleAudioCount = Convert.ToInt32(edtAudioStreamCounter.Value);
        }
    }
}
