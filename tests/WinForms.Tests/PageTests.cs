/*
 * Tests for the pages opened from the channel tab. While a page is open, the other page buttons
 * and config browsing are disabled, and closing the main window is refused with a message naming
 * the page. OpenPage posts the button click and waits for the page window. CloseRefused posts a
 * close, reads the Info box's message, confirms it and checks the main window survives. ClosePage
 * presses the page's Close button and waits until the page is disposed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WinForms.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Opens a page with a button of the channel tab and returns its window.
        /// </summary>
        private static Form OpenPage(App app, string button, string title)
        {
            var channel = app.Channel();
            var open = app.Find<Button>(button, channel);
            // Posted so the test keeps running while the page stays open.
            app.Post(() => open.PerformClick());
            Form page = null;
            Assert.True(App.WaitFor(() => (page = app.OpenWindow(title)) != null));
            return page;
        }

        /// <summary>
        /// Tries to close the program: it shows its message, which is confirmed, and stays open.
        /// </summary>
        private static string CloseRefused(App app)
        {
            // Posted, since the refusal box stays up until it is confirmed.
            app.Post(() => app.Window.Close());
            Form info = null;
            Assert.True(App.WaitFor(() => (info = app.OpenWindow("Info")) != null));
            // the message box draws its text itself: it is read from the box's string fields
            var message = app.Ui(() => string.Join(" ", info.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(info))));
            // The box's first button confirms it.
            app.Ui(() => info.Controls.OfType<Button>().First().PerformClick());
            Assert.True(App.WaitFor(() => app.OpenWindow("Info") == null));
            // The main window must still exist, which shows the close was refused.
            Assert.False(app.Ui(() => app.Window.IsDisposed));
            return message;
        }

        /// <summary>
        /// Closes a page and gives the program the moment it takes to return from it.
        /// </summary>
        private static void ClosePage(App app, Form page)
        {
            app.Ui(() => page.Controls.OfType<Button>().Single(b => b.Text == "Close").PerformClick());
            Assert.True(App.WaitFor(() => app.Ui(() => page.IsDisposed)));
            Thread.Sleep(300);
        }

        [Fact]
        public void PropertyPageBlocksButtonsAndClosing()
        {
            using (var app = new App())
            {
                var page = OpenPage(app, "btnPropertyPage", "Property Page");

                // While the Property Page is open, both the config browse button and the OSD Menu
                // button are disabled.
                Assert.False(app.Ui(() => app.Find<Button>("btnBrowseAppConfigFile").Enabled));
                Assert.False(app.Ui(() => app.Find<Button>("btnOSDMenu", app.Channel()).Enabled));
                Assert.Contains("Before exit need to close Property Page module", CloseRefused(app));

                ClosePage(app, page);
                // Buttons are enabled again only after the page is gone, so this is polled.
                Assert.True(App.WaitFor(() => app.Ui(() => app.Find<Button>("btnBrowseAppConfigFile").Enabled)));
            }
        }

        [Fact]
        public void OsdMenuIsPositionedByClicksOnThePreview()
        {
            using (var app = new App())
            {
                var page = OpenPage(app, "btnOSDMenu", "OSD Menu");
                Assert.False(app.Ui(() => app.Find<Button>("btnPropertyPage", app.Channel()).Enabled));

                app.Ui(() =>
                {
                    // The preview panel tagged DEV0 gets a left mouse down at 320, 180 through the
                    // protected OnMouseDown, called by reflection.
                    var preview = app.Find<Panel>("pnlPreview").Controls.OfType<Panel>().Single(p => (string)p.Tag == "DEV0");
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 320, 180, 0) });
                });

                // The page then shows 960, 540, which is three times the click point on each axis.
                Assert.Contains("OSD position: 960, 540", app.Ui(() => page.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
                Assert.Contains("Before exit need to close OSD Menu module", CloseRefused(app));
                ClosePage(app, page);
            }
        }

        [Fact]
        public void UpgradePageBlocksClosing()
        {
            using (var app = new App())
            {
                var page = OpenPage(app, "btnUpgradePage", "Upgrade");

                Assert.Contains("Before exit need to close Upgrade Page module", CloseRefused(app));

                ClosePage(app, page);
                // With the page closed, the program closes normally.
                Assert.True(app.Close());
            }
        }
    }
}
