/*
 * A WPF control that shows and edits an IEncoder's settings: downscaling size, custom frame rate,
 * average bitrate and audio stream count. UpdateView copies encoder state into the controls. It
 * enables the inputs only when the encoder is editable and its channel input reports SIGNAL_OK.
 * Edits flow back through the GUI handlers. Checkbox changes are written at once, while text boxes
 * are parsed, clamped and written on their Leave events, and then show the encoder's value again.
 * Encoder is set only by the constructor that takes it, and UpdateView and every handler read it.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    #region EncoderTwinPEGView
    /// <summary>
    /// Interaction logic for EncoderTwinPEGView.xaml
    /// </summary>
    public partial class EncoderTwinPEGView : UserControl, IEncoderView
    {
        /// <summary>
        /// Culture decimal separator captured at construction. Frame-rate text has both '.' and ','
        /// replaced by it before parsing, so either is accepted; in a culture using ',', "29.97" is
        /// parsed as "29,97".
        /// </summary>
        private string decimalSeparator;

        public IEncoder Encoder { get; private set; }
        public event EventHandler UpdateControlView;

        //-----------------------------------------------------------------

        public EncoderTwinPEGView()
        {
            InitializeComponent();
            decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        //-----------------------------------------------------------------

        public EncoderTwinPEGView(IEncoder encoder)
            : this()
        {
            Encoder = encoder;

            // Hidden until UpdateView decides from Encoder.IsEditable whether to show it.
            lblRunning.Visibility = Visibility.Collapsed;
        }

        //-----------------------------------------------------------------

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        //-----------------------------------------------------------------

        public void UpdateView()
        {
            // UpdateView may be called from worker threads. Off the UI thread it queues itself
            // asynchronously on the dispatcher and returns, so the controls are updated later, not
            // before this call returns.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }

            // All three conditions must hold. A null input short-circuits, so VideoInputState is
            // never read without an input.
            bool isActive = 
                Encoder.IsEditable && 
                Encoder.Channel.Input != null && 
                (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;
            
            // lblRunning and lblAutoSelectedValue are shown exclusively: one is visible exactly
            // when the other is collapsed.
            lblRunning.Visibility = Encoder.IsEditable ? Visibility.Collapsed : Visibility.Visible;
            lblAutoSelectedValue.Visibility = Encoder.IsEditable ? Visibility.Visible : Visibility.Collapsed;
            lblAutoSelectedValue.Content = Encoder.SelectedResolution;

            chbDownScaling.IsChecked = Encoder.DownScaling;

            // Clamps the width text to the encoder limit; a limit of 1 or less is treated as no
            // limit. Text that does not parse becomes the limit itself, e.g. with a maximum of
            // 1920, "4000" or "abc" both become "1920".
            if (Encoder.MaxDownScalingWidth > 1)
            {
                int value;

                if (!int.TryParse(edtDownWidth.Text.Trim(), out value))
                    value = Encoder.MaxDownScalingWidth;
                if (value > Encoder.MaxDownScalingWidth)
                        value = Encoder.MaxDownScalingWidth;

                edtDownWidth.Text = value.ToString();
            }

            // The minimum block runs after the maximum block on the same text, so a value below
            // the minimum is raised, e.g. minimum 160 and "100" becomes "160".
            if (Encoder.MinDownScalingWidth > 1)
            {
                int value;

                if (!int.TryParse(edtDownWidth.Text.Trim(), out value))
                    value = Encoder.MinDownScalingWidth;
                if (value < Encoder.MinDownScalingWidth)
                        value = Encoder.MinDownScalingWidth;

                edtDownWidth.Text = value.ToString();
            }

            if (Encoder.MaxDownScalingHeight > 1)
            {
                int value;

                if (!int.TryParse(edtDownHeight.Text.Trim(), out value))
                    value = Encoder.MaxDownScalingHeight;
                if (value > Encoder.MaxDownScalingHeight)
                        value = Encoder.MaxDownScalingHeight;

                edtDownHeight.Text = value.ToString();
            }

            if (Encoder.MinDownScalingHeight > 1)
            {
                int value;

                if (!int.TryParse(edtDownHeight.Text.Trim(), out value))
                    value = Encoder.MinDownScalingHeight;
                if (value < Encoder.MinDownScalingHeight)
                    value = Encoder.MinDownScalingHeight;

                edtDownHeight.Text = value.ToString();
            }

            // Custom frame rate

            if (Encoder.MaxFrameRate > 1)
            {
                decimal value;

                // Upper clamp only; there is no lower bound on the frame rate here.
                if (!decimal.TryParse(edtCustomFrameRate.Text.Trim().Replace(".", decimalSeparator).Replace(",", decimalSeparator), out value))
                    value = Encoder.MaxFrameRate;
                if (value > Encoder.MaxFrameRate)
                    value = Encoder.MaxFrameRate;

                edtCustomFrameRate.Text = value.ToString();
            }

            edtEncoderBitrate.Text = Encoder.AvgBitRate.ToString();

            chbDownScaling.IsEnabled = isActive;
            edtEncoderBitrate.IsEnabled = isActive;
            // These lines set the width and height boxes to the encoder's stored values.
            edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
            edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
            edtDownWidth.IsEnabled = isActive && Encoder.DownScaling;
            edtDownHeight.IsEnabled = isActive && Encoder.DownScaling;

            // Custom frame rate

            chbCustomFrameRate.IsChecked = Encoder.IsCustomFrameRate;
            // Two decimals in the current culture, e.g. 25 becomes "25.00", or "25,00" where ','
            // is the separator.
            edtCustomFrameRate.Text = string.Format("{0:F2}", Encoder.CustomFrameRate);
            chbCustomFrameRate.IsEnabled = isActive;
            edtCustomFrameRate.IsEnabled = isActive && Encoder.IsCustomFrameRate;

            // Multiple audio streams

            lblAudioStreamCounter.Visibility = Encoder.IsMultipleAudio ? Visibility.Visible : Visibility.Collapsed;
            // The audio count box is visible only in multiple-audio mode, but is enabled by
            // isActive independently of that.
            edtAudioStreamCounter.Visibility = Encoder.IsMultipleAudio ? Visibility.Visible : Visibility.Collapsed;
            edtAudioStreamCounter.Text = Encoder.MultipleAudioCount.ToString();
            edtAudioStreamCounter.IsEnabled = isActive;
        }

        //-----------------------------------------------------------------

        public void RaiseUpdateEvent()
        {
            // The null check covers the case where nothing has subscribed.
            if (UpdateControlView != null)
                UpdateControlView(this, new EventArgs());
        }
    
        //-----------------------------------------------------------------

        public void ResizeView()
        {
        }

        //-----------------------------------------------------------------

        public int GetHeight()
        {
            // Convert.ToInt32 rounds the double ActualHeight to the nearest integer, with ties to
            // even, so 120.5 becomes 120.
            return Convert.ToInt32(ActualHeight);
        }

        #endregion

        #region GUI events

        private void edtNumericField_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the first character of each composed input is checked; setting Handled to true
            // discards the input.
            e.Handled = !Char.IsDigit(e.Text, 0);
        }

        //-----------------------------------------------------------------

        private void edtDoubleField_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Accepts a digit or exactly the culture separator. Typing '.' is rejected in a ','
            // culture, even though the Leave handler would accept it.
            e.Handled = !(Char.IsDigit(e.Text, 0) || e.Text == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        //-----------------------------------------------------------------

        private void chbDownScaling_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; the indeterminate null state counts as unchecked.
            Encoder.DownScaling = chbDownScaling.IsChecked.HasValue && chbDownScaling.IsChecked.Value;
        }

        //-----------------------------------------------------------------

        private void edtDownWidth_Leave(object sender, RoutedEventArgs e)
        {
            int val;

            // Unparsable text falls back to the encoder's current width, so nothing changes in
            // that case.
            if (!int.TryParse(edtDownWidth.Text.Trim(), out val))
            {
                edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
                val = Encoder.DownScalingWidth;
            }

            // Clamped from above only; no minimum is applied in this handler.
            if (val > Encoder.MaxDownScalingWidth)
                val = Encoder.MaxDownScalingWidth;

            Encoder.DownScalingWidth = val;
            // The box is refilled from the encoder, so it shows whatever value the encoder holds
            // after assignment.
            edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
        }

        //-----------------------------------------------------------------

        private void edtDownHeight_Leave(object sender, RoutedEventArgs e)
        {
            int val;

            if (!int.TryParse(edtDownHeight.Text.Trim(), out val))
            {
                edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
                val = Encoder.DownScalingHeight;
            }

            if (val > Encoder.MaxDownScalingHeight)
                val = Encoder.MaxDownScalingHeight;

            Encoder.DownScalingHeight = val;
            edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
        }

        //-----------------------------------------------------------------

        private void edtEncoderBitrate_Leave(object sender, RoutedEventArgs e)
        {
            int val;

            // Invalid text restores the old bitrate and returns without writing. Valid text is
            // written unclamped.
            if (!int.TryParse(edtEncoderBitrate.Text.Trim(), out val))
            {
                edtEncoderBitrate.Text = Encoder.AvgBitRate.ToString();
                return;
            }

            Encoder.AvgBitRate = val;
        }

  		//-----------------------------------------------------------------

        private void edtAudioStreamCounter_Leave(object sender, RoutedEventArgs e)
        {
            int val;
            // The maximum depends on the input name: "SDI" gives 8, "HDMI" gives 4, and any other
            // name or a missing input gives 1. For example, "6" on HDMI is stored as 4, and "-3"
            // is stored as 0.
            int max_val = 1;

            if (int.TryParse(edtAudioStreamCounter.Text.Trim(), out val))
            {
                if (Encoder.Channel.Input != null)
                    switch (Encoder.Channel.Input.Name)
                    {
                        case "SDI": max_val = 8; break;
                        case "HDMI": max_val = 4; break;
                    }

                Encoder.MultipleAudioCount = val < 0 ? 0 : val > max_val ? max_val : val;
            }

            // Runs whether or not parsing succeeded, so invalid text reverts to the stored count.
            edtAudioStreamCounter.Text = Encoder.MultipleAudioCount.ToString();
        }

        private void chbCustomFrameRate_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Encoder.IsCustomFrameRate = chbCustomFrameRate.IsChecked.HasValue && chbCustomFrameRate.IsChecked.Value;
        }

        //-----------------------------------------------------------------

        private void edtCustomFrameRate_Leave(object sender, RoutedEventArgs e)
        {
            decimal val;
            // Rounds to two places before storing, e.g. "29.976" becomes 29.98. Unparsable text
            // leaves CustomFrameRate unchanged, and this handler applies no upper clamp.
            if (decimal.TryParse(edtCustomFrameRate.Text.Trim().Replace(".", decimalSeparator).Replace(",", decimalSeparator), out val))
                Encoder.CustomFrameRate = Math.Round(val, 2);
            
            edtCustomFrameRate.Text = string.Format("{0:F2}", Encoder.CustomFrameRate);
        }

        #endregion
    }
}
