using System;
using System.IO;
using System.Linq;
using System.Threading;
using dlCsharpShell;
using SampleAppCommon;
using Xunit;

namespace Model.Tests
{
    public class FeatureTests
    {
        private static T Feature<T>(Device device, string name) where T : IFeatureObject
        {
            return device.Channel.FeatureContainers.SelectMany(c => c.FeatureObjects).OfType<T>().Single(f => f.Name == name);
        }

        [Fact]
        public void StorageStartsPausesResumesSplitsAndStopsWithItsFiles()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var storage = Feature<Storage>(device, "MP4");
                var folder = Path.Combine(model.Folder, "recordings");
                storage.SavePath = Path.Combine(folder, "stream_%t.mp4");

                storage.Start();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING);
                Assert.Single(Directory.GetFiles(folder));
                Assert.False(device.Channel.Encoders.Single(e => e.Name == storage.EncoderKey).IsEditable);

                storage.Pause();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_PAUSED);
                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_PAUSED, storage.BranchState);
                storage.Resume();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING);
                storage.Split();
                Assert.Equal(2, Directory.GetFiles(folder).Length);

                storage.Stop();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_CREATED);
                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_CREATED, storage.BranchState);
                Assert.True(device.Channel.Encoders.Single(e => e.Name == storage.EncoderKey).IsEditable);
                Assert.Empty(model.Errors);
            }
        }

        [Fact]
        public void AutoSplitStopsAfterItsCounter()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var storage = Feature<Storage>(device, "TS");
                var folder = Path.Combine(model.Folder, "parts");
                storage.SavePath = Path.Combine(folder, "part.ts");
                storage.AutoSplit = true;
                storage.UsePartsCounter = true;
                storage.SplitPartCounter = 2;
                storage.SplitPartDuration = 1;

                storage.Start();
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING);
                ModelFixture.WaitFor(() => storage.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_STOP);

                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_STOP, storage.BranchState);
                Assert.Equal(2, Directory.GetFiles(folder).Length);
                Assert.NotNull(storage.SwitchAncConf);
            }
        }

        [Fact]
        public void StreamerStartsAndStops()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var streamer = Feature<Streamer>(device, "UDP");

                streamer.Start();
                ModelFixture.WaitFor(() => streamer.BranchState == VIT_BRANCH_STATE.VBS_ACTIVATED);
                Assert.Equal(VIT_BRANCH_STATE.VBS_ACTIVATED, streamer.BranchState);
                Assert.Equal("127.0.0.1", streamer.StreamAddress);

                streamer.Stop();
                ModelFixture.WaitFor(() => streamer.BranchState == VIT_BRANCH_STATE.VBS_DEACTIVATED);
                Assert.Equal(VIT_BRANCH_STATE.VBS_DEACTIVATED, streamer.BranchState);
                Assert.Empty(model.Errors);
            }
        }

        [Theory]
        [InlineData(StillImageType.JPEG, 3)]
        [InlineData(StillImageType.BMP, 1)]
        public void GrabWritesItsImages(StillImageType type, int count)
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var grabber = Feature<Grabber>(device, "Snapshot");
                grabber.ImageType = type;
                grabber.StillImageSavePath = Path.Combine(model.Folder, "snapshot_%0." + type.ToString().ToLower());
                grabber.GrabPictureCounter = count;
                var completed = new ManualResetEvent(false);
                grabber.GrabCompleted += (sender, e) => completed.Set();

                grabber.Grab();

                Assert.True(completed.WaitOne(10000));
                Assert.Equal(count, grabber.CapturedFiles.Count);
                Assert.All(grabber.CapturedFiles, file => Assert.True(new FileInfo(file).Length > 0));
                Assert.Empty(model.Errors);
            }
        }

        [Fact]
        public void EncoderSettingWrittenIsReadBack()
        {
            using (var model = new ModelFixture())
            {
                var device = model.CreateDevice();
                var encoder = device.Channel.Encoders.Single(e => e.Name == "H264");

                encoder.AvgBitRate = 5000000;
                encoder.IsCustomFrameRate = true;

                Assert.Equal(5000000, encoder.AvgBitRate);
                Assert.True(encoder.IsCustomFrameRate);
                Assert.Equal(5000000, device.DlHelper.DorsaLista.get_ComponentParameter(encoder.EncoderComponentName, "Bitrate"));
                var hevc = device.Channel.Encoders.Single(e => e.Name == "HEVC");
                Assert.True(hevc.UseResolutionFromList);
                hevc.SelectedResolution = "1280x720";
                Assert.Equal("1280x720", hevc.SelectedResolution);
            }
        }
    }
}
