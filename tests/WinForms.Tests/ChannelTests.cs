/*
 * Drives the WinForms sample program's first channel through App: each test starts a fresh
 * program, selects the channel and feature tabs, changes controls on the window's thread and waits
 * for labels that the program updates later. App.WaitFor and WaitText return false on timeout
 * rather than failing, so each wait is wrapped in Assert.True. The last test runs two programs in
 * turn to check a file that the first one leaves behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SampleAppCommon;
using WinFSampleApp.Controls;
using Xunit;

namespace WinForms.Tests
{
    public class ChannelTests
    {
        [Fact]
        public void PreviewAndAudioMeterTurnOnAndOff()
        {
            using (var app = new App())
            {
                app.Click(app.Find<Button>("btnShowPreview"));
                var channel = app.Channel();
                Assert.True(app.WaitText("lblPreviewBranchState", channel, text => text == "Started"));
                Assert.True(app.Ui(() => channel.Channel.Preview.PreviewActive));
                // a paused preview is stopped all the same
                app.Ui(() => channel.Channel.Preview.PreviewPaused = true);
                app.Ui(() => channel.Channel.Preview.PreviewActive = false);
                Assert.False(app.Ui(() => channel.Channel.Preview.PreviewActive));
                app.Ui(() => channel.Channel.Preview.PreviewActive = true);
                Assert.True(app.WaitText("lblPreviewBranchState", channel, text => text == "Started"));

                app.Ui(() => app.Find<CheckBox>("chbAudioMeter", channel).Checked = true);
                Assert.True(app.WaitText("lblAudioMeterBranchState", channel, text => text == "Started"));

                // Unchecking the preview stops the audio meter too, so both labels are awaited as
                // Stopped.
                app.Ui(() => app.Find<CheckBox>("chbPreview", channel).Checked = false);
                Assert.True(app.WaitText("lblPreviewBranchState", channel, text => text == "Stopped"));
                Assert.True(app.WaitText("lblAudioMeterBranchState", channel, text => text == "Stopped"));
            }
        }

        [Fact]
        public void ChoosingAnInputSwitchesTheProfileAndShowsItsSignal()
        {
            using (var app = new App())
            {
                var channel = app.Channel();
                // Width 1920 is awaited first so that the change to 1280 below comes from the HDMI
                // choice and not from the first load.
                Assert.True(app.WaitText("tbPictureWidth", channel, text => text == "1920"));
                app.Ui(() =>
                {
                    var inputs = app.Find<ComboBox>("cbInputList", channel);
                    inputs.SelectedItem = inputs.Items.Cast<object>().Single(i => i.ToString() == "HDMI");
                });

                // The profile is read right after the selection, with no wait; only the signal
                // fields are awaited, and once the width shows 1280 the other fields are read
                // directly.
                Assert.Equal("HDMI", app.Ui(() => channel.Channel.Device.DlHelper.GetProfile("Input")));
                Assert.True(app.WaitText("tbPictureWidth", channel, text => text == "1280"));
                Assert.Equal("720", app.Text("tbPictureHeight", channel));
                Assert.Equal("60", app.Text("tbFrameRate", channel));
                Assert.Equal("Progressive", app.Text("tbInputMode", channel));
                Assert.Equal("AC3", app.Text("tbAudioType", channel));
                Assert.Equal("Plugged", app.Text("lblInputState", channel));
            }
        }

        /// <summary>
        /// Gets the encoder view that a feature tab of the channel shows.
        /// </summary>
        private static Control EncoderOf(App app, string tab)
        {
            var channel = app.Channel(tab);
            // The encoder view is the first control on the selected page of the encoder tab
            // control.
            return app.Ui(() => app.Find<TabControl>("tabEncoder", channel).SelectedTab.Controls[0]);
        }

        /// <summary>
        /// Each row names a feature tab, the view type its encoder tab must hold and the storage
        /// feature that records with it.
        /// </summary>
        [Theory]
        [InlineData("Recording", typeof(EncoderView), "MP4")]
        [InlineData("HEVC Recording", typeof(EncoderHEVCView), "HEVC")]
        [InlineData("Proxy Recording", typeof(EncoderTwinPEGView), "Proxy")]
        public void FeatureTabShowsItsEncoderWhoseSettingIsWrittenAndReadBackAndRefusedWhileRecording(string tab, System.Type view, string storageName)
        {
            using (var app = new App())
            {
                var encoderView = EncoderOf(app, tab);
                Assert.IsType(view, encoderView);
                var bitrate = app.Find<NumericUpDown>("edtEncoderBitrate", encoderView);
                Assert.True(App.WaitFor(() => app.Ui(() => bitrate.Enabled)));

                // Type sets the NumericUpDown's Value and raises OnLeave, as a user tabbing away
                // does; the value is then read back from the component parameter and from the
                // encoder's AvgBitRate, off the window's thread.
                app.Type(bitrate, "3000000");

                var encoder = ((IEncoderView)encoderView).Encoder;
                Assert.Equal(3000000, encoder.Channel.Device.DlHelper.DorsaLista.get_ComponentParameter(encoder.EncoderComponentName, "Bitrate"));
                Assert.Equal(3000000, encoder.AvgBitRate);

                var storage = app.Feature<StorageView>(storageName);
                // Recording with that storage disables the bitrate field and stopping enables it
                // again; each change is awaited because the state changes later.
                app.Click(app.Find<Button>("btnStart", storage));
                Assert.True(App.WaitFor(() => !app.Ui(() => bitrate.Enabled)));
                app.Click(app.Find<Button>("btnStop", storage));
                Assert.True(App.WaitFor(() => app.Ui(() => bitrate.Enabled)));
            }
        }

        [Fact]
        public void ProxyEncodersCustomValuesComeBackAfterARestart()
        {
            using (var first = new App())
            {
                var proxy = EncoderOf(first, "Proxy Recording");
                Assert.True(App.WaitFor(() => first.Ui(() => first.Find<CheckBox>("chbDownScaling", proxy).Enabled)));
                first.Ui(() => first.Find<CheckBox>("chbDownScaling", proxy).Checked = true);
                first.Type(first.Find<NumericUpDown>("edtDownWidth", proxy), "640");
                first.Type(first.Find<NumericUpDown>("edtDownHeight", proxy), "360");
                first.Ui(() => first.Find<CheckBox>("chbCustomFrameRate", proxy).Checked = true);
                first.Type(first.Find<NumericUpDown>("edtCustomFrameRate", proxy), "15");
                // The first program must end, within 20 s, before the second one starts.
                Assert.True(first.Close());

                // The second App starts inside the first one's using block, so the first folder
                // and its values file still exist when prepare copies the file beside the new
                // config.xml.
                var values = Path.Combine(first.Folder, "DEV0-proxy-encoder-custom-values.xml");
                using (var second = new App(config => File.Copy(values, Path.Combine(Path.GetDirectoryName(config), Path.GetFileName(values)))))
                {
                    proxy = EncoderOf(second, "Proxy Recording");
                    // Checked is awaited because the values may be restored after the window
                    // shows; the expected values are decimals because NumericUpDown.Value is a
                    // decimal.
                    Assert.True(App.WaitFor(() => second.Ui(() => second.Find<CheckBox>("chbDownScaling", proxy).Checked)));
                    Assert.Equal(new[] { 640m, 360m, 15m }, second.Ui(() => new[] { "edtDownWidth", "edtDownHeight", "edtCustomFrameRate" }
                        .Select(name => second.Find<NumericUpDown>(name, proxy).Value).ToArray()));
                    Assert.True(second.Ui(() => second.Find<CheckBox>("chbCustomFrameRate", proxy).Checked));
                }
            }
        }
    }
}
