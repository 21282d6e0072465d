/*
 * Binds an HEVC encoder's settings to a WPF panel. UpdateView copies the encoder's bitrate, CBR
 * flag and audio stream count into the controls, and the checkbox and focus-leave handlers write
 * edited values back to the encoder. UpdateView can be called from any thread, because it re-posts
 * itself to the dispatcher. Edits are enabled only while the encoder is editable and its input
 * reports SIGNAL_OK. RaiseUpdateEvent lets the host be told to refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
	/// <summary>
	/// Interaktionslogik für EncoderHEVCView.xaml
	/// </summary>
	public partial class EncoderHEVCView : UserControl, IEncoderView
	{
		public IEncoder Encoder { get; private set; }

		public event EventHandler UpdateControlView;

		public EncoderHEVCView()
		{
			InitializeComponent();
		}

		public EncoderHEVCView(IEncoder encoder)
			: this()
		{
			Encoder = encoder;
			// Stays hidden until the first UpdateView, which shows it whenever the encoder is not
			// editable.
			lblRunning.Visibility = System.Windows.Visibility.Collapsed;
		}

		#region IUpdateView Members

		public void NotifyEngineStateChanged(EntityEventType eventType)
		{
			// nothing to do...
		}

		public void UpdateView()
		{
			// When called off the UI thread, the method queues itself on the dispatcher and
			// returns, so control updates happen on the thread that owns the controls.
			if (!CheckAccess())
			{
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
				return;
			}

			bool isActive = Encoder.IsEditable && Encoder.Channel.Input != null && (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;
			lblRunning.Visibility = Encoder.IsEditable ? Visibility.Collapsed : Visibility.Visible;

			edtEncoderBitrate.Text = Encoder.AvgBitRate.ToString();

			chbEnableCBR.IsChecked = Encoder.EnableCBR;
			chbEnableCBR.IsEnabled = isActive;
			chbEnableCBR.Visibility = Encoder.UseCBR ? Visibility.Visible : Visibility.Collapsed;

			lblAudioStreamCounter.Visibility = Encoder.IsMultipleAudio ? Visibility.Visible : Visibility.Collapsed;
			edtAudioStreamCounter.Visibility = Encoder.IsMultipleAudio ? Visibility.Visible : Visibility.Collapsed;

			edtAudioStreamCounter.Text = Encoder.MultipleAudioCount.ToString();
			edtAudioStreamCounter.IsEnabled = isActive;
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
			return Convert.ToInt32(ActualHeight);
		}

		#endregion

		#region edit entries

		private void edtNumericField_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Only the first character of the composed text is checked: digits pass through and
			// anything else is swallowed, so a minus sign cannot be typed.
			e.Handled = !Char.IsDigit(e.Text, 0);
		}

		#endregion

		private void chbEnableCBR_CheckedChanged(object sender, RoutedEventArgs e)
		{
			Encoder.EnableCBR = chbEnableCBR.IsChecked.HasValue && chbEnableCBR.IsChecked.Value;
		}

		private void edtEncoderBitrate_Leave(object sender, RoutedEventArgs e)
		{
			int bitrate;
			// Unparsable text is replaced with the encoder's current bitrate and the encoder is
			// left unchanged; a parsed value is handed to the encoder as is.
			if (!Int32.TryParse(edtEncoderBitrate.Text.Trim(), out bitrate))
			{
				edtEncoderBitrate.Text = Encoder.AvgBitRate.ToString();
				return;
			}

			Encoder.AvgBitRate = bitrate;
		}

		private void edtAudioStreamCounter_Leave(object sender, RoutedEventArgs e)
		{
			int counter;
			// This limit applies when the input is missing or is neither SDI nor HDMI.
			int maxAudioStreams = 1;

			if (Int32.TryParse(edtAudioStreamCounter.Text.Trim(), out counter))
			{
				if (Encoder.Channel.Input != null)
				{
					switch (Encoder.Channel.Input.Name)
					{
						case "SDI":
							maxAudioStreams = 8;
							break;
						case "HDMI":
							maxAudioStreams = 4;
							break;
					}
				}
				// Clamps the count into 0..limit; for example, 12 on an HDMI input becomes 4.
				Encoder.MultipleAudioCount = counter < 0 ? 0 : counter > maxAudioStreams ? maxAudioStreams : counter;
			}
			// This also runs when parsing fails, so bad text is replaced by the encoder's stored
			// count.
			edtAudioStreamCounter.Text = Encoder.MultipleAudioCount.ToString();
		}
	}
}
