/*
 * Builds a fixed-size modal dialog entirely in code, with no designer file, that shows the server
 * URL read-only and a user box and a password box prefilled from the constructor arguments. After
 * the dialog closes, a caller can read User and Password, which return whatever text the two boxes
 * then hold. The OK and Cancel buttons close it with their DialogResult, and Enter and Escape map
 * to those buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WinFSampleApp
{
    /// <summary>
    /// Asks for the user and password of a streaming server that requires authorization.
    /// </summary>
    public class ConnectDialog : Form
    {
        /// <summary>
        /// Only these two boxes are kept as fields, because the User and Password properties read
        /// them after construction; the URL box is only added to Controls.
        /// </summary>
        private readonly TextBox edtUser;
        private readonly TextBox edtPassword;

        public ConnectDialog(string url, string user, string password)
        {
            Text = "Connect";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(340, 130);

            Controls.Add(new Label { Text = "Server:", Location = new Point(10, 12), AutoSize = true });
            Controls.Add(new TextBox { Name = "edtUrl", Text = url, ReadOnly = true, Location = new Point(90, 10), Width = 240 });
            Controls.Add(new Label { Text = "User:", Location = new Point(10, 42), AutoSize = true });
            edtUser = new TextBox { Name = "edtUser", Text = user, Location = new Point(90, 40), Width = 240 };
            Controls.Add(edtUser);
            Controls.Add(new Label { Text = "Password:", Location = new Point(10, 72), AutoSize = true });
            // UseSystemPasswordChar only masks the characters shown; the Password property still
            // returns the plain text typed.
            edtPassword = new TextBox { Name = "edtPassword", Text = password, UseSystemPasswordChar = true, Location = new Point(90, 70), Width = 240 };
            Controls.Add(edtPassword);

            // A button with a DialogResult closes a modal form with that result when clicked, so
            // neither button needs a click handler.
            var btnOk = new Button { Name = "btnOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(170, 100) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(255, 100) };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            // These make Enter trigger OK and Escape trigger Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Gets the user name entered.
        /// </summary>
        public string User
        {
            get { return edtUser.Text; }
        }

        /// <summary>
        /// Gets the password entered.
        /// </summary>
        public string Password
        {
            get { return edtPassword.Text; }
        }
    }
}
