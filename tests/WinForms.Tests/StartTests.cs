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
                Assert.Equal(new[] { "Dashboard", "Channel 1" }, app.Ui(() => app.Find<TabControl>("tabCntrlMain").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.Equal(2, app.Ui(() => app.Find<Panel>("pnlInputs").Controls.OfType<InputViewShort>().Count()));
                Assert.False(app.Ui(() => Application.OpenForms.OfType<Splash>().Single().Visible));
                Assert.True(app.Ui(() => app.Find<Button>("btnBrowseAppConfigFile").Enabled));
            }
        }
    }
}
