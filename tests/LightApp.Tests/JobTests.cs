/*
 * Each job of LightApp is exercised end to end through its window, as a user would do it. Every
 * test creates a Light, drives controls by their names (typing, clicking, checking, choosing files
 * in the dialogs they open), and checks the results on the controls, on files in the app's folder,
 * on the library's branch states and parameters, and on the pixels of grabbed stills. Several
 * tests pass a callback that edits or adds files in the app's folder, such as app.conf,
 * ActiveProfile.xml or images. The xUnit collection keeps these tests from running in parallel
 * with each other, since they share the registry key under Light.SettingsKey.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C_Sharp_Application;
using LiveWireLib;
using Microsoft.Win32;
using Xunit;

namespace LightApp.Tests
{
    /// <summary>
    /// One test a job of LightApp, through its window, as a user does it.
    /// </summary>
    [Collection("LightApp")]
    public class JobTests
    {
        /// <summary>
        /// Back colour given to the OSD text box; the OSD tests look for it on grabbed stills where
        /// text was drawn.
        /// </summary>
        private static readonly Color TextBack = Color.FromArgb(10, 200, 30);

        [Fact]
        public void StartReadsAppConfAndInitializesTheLibraryWithTheProfile()
        {
            // A plain start is expected to fill the captions and combo boxes from app.conf and the
            // profile, and to leave the library initialized.
            using (var app = new Light())
            {
                Assert.Equal("AutoSync On", app.Text("AutoDetectionBtn"));
                var osdBranches = app.Find<ComboBox>("osdBranchcmb");
                Assert.Equal(new[] { "OSD HD1", "OSD HD2" }, app.Ui(() => osdBranches.Items.Cast<string>().ToArray()));
                Assert.Equal("Grab", app.Text("grabBranchCmb"));
                Assert.True(app.Ui(() => app.Find<Button>("streamerStartBtn").Enabled));
                Assert.True(app.Library.isInitialized());
            }
        }

        [Fact]
        public void LoadingAnotherProfileInitializesTheLibraryAgainWithIt()
        {
            // The callback copies the active profile to Other.xml with only the quoted "0x2A"
            // changed to "0x3B", so the board label reading 3B instead of 2A shows the library was
            // initialized again with the new file.
            using (var app = new Light(folder => File.WriteAllText(Path.Combine(folder, "Other.xml"),
                File.ReadAllText(Path.Combine(folder, "ActiveProfile.xml")).Replace("\"0x2A\"", "\"0x3B\""))))
            {
                app.Choose(app.ClickToOpen("xmlBrowseBtn"), app.File("Other.xml"));
                Light.WaitFor(() => app.Text("BoardIdLbl") == "Board ID: 3B");
                // One still afterwards shows the library still grabs after being initialized
                // again.
                Assert.Single(app.Grab(1));
            }
        }

        [Fact]
        public void PropertiesOpensTheLibrarysModalPropertyPage()
        {
            using (var app = new Light())
            {
                var page = app.ClickToOpen("PropertiesBtn");
                Assert.Equal("LiveWire properties", app.Ui(() => page.Text));
                // The page's lines must include the indented AutoSynch = 1 of the input, the value
                // the AutoSync test then turns to 0.
                Assert.Contains("    AutoSynch = 1", app.Lines(page));
                app.Dismiss(page);
            }
        }

        [Fact]
        public void DebugInTheSystemMenuOpensTheLibrarysDebugPage()
        {
            using (var app = new Light())
            {
                // The debug page has no button, so the test sends the window's system menu command
                // and takes the page it opens.
                var page = app.Open(() => app.SystemCommand(257));
                Assert.Equal("LiveWire debug", app.Ui(() => page.Text));
                // The page must name the profile the library was initialized with.
                Assert.Contains(app.Lines(page), line => line.EndsWith("initialized with ActiveProfile.xml"));
                app.Dismiss(page);
            }
        }

        [Fact]
        public void AutoSyncTogglesTheInputsAutoSynch()
        {
            using (var app = new Light())
            {
                // One click must flip both the caption and the AutoSynch parameter of Device\HD
                // Input to 0; a second click restores the On caption.
                app.Click("AutoDetectionBtn");
                Assert.Equal("AutoSync Off", app.Text("AutoDetectionBtn"));
                Assert.Equal(0, app.Library.get_parameterValue("Device\\HD Input", "AutoSynch"));
                app.Click("AutoDetectionBtn");
                Assert.Equal("AutoSync On", app.Text("AutoDetectionBtn"));
            }
        }

        [Fact]
        public void PreviewShowsTheInputInThePanelWhileChecked()
        {
            using (var app = new Light())
            {
                var panel = app.Find<Panel>("previewWindow");
                // Renders the panel itself with DrawToBitmap rather than reading the screen; (5,
                // 5) lies inside the panel.
                Func<Color> pixel = () => app.Ui(() =>
                {
                    using (var image = new Bitmap(panel.Width, panel.Height))
                    {
                        panel.DrawToBitmap(image, new Rectangle(Point.Empty, panel.Size));
                        return image.GetPixel(5, 5);
                    }
                });
                app.Check("Previewchk", true);
                // The profile browse button must be disabled while the preview runs.
                Assert.False(app.Ui(() => app.Find<Button>("xmlBrowseBtn").Enabled));
                // The panel turns white only once frames arrive, hence the wait; after unchecking
                // it must be black at once.
                Light.WaitFor(() => pixel().ToArgb() == Color.White.ToArgb());
                app.Check("Previewchk", false);
                Assert.True(app.Ui(() => app.Find<Button>("xmlBrowseBtn").Enabled));
                Assert.Equal(Color.Black.ToArgb(), pixel().ToArgb());
            }
        }

        [Fact]
        public void CaptureWritesItsFilesSplitsWhileRunningAndIsNotifiedWhenStopped()
        {
            using (var app = new Light())
            {
                app.Type("captureFilenameTxt", app.File("test.mpg"));
                app.Click("captureStartBtn");
                // From test.mpg the start must create files of the same stem ending in .mpa, .mpv
                // and .mp4 besides the .mpg.
                Assert.All(new[] { "test.mpg", "test.mpa", "test.mpv", "test.mp4" }, name => Assert.True(File.Exists(app.File(name)), name));
                app.Click("capturePauseBtn");
                // A split while paused must write no new file; after resuming, a split goes on in
                // test_1.mpg, the stem with _1 appended.
                app.Click("captureSplitBtn");
                Assert.False(File.Exists(app.File("test_1.mpg")));
                app.Click("captureResumeBtn");
                app.Click("captureSplitBtn");
                Assert.True(File.Exists(app.File("test_1.mpg")));
                app.Click("captureStopBtn");
                // The stop is confirmed by the window's notification flag, which the test waits
                // for.
                Light.WaitFor(() => app.Ui(() => app.Window.m_bCaptureNotificationDone));
            }
        }

        [Fact]
        public void GrabWritesTheStillsEveryIntervalAndIsNotified()
        {
            using (var app = new Light(folder =>
            {
                // Adds a second grab branch: the app.conf keys name Grab 2 and its storage, and
                // the profile gains a matching Still Storage 2 component and Grab 2 branch before
                // its closing tag.
                File.AppendAllText(Path.Combine(folder, "app.conf"), "\ngrab2: Grab 2\ngrab2storage: Still Storage 2\n");
                var profile = Path.Combine(folder, "ActiveProfile.xml");
                File.WriteAllText(profile, File.ReadAllText(profile).Replace("</Profile>", "<Component Name=\"Still Storage 2\" /><Branch Name=\"Grab 2\" Components=\"Still Storage 2\" /></Profile>"));
            }))
            {
                var watch = Stopwatch.StartNew();
                var stills = app.Grab(2, 1);
                // With the arguments 2 and 1 the stills must take at least 900 ms and arrive
                // within 9000 ms, and each must be 720 by 480.
                Assert.InRange(watch.ElapsedMilliseconds, 900, 9000);
                Assert.All(stills, still => Assert.Equal(new Size(720, 480), still.Size));
                // the other grab branch writes to the same file
                File.Delete(app.File("still.bmp"));
                // The branch is chosen by its text; since still.bmp was just deleted, the single
                // still expected must come from Grab 2.
                app.Ui(() => app.Find<ComboBox>("grabBranchCmb").Text = "Grab 2");
                Assert.Single(app.Grab(1));
            }
        }

        [Fact]
        public void OsdOnStartsTheChosenChannelWhichTheCheckBoxThenMirrors()
        {
            using (var app = new Light())
            {
                var branches = app.Find<ComboBox>("osdBranchcmb");
                app.Check("osdChk", true);
                // With the OSD on, choosing the second channel must clear the check box, as that
                // channel does not run; going back to the first checks it again, and OSD HD1 must
                // be running.
                app.Ui(() => branches.SelectedIndex = 1);
                Assert.False(app.Ui(() => app.Find<CheckBox>("osdChk").Checked));
                app.Ui(() => branches.SelectedIndex = 0);
                Assert.True(app.Ui(() => app.Find<CheckBox>("osdChk").Checked));
                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_RUNNING, app.Library.get_branchState("OSD HD1"));
            }
        }

        [Fact]
        public void OsdTextIsDrawnAtItsPlaceInItsColours()
        {
            using (var app = new Light())
            {
                // The OSD is turned on first, then the box's back colour is set so the text is
                // drawn on TextBack.
                app.Check("osdChk", true);
                app.Ui(() => app.Find<TextBox>("osdTextTxt").BackColor = TextBack);
                app.Type("osdTextTxt", "Hello");
                app.Type("OsdXTxt", "100");
                app.Type("OsdYTxt", "50");
                app.Click("osdLoadTextBtn");
                var still = app.Grab(1)[0];
                // (101, 51) lies just inside the text placed at 100, 50 and must carry the back
                // colour; (99, 49) lies just outside and keeps the white input.
                Assert.Equal(TextBack.ToArgb(), still.GetPixel(101, 51).ToArgb());
                Assert.Equal(Color.White.ToArgb(), still.GetPixel(99, 49).ToArgb());
            }
        }

        [Fact]
        public void OsdImageIsShownMovedByPanScanAndClearedByReset()
        {
            Color colour = Color.FromArgb(0, 128, 255), top = Color.FromArgb(200, 30, 60), bottom = Color.FromArgb(20, 160, 90);
            using (var app = new Light(folder =>
            {
                using (var image = new Bitmap(40, 40, PixelFormat.Format24bppRgb))
                {
                    using (var g = Graphics.FromImage(image)) g.Clear(colour);
                    image.Save(Path.Combine(folder, "logo.bmp"), ImageFormat.Bmp);
                }
                // a true-colour targa image, uncompressed, its rows from the bottom up: top half and bottom half in two colours
                var targa = new List<byte> { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 40, 0, 40, 0, 24, 0 };
                // The header above gives image type 2, width and height 40 as little-endian pairs
                // and 24 bits per pixel; descriptor 0 means rows are stored bottom up, so row 39
                // is written first, rows below 20 take the top colour, and each pixel goes blue,
                // green, red.
                for (int row = 39; row >= 0; row--)
                    for (int column = 0; column < 40; column++)
                        targa.AddRange(row < 20 ? new[] { top.B, top.G, top.R } : new[] { bottom.B, bottom.G, bottom.R });
                File.WriteAllBytes(Path.Combine(folder, "logo.tga"), targa.ToArray());
            }))
            {
                app.Check("osdChk", true);
                app.Choose(app.ClickToOpen("osdLoadImageBtn"), app.File("logo.bmp"));
                // Loaded at the default place, the bitmap must cover (5, 5) of the still.
                Assert.Equal(colour.ToArgb(), app.Grab(1)[0].GetPixel(5, 5).ToArgb());
                app.Type("xPositionTxt", "100");
                app.Type("yPositionTxt", "100");
                // Pan-scan to 100, 100 moves the image: (105, 105) must now fall inside it and (5,
                // 5) show the white input again.
                app.Click("OsdPanscanBtn");
                var moved = app.Grab(1)[0];
                Assert.Equal(colour.ToArgb(), moved.GetPixel(105, 105).ToArgb());
                Assert.Equal(Color.White.ToArgb(), moved.GetPixel(5, 5).ToArgb());
                app.Click("osdResetbtn");
                // After reset the image's colour must be gone from where it was moved to.
                Assert.NotEqual(colour.ToArgb(), app.Grab(1)[0].GetPixel(105, 105).ToArgb());
                // an image at a position that is not a number is not loaded
                app.Type("OsdXTxt", "left");
                app.Choose(app.ClickToOpen("osdLoadImageBtn"), app.File("logo.bmp"));
                Assert.NotEqual(colour.ToArgb(), app.Grab(1)[0].GetPixel(5, 5).ToArgb());
                // With the X position a number again, the targa is loaded.
                app.Type("OsdXTxt", "0");
                app.Choose(app.ClickToOpen("osdLoadImageBtn"), app.File("logo.tga"));
                var targaStill = app.Grab(1)[0];
                // The targa is expected at 100, 100, so (105, 105) hits its row 5, in the top
                // half, and (105, 135) its row 35, in the bottom half; rows read in the wrong
                // order would swap the two colours.
                Assert.Equal(top.ToArgb(), targaStill.GetPixel(105, 105).ToArgb());
                Assert.Equal(bottom.ToArgb(), targaStill.GetPixel(105, 135).ToArgb());
            }
        }

        [Fact]
        public void LiveOsdTypesEachKeyAndItsTestTimerGoesOnTyping()
        {
            using (var app = new Light())
            {
                app.Check("osdChk", true);
                app.Ui(() => app.Find<TextBox>("osdTextTxt").BackColor = TextBack);
                var box = (TextBox)app.Show("LiveOsdTxt");
                // OnKeyPress is protected on Control, so reflection raises the key press for W as
                // typing in the box would.
                app.Ui(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('W') }));
                var typed = app.Grab(1)[0];
                // After one W, (11, 19) must carry the back colour while (31, 19) is still white;
                // the timer later fills that spot.
                Assert.Equal(TextBack.ToArgb(), typed.GetPixel(11, 19).ToArgb());
                Assert.Equal(Color.White.ToArgb(), typed.GetPixel(31, 19).ToArgb());
                // a key typed while the alpha is empty draws nothing
                app.Type("OsdAlphaTxt", "");
                app.Ui(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('W') }));
                Assert.Equal(Color.White.ToArgb(), app.Grab(1)[0].GetPixel(31, 19).ToArgb());
                app.Type("OsdAlphaTxt", "255");
                // The test timer must go on typing by itself until (31, 19) takes the back colour;
                // the second click toggles the timer again.
                app.Click("LiveOSDTriggerTimerBtn");
                Light.WaitFor(() => app.Grab(1)[0].GetPixel(31, 19).ToArgb() == TextBack.ToArgb());
                app.Click("LiveOSDTriggerTimerBtn");
            }
        }

        [Fact]
        public void StatusShowsTheDevicesVersionsAndStatus()
        {
            using (var app = new Light())
            {
                // The expected values match the default profile, whose board ID is 2A.
                Assert.Equal("PCIE: 105", app.Text("PCIElbl"));
                Assert.Equal("Board ID: 2A", app.Text("BoardIdLbl"));
                Assert.Equal("Device Status: VIT_DEVICE_READY", app.Text("DeviceStatusLbl"));
                Assert.Equal("DSP Status: VIT_DEVICE_READY", app.Text("DSPStatusLbl"));
            }
        }

        [Fact]
        public void CameraDetectionListsEachInputWithItsFrequency()
        {
            using (var app = new Light())
            {
                var list = app.Find<ListBox>("CameraList");
                // The list is emptied first, so the lines checked can only come from the refresh.
                app.Ui(() => list.Items.Clear());
                app.Click("CameraDetectionRefreshBtn");
                // One line per input with its detected mode, NONE where nothing is connected, and
                // a last line with the camera frequency.
                Assert.Equal(new[]
                {
                    "DVI1: VIT_INPUT_1080P@60", "DVI2: VIT_INPUT_NONE", "SDI1: VIT_INPUT_1080I@30", "SDI2: VIT_INPUT_NONE",
                    "Comp: VIT_INPUT_480I@30", "SVideo: VIT_INPUT_NONE", "Camera Frequency: 60"
                }, app.Ui(() => list.Items.Cast<string>().ToArray()));
            }
        }

        [Fact]
        public void StreamerStartsAndStopsItsBranch()
        {
            using (var app = new Light())
            {
                app.Click("streamerStartBtn");
                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_RUNNING, app.Library.get_branchState("Streamer"));
                app.Click("streamerStopBtn");
                Assert.Equal(VIT_BRANCH_STATE.VIT_BRANCH_IDLE, app.Library.get_branchState("Streamer"));
            }
        }

        [Fact]
        public void AudioMetersShowTheInputsLevels()
        {
            using (var app = new Light())
            {
                Light.WaitFor(() => app.Text("AudioLeftLbl") == "Left(-12 dBfs)" && app.Text("AudioRightLbl") == "Right(-18 dBfs)");
                // At -12 dBfs the left bar must read 78.
                Assert.Equal(78, app.Ui(() => app.Find<ProgressBar>("AudioBarLeft").Value));
            }
        }

        [Fact]
        public void TimecodesShowTheInputsAndTheRecordingsTime()
        {
            using (var app = new Light())
            {
                var timecode = new Regex(@"^\d\d:\d\d:\d\d\.\d\d$");
                // Waits until the input timecode has left zero and has the hh:mm:ss.ff form; the
                // encoded timecode must stay at zero until a capture starts, and then leave zero
                // as well.
                Light.WaitFor(() => app.Text("InputTcLbl") != "00:00:00.00" && timecode.IsMatch(app.Text("InputTcLbl")));
                Assert.Equal("00:00:00.00", app.Text("EncodedTcLbl"));
                app.Type("captureFilenameTxt", app.File("test.mpg"));
                app.Click("captureStartBtn");
                Light.WaitFor(() => app.Text("EncodedTcLbl") != "00:00:00.00" && timecode.IsMatch(app.Text("EncodedTcLbl")));
            }
        }

        [Fact]
        public void RemoteMembraneAndIrcKeysAreToldInAMessage()
        {
            using (var app = new Light())
            {
                foreach (var key in new[] { Tuple.Create(0x100, "Remote 1"), Tuple.Create(0x200, "Remote 2"), Tuple.Create(0x10203, "Membrane: Long 3"), Tuple.Create(0x10005, "Membrane: Short 5"), Tuple.Create(0x412, "Irc: 18") })
                {
                    // Each code goes in as the hrHresult of an entry with lType 6 and empty text;
                    // the message must read its paired text, e.g. 0x10203 gives Membrane: Long 3
                    // and 0x412 gives Irc: 18.
                    var entry = new VIT_EVENT_LOG_ENTRY { lType = 6, hrHresult = key.Item1, wcText = new ushort[0] };
                    Assert.Equal(key.Item2, app.Answer(app.Open(() => app.Window.Notify(ref entry))));
                }
            }
        }

        [Fact]
        public void OsdTestDrawsTheOverlayMenuAndStatusUprightOnTheOsd()
        {
            using (var app = new Light())
            {
                // The OSD test button is clicked twice, so the images must not be written twice or
                // into the app's folder.
                app.Click("button1");
                app.Click("button1");
                // its images are kept, each once, in the temporary folder
                Assert.Empty(Directory.GetFiles(app.Folder, "*.png"));
                Assert.All(new[] { "Menu.png", "Status0.png", "Status1.png" }, name => Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), name)), name));
                // (719, 2) is the top right corner of a 720-wide still; its red must lie in 90 to
                // 130 and equal its blue, which a menu drawn upside down would not give there.
                var title = app.Grab(1)[0].GetPixel(719, 2);
                Assert.InRange((int)title.R, 90, 130);
                Assert.Equal(title.R, title.B);
            }
        }

        [Fact]
        public void ClosingSavesTheSettingsThatTheNextStartRestores()
        {
            using (var app = new Light())
            {
                app.Type("captureFilenameTxt", "saved.mpg");
                app.Type("grabNbTxt", "4");
                // Closing the window must write the typed name and the number 4, the latter as an
                // integer, under the settings key.
                app.Close();
            }
            using (var key = Registry.CurrentUser.OpenSubKey(Light.SettingsKey))
            {
                Assert.Equal("saved.mpg", key.GetValue("Mpeg File Name"));
                Assert.Equal(4, key.GetValue("Still Image Number"));
            }
            // keepSettings: true starts with the saved values kept, so the boxes must show them
            // again.
            using (var app = new Light(keepSettings: true))
            {
                Assert.Equal("saved.mpg", app.Text("captureFilenameTxt"));
                Assert.Equal("4", app.Text("grabNbTxt"));
            }
        }
    }
}
