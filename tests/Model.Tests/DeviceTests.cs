using System.IO;
using System.Linq;
using System.Xml.Linq;
using dlCsharpShell;
using SampleAppCommon;
using Xunit;

namespace Model.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DeviceFromConfigurationStartsItsEngineAndReportsItsStatus()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();

                Assert.True(device.IsConfigured);
                Assert.True(device.IsInitialized);
                Assert.Equal(DL_DEVICE_STATUS.DL_DEV_READY, device.DeviceStatus);
                Assert.Equal("Capture Card", device.CurrentAssembly);
                Assert.Equal(new[] { "Recording", "HEVC", "Proxy", "Streaming", "RTSP", "Snapshot" }, device.Channel.FeatureContainers.Select(c => c.Name));
                ModelFixture.WaitFor(() => device.Channel.Input.VideoInputState.ulWidth == 1920);
                Assert.Equal(SignalState.SIGNAL_OK, (SignalState)device.Channel.Input.VideoInputState.eState);
                Assert.Equal(48000u, device.Channel.Input.AudioInputState.ulSampleRate);
            }
        }

        [Fact]
        public void DeviceWithoutRequiredAttributeIsLeftNotConfigured()
        {
            using (var model = new ModelFixture())
            {
                var node = model.Config.Settings.GetNamedChildren("Device").First();
                node.SetAttribute("DeviceStatusProperty", "");

                var device = model.CreateDevice(node);

                Assert.False(device.IsConfigured);
                Assert.Null(device.Channel);
            }
        }

        [Fact]
        public void InputIsSelectedByItsProfile()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var hdmi = device.Inputs.Values.Single(i => i.Name == "HDMI");

                hdmi.Activate();

                Assert.Equal("HDMI", device.DlHelper.GetProfile(hdmi.ActivateProfileSegment));
                Assert.Empty(model.Errors);
            }
        }

        [Fact]
        public void ClosingStopsRunningBranchesAndStoresTheParameters()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var storage = device.Channel.FeatureContainers.SelectMany(c => c.FeatureObjects).OfType<Storage>().First();
                storage.SavePath = Path.Combine(model.Folder, "closing.mp4");
                storage.Start();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING);

                device.DestroyEngine();

                Assert.False(device.IsInitialized);
                Assert.Empty(model.Errors);
                var path = XDocument.Load(device.ReferenceFileName).Descendants("Component")
                    .Single(c => (string)c.Attribute("Name") == storage.FileWriterComponentName).Element("Parameter").Attribute("Value").Value;
                Assert.Equal(storage.SavePath, path);
            }
        }
    }
}
