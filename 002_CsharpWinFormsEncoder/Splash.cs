/*
 * Shows a borderless window centred on the screen and left out of the taskbar. A single docked
 * label fills it with the title and a loading note. Nothing here closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WinFSampleApp
{
    /// <summary>
    /// The window shown while the main window starts.
    /// </summary>
    public class Splash : Form
    {
        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 120);
            Controls.Add(new Label
            {
                Text = "C# Windows Forms Sample Application\n\nLoading...",
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle
            });
        }
    }
}
