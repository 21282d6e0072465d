using System.Windows;

namespace WpfSampleApp
{
    /// <summary>
    /// Asks for the user and password of a streaming server that requires authorization.
    /// </summary>
    public partial class ConnectDialog : Window
    {
        public ConnectDialog(string url, string user, string password)
        {
            InitializeComponent();
            edtUrl.Text = url;
            edtUser.Text = user;
            edtPassword.Password = password;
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
            get { return edtPassword.Password; }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
