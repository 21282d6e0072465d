/*
 * Starts LightApp through Light, often with its profile or app.conf altered beforehand, and checks
 * what the window shows, which windows open and which files appear. The LightApp collection shares
 * SavedSettings, so the registry settings that each Light start clears are put back after the last
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LightApp.Tests
{
    /// <summary>
    /// The rules, branches and error paths that LightApp's jobs rest on.
    /// </summary>
    [Collection("LightApp")]
    public class RuleTests
    {
        /// <summary>
        /// Builds a prepare action for Light that replaces text in a copied file; the Contains
        /// check fails the test if the shipped file lacks that text, instead of letting the program
        /// start with the file unedited.
        /// </summary>
        private static Action<string> Edit(string file, string from, string to)
        {
            return folder =>
            {
                var path = Path.Combine(folder, file);
                var text = File.ReadAllText(path);
                Assert.Contains(from, text);
                File.WriteAllText(path, text.Replace(from, to));
            };
        }

        [Fact]
        public void AProfileTheLibraryCannotReadIsToldAtStartAndOnReload()
        {
            using (var app = new Light(folder => File.WriteAllText(Path.Combine(folder, "Bad.xml"), "<Profile>")))
            {
                // The dialog is answered without waiting, because the error box opens from the
                // action behind the browse click, and that action returns only once the box is
                // closed.
                app.Choose(app.ClickToOpen("xmlBrowseBtn"), app.File("Bad.xml"), wait: false);
                Form box = null;
                Light.WaitFor(() => (box = app.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null);
                Assert.Equal("Error while Initializing", app.Answer(box));
            }
            // The broken ActiveProfile.xml brings the error before the main window shows, so Light
            // starts without waiting and the box is sought through Light.OpenForms, which needs no
            // Window.
            using (var app = new Light(folder =>
            {
                File.Copy(Path.Combine(folder, "ActiveProfile.xml"), Path.Combine(folder, "Good.xml"));
                File.WriteAllText(Path.Combine(folder, "ActiveProfile.xml"), "<Profile>");
            }, wait: false))
            {
                Form box = null;
                Light.WaitFor(() => (box = Light.OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
                Assert.Equal("Error while Initializing", app.Answer(box));
                app.WaitForWindow();
                Assert.Equal("Board ID:", app.Text("BoardIdLbl"));
                // a good profile loaded then is notified of its grabs
                app.Choose(app.ClickToOpen("xmlBrowseBtn"), app.File("Good.xml"));
                Assert.Single(app.Grab(1));
            }
        }

        [Fact]
        public void WithoutAProfileTheProgramStartsWithTheLibraryIdle()
        {
            using (var app = new Light(folder => File.Delete(Path.Combine(folder, "ActiveProfile.xml"))))
            {
                app.Click("PropertiesBtn");
                Assert.Equal("Board ID:", app.Text("BoardIdLbl"));
                // A count of one means the Properties click opened nothing beside the main window.
                Assert.Equal(1, app.Ui(() => Application.OpenForms.Count));
            }
        }

        [Fact]
        public void StatusHidesWhatTheDeviceDoesNotReport()
        {
            using (var app = new Light(Edit("ActiveProfile.xml", "<Component Name=\"DspDevice\">", "<Component Name=\"Other\">")))
            {
                Assert.Equal("Device Status: VIT_DEVICE_READY", app.Text("DeviceStatusLbl"));
                Assert.False(app.Ui(() => app.Find<Label>("DSPStatusLbl").Visible));
            }
        }

        [Fact]
        public void ACameraEventRefreshesTheDetectionList()
        {
            using (var app = new Light())
            {
                var list = app.Find<ListBox>("CameraList");
                app.Ui(() => list.Items.Clear());
                // The parameter is set from the test thread; the list, cleared first, refills only
                // through the program's answer to the camera event.
                app.Library.set_parameter("Device", "DVI2 Camera", 3);
                Light.WaitFor(() => app.Ui(() => list.Items.Contains("DVI2: VIT_INPUT_720P@60")));
            }
        }

        [Fact]
        public void ATimedCaptureRecordsEachSegmentThenEndsByItself()
        {
            using (var app = new Light())
            {
                // The file is named .mpg, yet the checks expect .mp4 files with a _1 suffix: only
                // the first segment's file is there once the capture notification flag is set.
                app.Type("captureFilenameTxt", app.File("timed.mpg"));
                app.Type("captureSegmentTxt", "2");
                app.Type("captureDurationTxt", "1");
                app.Click("captureStartBtn");
                Light.WaitFor(() => app.Ui(() => app.Window.m_bCaptureNotificationDone));
                Assert.True(File.Exists(app.File("timed_1.mp4")));
                Assert.False(File.Exists(app.File("timed_2.mp4")));
            }
        }

        [Fact]
        public void TheStreamerIsOffUnlessAppConfSaysTheDeviceHasOne()
        {
            using (var app = new Light(Edit("app.conf", "hasStreamer: 1", "hasStreamer: 0")))
            {
                Assert.False(app.Ui(() => app.Find<Button>("streamerStartBtn").Enabled));
                Assert.False(app.Ui(() => app.Find<Button>("streamerStopBtn").Enabled));
            }
        }
    }
}
