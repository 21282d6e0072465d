/*
 * Binds a general encoder's settings to a WPF panel, covering down-scaling, bitrate and audio
 * stream count. The constructor picks one of two down-scaling layouts from UseResolutionFromList:
 * a combo box filled from EncodingResolutionValues, or free width and height boxes. UpdateView
 * re-posts itself to the dispatcher when called off the UI thread, then copies encoder state into
 * the controls. It enables them only while the encoder is editable and has a SIGNAL_OK input. The
 * checkbox, combo and focus-leave handlers write edits back to the encoder, clamping sizes and
 * audio counts to the encoder's limits.
 */
using System;
using System.Linq;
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
	/// Interaktionslogik für EncoderView.xaml
	/// </summary>
	public partial class EncoderView : UserControl, IEncoderView
	{
		public IEncoder Encoder { get; private set; }

		public event EventHandler UpdateControlView;

		public EncoderView()
		{
			InitializeComponent();
		}

		public EncoderView(IEncoder encoder)
			: this()
		{
			Encoder = encoder;

			// The combo is filled only here; later UpdateView calls just select an entry within
			// it.
			cbDownSize.Visibility = encoder.UseResolutionFromList ? Visibility.Visible : Visibility.Collapsed;
			lblResolutionWarning.Visibility = Visibility.Collapsed;
			if (encoder.UseResolutionFromList)
			{
				foreach (string encodingResolutionValue in Encoder.EncodingResolutionValues)
				{
					cbDownSize.Items.Add(encodingResolutionValue);
				}
			}
			
			Visibility byDimensionVisibility = encoder.UseResolutionFromList ? Visibility.Collapsed : Visibility.Visible;
			edtDownWidth.Visibility = byDimensionVisibility;
			edtDownHeight.Visibility = byDimensionVisibility;
			lblWidth.Visibility = byDimensionVisibility;
			lblHeight.Visibility = byDimensionVisibility;
			
			lblRunning.Visibility = System.Windows.Visibility.Collapsed;
		}

		#region IUpdateView Members

		public void NotifyEngineStateChanged(EntityEventType eventType)
		{
			// nothing to do...
		}

		public void UpdateView()
		{
			if (!CheckAccess())
			{
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
				return;
			}

			// In list mode, a source wider than 720 pixels disables the scaling and bitrate
			// controls and shows lblResolutionWarning.
			bool isEncodable = Encoder.Channel.Input != null && Encoder.Channel.Input.VideoInputState.ulWidth <= 720;

			bool isActive = Encoder.IsEditable && Encoder.Channel.Input != null && (SignalState)Encoder.Channel.Input.VideoInputState.eState == SignalState.SIGNAL_OK;
			lblRunning.Visibility = Encoder.IsEditable ? Visibility.Collapsed : Visibility.Visible;

			// Down-scale-only encoders always show as checked, and the box is disabled for them
			// below, so it cannot be cleared.
			chbDownScaling.IsChecked = Encoder.DownScaling || Encoder.IsDownScaleOnly;

			// A maximum of 1 or less skips this step and leaves the box untouched. Otherwise the
			// typed width is kept but capped: with a maximum of 1280, "1920" becomes "1280", and
			// unparsable text also becomes "1280".
			if (Encoder.MaxDownScalingWidth > 1)
			{
				int width;
				if (!Int32.TryParse(edtDownWidth.Text.Trim(), out width))
				{
					width = Encoder.MaxDownScalingWidth;
				}
				if (width > Encoder.MaxDownScalingWidth)
				{
					width = Encoder.MaxDownScalingWidth;
				}
				edtDownWidth.Text = width.ToString();
			}

			if (Encoder.MaxDownScalingHeight > 1)
			{
				int height;
				if (!Int32.TryParse(edtDownHeight.Text.Trim(), out height))
				{
					height = Encoder.MaxDownScalingHeight;
				}
				if (height > Encoder.MaxDownScalingHeight)
				{
					height = Encoder.MaxDownScalingHeight;
				}
				edtDownHeight.Text = height.ToString();
			}

			edtEncoderBitrate.Text = Encoder.AvgBitRate.ToString();

			if (Encoder.UseResolutionFromList)
			{
				chbDownScaling.IsEnabled = isActive && !Encoder.IsDownScaleOnly && isEncodable;
				edtEncoderBitrate.IsEnabled = isActive && isEncodable;
				// Falls back to the first list entry when the encoder's resolution is not in the
				// list, which requires the list to hold at least one entry.
				cbDownSize.SelectedItem =
					Encoder.EncodingResolutionValues.Any(p => p == Encoder.SelectedResolution)
						? Encoder.SelectedResolution
						: Encoder.EncodingResolutionValues[0];
				// The combo needs down-scaling switched on as well as an active, encodable input.
				cbDownSize.IsEnabled = (isActive && isEncodable) && Encoder.DownScaling;

				lblResolutionWarning.Visibility = isEncodable ? Visibility.Collapsed : Visibility.Visible;
			}
			else
			{
				chbDownScaling.IsEnabled = isActive && !Encoder.IsDownScaleOnly;
				edtEncoderBitrate.IsEnabled = isActive;
				// In dimension mode the boxes show the encoder's stored size, replacing the capped
				// text set above.
				edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
				edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
				edtDownWidth.IsEnabled = isActive && Encoder.DownScaling;
				edtDownHeight.IsEnabled = isActive && Encoder.DownScaling;
			}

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
			// Only the first character of the composed text is tested, so signs and other
			// non-digits are rejected as they are typed.
			e.Handled = !Char.IsDigit(e.Text, 0);
		}

		#endregion

		private void chbDownScaling_CheckedChanged(object sender, RoutedEventArgs e)
		{
			Encoder.DownScaling = chbDownScaling.IsChecked.HasValue && chbDownScaling.IsChecked.Value;
		}

		private void edtDownWidth_Leave(object sender, RoutedEventArgs e)
		{
			int width;
			// Unparsable text falls back to the stored width. The value is capped at
			// MaxDownScalingWidth from above only, and the box then shows whatever the encoder
			// holds after the write.
			if (!Int32.TryParse(edtDownWidth.Text.Trim(), out width))
			{
				edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
				width = Encoder.DownScalingWidth;
			}

			if (width > Encoder.MaxDownScalingWidth)
			{
				width = Encoder.MaxDownScalingWidth;
			}

			Encoder.DownScalingWidth = width;
			edtDownWidth.Text = Encoder.DownScalingWidth.ToString();
		}

		private void edtDownHeight_Leave(object sender, RoutedEventArgs e)
		{
			int height;

			// Same handling as the width: fall back to the stored height, cap at
			// MaxDownScalingHeight, write, then redisplay the encoder's value.
			if (!Int32.TryParse(edtDownHeight.Text.Trim(), out height))
			{
				edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
				height = Encoder.DownScalingHeight;
			}

			if (height > Encoder.MaxDownScalingHeight)
			{
				height = Encoder.MaxDownScalingHeight;
			}

			Encoder.DownScalingHeight = height;
			edtDownHeight.Text = Encoder.DownScalingHeight.ToString();
		}

		private void edtEncoderBitrate_Leave(object sender, RoutedEventArgs e)
		{
			int bitrate;
			// Bad text is reverted and the encoder keeps its bitrate; a parsed value goes to the
			// encoder unchanged.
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
			// Default limit for a missing input, or one that is neither SDI nor HDMI. SDI allows 8
			// and HDMI 4, and the count is clamped into 0..limit.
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
				Encoder.MultipleAudioCount = counter < 0 ? 0 : counter > maxAudioStreams ? maxAudioStreams : counter;
			}
			// This also runs after a failed parse, restoring the stored count in the box.
			edtAudioStreamCounter.Text = Encoder.MultipleAudioCount.ToString();
		}

		private void cbDownSize_SelectedValueChanged(object sender, SelectionChangedEventArgs e)
		{
			// Skips when nothing is selected, leaving the encoder's resolution unchanged.
			if (cbDownSize.SelectedItem != null)
				Encoder.SelectedResolution = cbDownSize.SelectedItem.ToString();
		}
	}
}
