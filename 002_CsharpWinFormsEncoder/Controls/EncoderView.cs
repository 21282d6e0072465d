/*
 * Binds an IEncoder's downscaling, bitrate, resolution and audio stream settings to a WinForms
 * panel. The constructor picks one of two layouts: a resolution drop-down filled from
 * EncodingResolutionValues when UseResolutionFromList is set, or else width and height spinners.
 * It also moves the audio controls onto the bitrate row. UpdateView runs on the UI thread and
 * pushes encoder state into the controls, working out enabled and visible states from IsEditable,
 * the input signal, the input width and the encoder's downscaling limits. Edits flow back through
 * handlers: the checkbox and drop-down write at once, and the numeric fields write when they lose
 * focus.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SampleAppCommon;

namespace WinFSampleApp.Controls
{
    public partial class EncoderView : UserControl, IEncoderView, IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets the encoder.
        /// </summary>
        public IEncoder Encoder { get; private set; }

        /// <summary>
        /// Occurs when [update control view].
        /// </summary>
        public event EventHandler UpdateControlView;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderView"/> class.
        /// </summary>
        public EncoderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderView"/> class.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        public EncoderView(IEncoder encoder) : this()
        {
            this.Encoder = encoder;
            // The drop-down takes the place of the W/H spinners on the first row instead of its
            // designer position on the third row.
            this.cbDownSize.Left = this.lblWidth.Left;
            this.cbDownSize.Top = this.edtDownWidth.Top - 2;
            this.cbDownSize.Visible = encoder.UseResolutionFromList;

            // The warning sits where the H: label was and stays hidden until UpdateView finds a
            // wide input in list mode.
            this.lblResolutionWarning.Left = this.lblHeight.Left;
            this.lblResolutionWarning.Top = this.lblHeight.Top;
            this.lblResolutionWarning.Visible = false;

            if (encoder.UseResolutionFromList)
            {
                // Items are added once here; UpdateView later selects one of these same objects.
                this.cbDownSize.Items.AddRange(Encoder.EncodingResolutionValues);
            }

            // The spinners and their labels appear only when no resolution list is used.
            this.lblWidth.Visible = this.lblHeight.Visible = this.edtDownWidth.Visible = this.edtDownHeight.Visible = !encoder.UseResolutionFromList;

            this.lblRunning.Visible = false;
            // The audio label and spinner move up to the bitrate row, beside it at the H: label's
            // left edge.
            this.lblAudioStreamCounter.Top = this.lblVideoBitrate.Top;
            this.lblAudioStreamCounter.Left = this.lblHeight.Left;
            this.edtAudioStreamCounter.Top = this.edtEncoderBitrate.Top;
            // Height ends just under the bitrate row (37 + 20 + 2 = 59 at designer sizes), so the
            // old third row is cut off.
            this.Height = this.edtEncoderBitrate.Top + this.edtEncoderBitrate.Height + 2;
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
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateView));
                return;
            }

            // Only list mode uses this; an input 1920 pixels wide gives false, which locks the
            // drop-down and bitrate and shows the warning.
            var isEncodable = Encoder.Channel.Input != null && Encoder.Channel.Input.VideoInputState.ulWidth <= 720;
            var editable = Encoder.IsEditable && Encoder.Channel.Input != null && (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;

            // When IsDownScaleOnly is set the box shows checked, and the Enabled rules below keep
            // it locked; if this changes Checked, the handler also writes Encoder.DownScaling.
            this.chbDownScaling.Checked = Encoder.DownScaling || Encoder.IsDownScaleOnly;

            // A limit of 0 or 1 counts as no limit and leaves the designer maximum of 1280 in
            // place.
            if (Encoder.MaxDownScalingWidth > 1)
            {
                // The value is lowered before the new Maximum is set; with value 1280 and a limit
                // of 960, both end at 960.
                if (this.edtDownWidth.Value > Encoder.MaxDownScalingWidth)
                {
                    this.edtDownWidth.Value = Encoder.MaxDownScalingWidth;
                }
                this.edtDownWidth.Maximum = Encoder.MaxDownScalingWidth;
            }

            if (Encoder.MaxDownScalingHeight > 1)
            {
                if (this.edtDownHeight.Value > Encoder.MaxDownScalingHeight)
                {
                    this.edtDownHeight.Value = Encoder.MaxDownScalingHeight;
                }
                this.edtDownHeight.Maximum = Encoder.MaxDownScalingHeight;
            }

            // AvgBitRate must lie in 64000..60000000, the designer range, or NumericUpDown rejects
            // it.
            this.edtEncoderBitrate.Value = Encoder.AvgBitRate;

            if (Encoder.UseResolutionFromList)
            {
                this.chbDownScaling.Enabled = editable && !Encoder.IsDownScaleOnly && isEncodable;
                this.edtEncoderBitrate.Enabled = editable && isEncodable;
                // Falls back to the first entry when the stored resolution is not in the list, so
                // the list must not be empty; a changed selection fires the handler that stores
                // the item text back.
                this.cbDownSize.SelectedItem = Encoder.EncodingResolutionValues.Any(p => p == Encoder.SelectedResolution) ? Encoder.SelectedResolution : Encoder.EncodingResolutionValues[0];
                // Reads the checkbox state set above, so the checkbox must be updated before this
                // line.
                this.cbDownSize.Enabled = editable && isEncodable && this.chbDownScaling.Checked;
                this.lblResolutionWarning.Visible = !isEncodable;
            }
            else
            {
                this.chbDownScaling.Enabled =  editable && !Encoder.IsDownScaleOnly;
                this.edtEncoderBitrate.Enabled = editable;
                // These values must lie inside the spinner ranges after the clamping above.
                this.edtDownWidth.Value = Encoder.DownScalingWidth;
                this.edtDownHeight.Value = Encoder.DownScalingHeight;
                // Width and height stay locked until downscaling is checked.
                this.edtDownWidth.Enabled = editable && this.chbDownScaling.Checked;
                this.edtDownHeight.Enabled = editable && this.chbDownScaling.Checked;
            }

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
            this.edtAudioStreamCounter.Minimum = 0;
            this.edtAudioStreamCounter.Maximum = maxMultipleInputAudioStream;
            // Clamps into 0..max, which the bounds set just above allow; with SDI a count of 10
            // shows as 8.
            this.edtAudioStreamCounter.Value = Encoder.MultipleAudioCount > maxMultipleInputAudioStream
                ? maxMultipleInputAudioStream
              : Encoder.MultipleAudioCount < 0
                ? 0 : Encoder.MultipleAudioCount;

            this.lblRunning.Visible = !Encoder.IsEditable;
            // With the audio spinner visible the label goes 12 pixels right of it; otherwise it
            // takes the audio label's place.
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
        /// A click on the caption toggles the checkbox only while it is enabled.
        /// </summary>
        void lblDownScaling_Click(object sender, EventArgs e)
        {
            if (this.chbDownScaling.Enabled)
                this.chbDownScaling.Checked = !this.chbDownScaling.Checked;
        }

        void chbDownScaling_CheckedChanged(object sender, EventArgs e)
        {
            Encoder.DownScaling = chbDownScaling.Checked;
        }

        /// <summary>
        /// Width and height reach the encoder only when their spinner loses focus.
        /// </summary>
        private void edtDownWidth_Leave(object sender, EventArgs e)
        {
            Encoder.DownScalingWidth = Convert.ToInt32(edtDownWidth.Value);
        }

        private void edtDownHeight_Leave(object sender, EventArgs e)
        {
            Encoder.DownScalingHeight = Convert.ToInt32(edtDownHeight.Value);
        }

        private void edtEncoderBitrate_Leave(object sender, EventArgs e)
        {
            Encoder.AvgBitRate = Convert.ToInt32(edtEncoderBitrate.Value);
        }

        void edtAudioStreamCounter_Leave(object sender, EventArgs e)
        {
            Encoder.MultipleAudioCount = Convert.ToInt32(edtAudioStreamCounter.Value);
        }

        private void cbDownSize_SelectedValueChanged(object sender, EventArgs e)
        {
            // Stores the displayed text of the selected item, not the item object.
            Encoder.SelectedResolution = this.cbDownSize.Text;
        }
    }
}
