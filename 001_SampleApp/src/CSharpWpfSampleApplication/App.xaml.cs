namespace WpfSampleApp
{
    /// <summary>
    /// Interaction logic for App.xaml: starts the program with the main window.
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
