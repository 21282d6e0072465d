/*
 * Tests of start-up, configuration loading and shutdown, each on a fresh App whose folder holds
 * config.xml. They check the window title, device group, tabs, inputs and dashboard. A device
 * entry lacking an attribute must be logged and left out. Browsing to another file must replace
 * the configuration only when that file defines devices. Closing must stop running branches and
 * write settings back to config.xml and the device's reference template.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinFSampleApp;
using WinFSampleApp.Controls;
using Xunit;

namespace WinForms.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithItsConfigurationShowingDeviceChannelAndInputs()
        {
            using (var app = new App())
            {
                Assert.StartsWith("C# Windows Forms Sample Application", app.Ui(() => app.Window.Text));
                Assert.Equal("config.xml", app.Text("edtAppConfigFile"));
                Assert.Equal("Capture Card", app.Text("gbDevice"));
                // The tabs are the dashboard and one channel, and the input panel holds two short
                // input views.
                Assert.Equal(new[] { "Dashboard", "Channel 1" }, app.Ui(() => app.Find<TabControl>("tabCntrlMain").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.Equal(2, app.Ui(() => app.Find<Panel>("pnlInputs").Controls.OfType<InputViewShort>().Count()));
                // Once the app is up, no splash window is still visible.
                Assert.False(app.Ui(() => Application.OpenForms.OfType<Splash>().Any(s => s.Visible)));
                Assert.True(app.Ui(() => app.Find<Button>("btnBrowseAppConfigFile").Enabled));
            }
        }

        [Fact]
        public void DeviceWithMissingAttributeIsLoggedAndLeftOut()
        {
            // The callback edits config.xml before start, appending a device with no
            // DeviceStatusProperty attribute; the log names that attribute, and only the original
            // device gets a dashboard view.
            using (var app = new App(config => File.WriteAllText(config, File.ReadAllText(config).Replace(
                "</doc>", "<Device CLSID=\"DEV1\" Name=\"Broken\" Component=\"DeviceControl\" /></doc>"))))
            {
                Assert.Single(app.Ui(() => app.Find<Panel>("pnlDevices").Controls.OfType<DeviceDashboardView>().ToList()));
                Assert.Contains("'DeviceStatusProperty'", app.Log);
                Assert.Contains("Some of devices have error in configuration", app.Log);
            }
        }

        [Fact]
        public void BrowseLoadsAnotherConfiguration()
        {
            using (var app = new App())
            {
                var other = Path.Combine(app.Folder, "other.xml");
                // other.xml is config.xml with the device name and DEV0 replaced, so a successful
                // load shows up in gbDevice.
                File.WriteAllText(other, File.ReadAllText(Path.Combine(app.Folder, "config.xml")).Replace("Capture Card", "Second Card").Replace("DEV0", "DEV2"));
                var empty = Path.Combine(app.Folder, "empty.xml");
                // A document with no devices at all.
                File.WriteAllText(empty, "<doc />");
                Action<string> browse = file =>
                {
                    // The browse button sits on the dashboard tab, so that tab is selected first;
                    // the click is posted because the open dialog must be filled while it is
                    // shown.
                    app.Ui(() => app.Find<TabControl>("tabCntrlMain").SelectedIndex = 0);
                    app.Post(() => app.Find<Button>("btnBrowseAppConfigFile").PerformClick());
                    Form dialog = null;
                    Assert.True(App.WaitFor(() => (dialog = app.OpenWindow("Select xml file for target device")) != null), "open " + file);
                    app.Ui(() =>
                    {
                        // The file name box is the combo box whose text is empty.
                        dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = file;
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                    });
                    Assert.True(App.WaitFor(() => app.OpenWindow("Select xml file for target device") == null), "closed " + file);
                };

                // a file without devices is refused, and the program goes on as it was
                browse(empty);
                Assert.True(App.WaitFor(() => app.Log.Contains("No devices defined in configuration file")));
                // After the refused file, the MP4 branch still starts and stops, and the config
                // path field still reads config.xml.
                app.Channel("Recording");
                var storage = app.Feature<StorageView>("MP4");
                app.Click(app.Find<Button>("btnStart", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));
                app.Click(app.Find<Button>("btnStop", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Stopped"));
                Assert.Equal("config.xml", app.Text("edtAppConfigFile"));

                browse(other);
                // Loading other.xml renames the device group and leaves one dashboard view; the
                // field shows only the file name.
                Assert.True(app.WaitText("gbDevice", null, text => text == "Second Card"));
                Assert.Equal("other.xml", app.Text("edtAppConfigFile"));
                Assert.Single(app.Ui(() => app.Find<Panel>("pnlDevices").Controls.OfType<DeviceDashboardView>().ToList()));
            }
        }

        [Fact]
        public void DashboardShowsDeviceStatusAndInputSignals()
        {
            using (var app = new App())
            {
                Assert.Equal("Ready", app.Text("lblDeviceState"));
                Assert.Equal("Capture Card", app.Text("lblAssembly"));
                var inputs = app.Ui(() => app.Find<Panel>("pnlInputs").Controls.OfType<InputViewShort>().ToList());
                // Signal texts come after start, so each input's label is waited for, in panel
                // order.
                Assert.True(app.WaitText("lblInputState", inputs[0], text => text == "1920x1080i50 PCM@48KHz"));
                Assert.True(app.WaitText("lblInputState", inputs[1], text => text == "1280x720p60 AC3@48KHz"));
            }
        }

        [Fact]
        public void ClosingStopsBranchesAndWritesSettingsBack()
        {
            using (var app = new App())
            {
                app.Channel("Recording");
                var storage = app.Feature<StorageView>("MP4");
                app.Click(app.Find<Button>("btnStart", storage));
                Assert.True(app.WaitText("lblBranchState", storage, text => text == "Started"));

                // Close must succeed while the MP4 branch is still running.
                Assert.True(app.Close());

                var config = File.ReadAllText(Path.Combine(app.Folder, "config.xml"));
                // Settings are written back into config.xml. The log holds the start but no
                // active-before-exit warning. The reference template for DEV0 keeps the recording
                // path value.
                Assert.Contains("<Width value=\"", config);
                Assert.Contains("ImageType=\"JPEG\"", config);
                Assert.Contains("'MP4' started", app.Log);
                Assert.DoesNotContain("active before exit", app.Log);
                Assert.Contains("Value=\"recordings/stream_%d_%t.mp4\"", File.ReadAllText(Path.Combine(app.Folder, "ReferenceTemplate-DEV0.xml")));
            }
        }
    }
}
