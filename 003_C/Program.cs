/*
 * Runs the Windows Forms message loop on a single-threaded apartment thread with mainWindow as the
 * main form.
 */
using System;
using System.Windows.Forms;

namespace C_Sharp_Application
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new mainWindow());
        }
    }
}
