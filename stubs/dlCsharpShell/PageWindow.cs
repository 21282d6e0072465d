// Stand-in for the vendor's DorsaLista SDK (dlCsharpShell): the window of a property page, the OSD menu
// or the upgrade page. It shows what the page is about and blocks its caller until it is closed, while the
// caller's messages go on being processed (clicks on the preview position the OSD meanwhile). It ends with
// the program: when the program's window closes, the program quits.
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace dlCsharpShell
{
    internal class PageWindow : Form
    {
        private readonly Label detail;

        public PageWindow(string title, string text)
        {
            Text = title;
            ClientSize = new Size(360, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            detail = new Label { Dock = DockStyle.Top, Height = 30 };
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom };
            close.Click += (sender, e) => Close();
            Controls.Add(detail);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Top, Height = 40 });
            Controls.Add(close);
        }

        /// <summary>
        /// Second line of the page.
        /// </summary>
        public string Detail
        {
            set
            {
                if (InvokeRequired) BeginInvoke((MethodInvoker)(() => detail.Text = value));
                else detail.Text = value;
            }
        }

        /// <summary>
        /// Shows the page and returns when it is closed, or when the program's window closes: then the program quits,
        /// and its pages end with it.
        /// </summary>
        public void ShowUntilClosed()
        {
            var program = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is PageWindow) && !f.InvokeRequired && f.Visible);
            FormClosedEventHandler quit = (sender, e) => Application.ExitThread();
            if (program != null) program.FormClosed += quit;
            Show();
            while (!IsDisposed && Visible)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (program != null) program.FormClosed -= quit;
            Dispose();
        }
    }
}
