/*
 * End-to-end tests that drive the running sample program through its controls, each on a fresh App
 * that is disposed when its test ends. Each test picks a channel tab and a feature view, types
 * settings into named controls and clicks buttons. It then waits for the branch state label, the
 * log, files on disk or engine parameters to show the expected result. UI reads go through app.Ui,
 * which hands back the value its delegate computes. Clicks that open a dialog go through app.Post,
 * so the test can reach the open dialog with OpenWindow and WaitFor.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dlCsharpShell;
using WinFSampleApp;
using WinFSampleApp.Controls;
using Xunit;

namespace WinForms.Tests
{
    public class FeatureTests
    {
        [Fact]
        public void RecordingStartsPausesResumesSplitsAndStopsWithItsFiles()
        {
            using (var app = new App())
            {
                app.Channel("Recording");
                var storage = app.Feature<StorageView>("MP4");
                var folder = Path.Combine(app.Folder, "rec");
                app.Type(app.Find<TextBox>("edtPath", storage), Path.Combine(folder, "take.mp4"));
                app.Ui(() => app.Find<CheckBox>("chbEnableCBR", storage).Checked = true);
                // Ticking the CBR box must reach the engine at once, so the MP4 Multiplexer's Rate
                // Control parameter is read back from DorsaLista rather than from the view.
                Assert.Equal("CBR", storage.Storage.Channel.Device.DlHelper.DorsaLista.get_ComponentParameterText("MP4 Multiplexer", "Rate Control"));

                app.Click(app.Find<Button>("btnStart", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));
                // Starting creates the first file in the folder, so exactly one file is there.
                Assert.Single(Directory.GetFiles(folder));
                app.Click(app.Find<Button>("btnPause", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Paused"));
                app.Click(app.Find<Button>("btnResume", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));
                app.Click(app.Find<Button>("btnSplit", storage));
                // A split opens another file while recording goes on, so the count becomes 2; it
                // is checked without waiting.
                Assert.Equal(2, Directory.GetFiles(folder).Length);
                app.Click(app.Find<Button>("btnStop", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Stopped"));
                // After stopping, the start button is enabled again so a new recording can begin.
                Assert.True(app.Ui(() => app.Find<Button>("btnStart", storage).Enabled));

                // a path without a folder is browsed from the current folder
                app.Type(app.Find<TextBox>("edtPath", storage), "take.mp4");
                // Posted rather than run through Ui, because the save dialog must be found and
                // filled while it is still open.
                app.Post(() => app.Find<Button>("btnBrowse", storage).PerformClick());
                Form dialog = null;
                Assert.True(App.WaitFor(() => (dialog = app.OpenWindow("Select file to save stream")) != null));
                app.Ui(() =>
                {
                    // The dialog's file name box is found by the bare name typed above, which
                    // shows the path was handed to the dialog; it is replaced with a full path
                    // before Save is pressed.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "take.mp4").Text = Path.Combine(folder, "chosen.mp4");
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                });
                // The chosen path is written back into edtPath once the dialog closes, so it is
                // polled.
                Assert.True(App.WaitFor(() => app.Text("edtPath", storage) == Path.Combine(folder, "chosen.mp4")));
            }
        }

        [Fact]
        public void AutoSplitTakesItsPartsAndThenStops()
        {
            using (var app = new App())
            {
                app.Channel("Recording");
                var storage = app.Feature<StorageView>("TS");
                var folder = Path.Combine(app.Folder, "parts");
                app.Type(app.Find<TextBox>("edtPath", storage), Path.Combine(folder, "part.ts"));
                // Auto split with take parts, a counter of 2 and a part duration of 10 asks for
                // two parts, after which the branch is expected to stop by itself.
                app.Ui(() => app.Find<CheckBox>("chbAutoSplit", storage).Checked = true);
                app.Ui(() => app.Find<CheckBox>("chbTakeParts", storage).Checked = true);
                app.Type(app.Find<NumericUpDown>("edtPartCounter", storage), "2");
                app.Type(app.Find<NumericUpDown>("edtPartDuration", storage), "10");

                app.Click(app.Find<Button>("btnStart", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));
                // no part is counted while paused
                app.Click(app.Find<Button>("btnPause", storage));
                // Eleven seconds outlast one part of 10, so a part would have been taken if paused
                // time counted; SplitRestCounter must still hold the full count of 2.
                Thread.Sleep(11000);
                Assert.Equal(2, storage.Storage.SplitRestCounter);
                app.Click(app.Find<Button>("btnResume", storage));
                // The 15000 timeouts leave room for whole parts after resuming: "Taken 1 of 2"
                // shows first, then the branch stops without a click.
                Assert.True(app.WaitText("lblRestCounter", storage, text => text == "Taken 1 of 2", 15000));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Stopped", 15000));
                // Two parts give two files in the folder.
                Assert.Equal(2, Directory.GetFiles(folder).Length);
            }
        }

        [Fact]
        public void StreamingStartsPausesResumesAndStops()
        {
            using (var app = new App())
            {
                app.Channel("Streaming");
                var stream = app.Feature<StreamView>("UDP");
                // The address typed here must be the one the streamer keeps, which is checked
                // after the stop.
                app.Type(app.Find<TextBox>("edtAddress", stream), "127.0.0.5");

                app.Click(app.Find<Button>("btnStart", stream));
                Assert.True(app.WaitText("lblBranchState", stream, text => text == "Started"));
                // While the stream runs, the address box is locked.
                Assert.False(app.Ui(() => app.Find<TextBox>("edtAddress", stream).Enabled));
                app.Click(app.Find<Button>("btnPause", stream));
                Assert.True(app.WaitText("lblBranchState", stream, text => text == "Paused"));
                app.Click(app.Find<Button>("btnResume", stream));
                Assert.True(app.WaitText("lblBranchState", stream, text => text == "Started"));
                app.Click(app.Find<Button>("btnStop", stream));
                Assert.True(app.WaitText("lblBranchState", stream, text => text == "Stopped"));
                Assert.Equal("127.0.0.5", stream.Streamer.StreamAddress);

                // The RTSP server view goes through the same channel and feature steps, with start
                // and stop only.
                app.Channel("RTSP Server");
                var rtsp = app.Feature<StreamRTSPView>("RTSP");
                app.Click(app.Find<Button>("btnStart", rtsp));
                Assert.True(app.WaitText("lblBranchState", rtsp, text => text == "Started"));
                app.Click(app.Find<Button>("btnStop", rtsp));
                Assert.True(app.WaitText("lblBranchState", rtsp, text => text == "Stopped"));
            }
        }

        [Fact]
        public void RtmpAsksForCredentialsAndThenConnects()
        {
            using (var app = new App())
            {
                app.Channel("Streaming");
                var stream = app.Feature<StreamView>("RTMP");

                // No user is set, so starting brings up the Connect dialog and puts an
                // authorization message into StateMessage.
                app.Click(app.Find<Button>("btnStart", stream));
                Form dialog = null;
                Assert.True(App.WaitFor(() => (dialog = app.OpenWindow("Connect")) != null));
                Assert.Contains("Authorization required.", stream.Streamer.StateMessage);
                Assert.False(app.Ui(() => dialog.InvokeRequired), "the dialog runs on the window's thread");
                // confirmed without a user, the connection fails again and the dialog comes back
                var first = dialog;
                // Invoke runs the click on the dialog's own thread; the first dialog is kept so
                // the next wait accepts only a new instance.
                first.Invoke((MethodInvoker)(() => ((Button)first.Controls.Find("btnOk", false)[0]).PerformClick()));
                Assert.True(App.WaitFor(() => (dialog = app.OpenWindow("Connect")) != null && dialog != first));
                dialog.Invoke((MethodInvoker)(() =>
                {
                    dialog.Controls.Find("edtUser", false)[0].Text = "operator";
                    dialog.Controls.Find("edtPassword", false)[0].Text = "secret";
                    ((Button)dialog.Controls.Find("btnOk", false)[0]).PerformClick();
                }));

                // With credentials the branch starts, the typed user reaches the RTMP Streamer's
                // User parameter, the engine reports the branch connected, and the state message
                // is then cleared.
                Assert.True(app.WaitText("lblBranchState", stream, text => text == "Started"));
                var engine = stream.Streamer.Channel.Device.DlHelper.DorsaLista;
                Assert.Equal("operator", engine.get_ComponentParameterText("RTMP Streamer", "User"));
                Assert.Equal((int)VIT_BRANCH_STATE.VIT_BS_CONNECTED, engine.get_BranchState(stream.Streamer.BranchName));
                Assert.True(App.WaitFor(() => string.IsNullOrEmpty(stream.Streamer.StateMessage)));
            }
        }

        [Fact]
        public void GrabWritesStillImagesListedInTheLog()
        {
            using (var app = new App())
            {
                app.Channel("Still Images");
                var grab = app.Feature<GrabView>("Snapshot");
                // Images go into a shots folder under app.Folder, and the counter of 2 asks for
                // two of them.
                app.Type(app.Find<TextBox>("txtStillImagePath", grab), Path.Combine(app.Folder, "shots", "still_%0.jpg"));
                app.Type(app.Find<NumericUpDown>("edtGrabCounter", grab), "2");

                app.Click(app.Find<Button>("btnGrab", grab));

                // The log line confirms both images before the folder is listed; each file's full
                // path must also appear in the log.
                Assert.True(App.WaitFor(() => app.Log.Contains("captured 2 snapshots")));
                var files = Directory.GetFiles(Path.Combine(app.Folder, "shots"));
                Assert.Equal(2, files.Length);
                Assert.All(files, file => Assert.Contains(file, app.Log));
                // The grab button only comes back enabled after the grab, so it is polled.
                Assert.True(App.WaitFor(() => app.Ui(() => app.Find<Button>("btnGrab", grab).Enabled)));
            }
        }

        [Fact]
        public void ErrorsReachTheLog()
        {
            using (var app = new App())
            {
                app.Channel("Recording");
                var storage = app.Feature<StorageView>("MP4");
                // The start is expected to fail for this path under /proc.
                app.Type(app.Find<TextBox>("edtPath", storage), "/proc/forbidden/take.mp4");

                app.Click(app.Find<Button>("btnStart", storage));

                // The failure is logged with an [ERROR] tag naming the view, and the state label
                // stays at Stopped.
                Assert.True(App.WaitFor(() => app.Log.Contains("[ERROR] Error while starting 'MP4'")));
                Assert.Equal("Stopped", app.Text("lblBranchState", storage));
            }
        }

        [Fact]
        public void ViewsFollowTheEngineEvents()
        {
            using (var app = new App())
            {
                var channel = app.Channel("Recording");
                var storage = app.Feature<StorageView>("MP4");

                // The branch is started on the engine helper directly, not with the button, so
                // only engine events can move the view to Started; the channel's input list must
                // also lock while the branch runs.
                storage.Storage.Channel.Device.DlHelper.StartBranch(storage.Storage.BranchName);

                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));
                Assert.False(app.Ui(() => app.Find<ComboBox>("cbInputList", channel).Enabled));
            }
        }
    }
}
