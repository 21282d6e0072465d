// Stand-in for the vendor's LiveWire SDK: the modal window of the property page and of the debug page.
// It lists its lines; the debug page also has a field whose code (hex) it sends as a device event, as a
// remote, the membrane keys, an IR remote or a camera input would.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LivewireCSharpShell
{
    internal class PageWindow : Form
    {
        public PageWindow(string title, IEnumerable<string> lines, Action<int> send)
        {
            Text = title;
            ClientSize = new Size(480, 320);
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListBox { Name = "lines", Dock = DockStyle.Fill };
            foreach (var line in lines) list.Items.Add(line);
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(list);
            if (send != null)
            {
                var panel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
                var code = new TextBox { Name = "event", Text = "0x100", Dock = DockStyle.Fill };
                var button = new Button { Name = "send", Text = "Send device event", Dock = DockStyle.Right, Width = 140 };
                button.Click += (sender, e) =>
                {
                    int value;
                    string text = code.Text.Trim();
                    if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) text = text.Substring(2);
                    if (int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) send(value);
                };
                panel.Controls.Add(code);
                panel.Controls.Add(button);
                Controls.Add(panel);
            }
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
