using System;
using System.Linq;
using System.Windows.Forms;
using SampleAppCommon;
using Application = System.Windows.Forms.Application;

namespace WinFSampleApp
{
    static class Program
    {
        /// <summary>
        /// True only while the Application.Run message loop is running.
        /// </summary>
        public static bool running;
     
        /// <summary>
        /// Relative default path, replaced by the "-f" argument.
        /// </summary>
        public static string AppConfigFile = "config.xml";

        /// <summary>
        /// Passing -1 for both sizes asks Windows to trim the process working set.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(
            IntPtr handle, int minimumWorkingSetSize, int maximumWorkingSetSize);

        [STAThread]
        static void Main(string[] args)
        {
            TraceClient.TraceHelper.InitP7Client("", "");
            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "CSharpSampleApp - WinForm - started.");
            bool hasParam = false;

            // Example: "/F my.xml" turns into "-f", which marks the next argument as the path. A
            // trailing "-f" keeps the default, and with several, the last one wins.
            for (int index = 0; index < args.Length; index++)
            {
                if (hasParam)
                {
                    AppConfigFile = args[index];
                    hasParam = false;
                    TraceClient.TraceHelper.Info(string.Format("Use config file from command line argument: {0} ", AppConfigFile));
                    continue;
                }

                string arg = args[index].ToLower();
                // Only a leading slash is turned into a dash, so "/f" and "-f" are treated alike.
                if (arg.StartsWith("/")) arg = "-" + arg.Substring(1);

                if (arg == "-f")
                {
                    hasParam = true;
                }
            }

            // Handles exceptions on the UI thread; when there is no trace client, output is
            // switched to a file.
            Application.ThreadException += (sender, e) =>
            {
                if (TraceClient.TraceHelper.TraceClient == null)
                {
                    TraceClient.TraceHelper.SaveToFileIfNoBaicalServerDetected = true;
                }

                TraceClient.TraceHelper.Critical(string.Format("Application thread error: {0}", e.Exception.GetType().ToString()));

                // Out of memory logs the working set in KB, forces a collection and trims the
                // working set, then still logs the full exception below.
                if (e.Exception is OutOfMemoryException)
                {
                    var p = System.Diagnostics.Process.GetCurrentProcess();
                    TraceClient.TraceHelper.Critical(string.Format("Application used memory: {0:F2} KB",
                                                                    (p.WorkingSet64 / 1024.0)));
                    GC.Collect();
                    SetProcessWorkingSetSize(p.Handle, -1, -1);

                }
                else if (e.Exception is System.Threading.ThreadAbortException)
                {
                    // A thread abort is only logged at error level, without the full critical
                    // dump.
                    TraceClient.TraceHelper.Error(e.Exception.Message);
                    TraceClient.TraceHelper.Error(e.Exception.StackTrace);
                    return;
                }

                // Carriage returns are removed and the text is split on newlines so that each line
                // is traced separately.
                var errorMessage = e.Exception.ToString().Replace("\r", "").Split('\n');
                foreach (var aMessage in errorMessage)
                {
                    TraceClient.TraceHelper.Critical(aMessage);
                }
            };

            // Handles exceptions from any thread that no other handler caught, and notes when the
            // runtime will terminate.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                {
                    if (TraceClient.TraceHelper.TraceClient == null)
                    {
                        TraceClient.TraceHelper.SaveToFileIfNoBaicalServerDetected = true;
                    }
                    TraceClient.TraceHelper.Critical(string.Format("Unhandled application exception: {0}", e.ExceptionObject.GetType()));
                    var errorMessage = e.ExceptionObject.ToString().Replace("\r", "").Split('\n');
                    foreach (var aMessage in errorMessage)
                    {
                        TraceClient.TraceHelper.Critical(aMessage);
                    }
                    if (e.IsTerminating)
                    {
                        TraceClient.TraceHelper.Critical("Application abnormally terminated.");
                    }
                };

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            running = true;
            // Blocks until the main window closes.
            Application.Run(new MainWindow());
            running = false;

            TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO, "CSharpSampleApp - WinForm - closed.");
            TraceClient.TraceHelper.UnInitP7Client();

        }
    }
}
