/*
 * Static helpers: one moves a window back inside the working area of its screen, one creates a
 * missing directory and logs the outcome, and one turns a decimal frame rate into a reduced
 * integer fraction.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;
using Size = System.Windows.Size;

namespace SampleAppCommon
{
    public static class Helper
    {
        /// <summary>
        /// Check a screen containing a window and correct a window position if it is outside of the screen.
        /// </summary>
        /// <param name="x">Horizontal position of the window.</param>
        /// <param name="y">Vertical position of the window.</param>
        /// <param name="w">Width of the window.</param>
        /// <param name="h">Height of the window.</param>
        public static void CheckWindowPosition(ref int x, ref int y, ref int w, ref int h)
        {
            var scr = Screen.GetWorkingArea(new Rectangle(x, y, w, h));

            // Right and bottom overflow are corrected before left and top, so a window larger than
            // the area ends at the left or top edge. Example: area X=0, Width=1920, x=1800, w=300
            // gives x=1620. Width and height are never changed.
            if (x + w > scr.X + scr.Width)
                x = scr.X + scr.Width - w;

            if (y + h > scr.Y + scr.Height)
                y = scr.Y + scr.Height - h;

            if (x < scr.X)
                x = scr.X;

            if (y < scr.Y)
                y = scr.Y;
        }

        public static void CheckIfDirectoryExists(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    // The last segment of path is dropped, so "C:\out\a.jpg" checks "C:\out".
                    // Exceptions are logged and not rethrown.
                    path = Path.GetDirectoryName(path);
                    if (!string.IsNullOrWhiteSpace(path) && !Directory.Exists(path))
                    {
                        TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.INFO,
                            string.Format("Directory '{0}' is not exists and will be created.", path));
                        Directory.CreateDirectory(path);
                    }
                }
                catch (Exception ex)
                {
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR,
                        string.Format("Unable to create directory '{0}'", path));
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, ex.Message);
                }
            }
        }

        public static void GetNomDenomFromFps(decimal dFps, out int numerator, out int denominator)
        {
            // The rate is scaled to thousandths and rounded, then reduced by the gcd of num and
            // 1000 (Euclid's loop below). Example: 29.97 gives 29970 and gcd 10, so 2997/1000; 25
            // gives 25000 and gcd 1000, so 25/1; 0 gives 0/1.
            var num = Convert.ToInt32(1000 * dFps + 0.5m); // dNumerator
            var den = 1000; // dDenominator
            int divisor, gcd = num;
            do
            {
                divisor = den;
                den = gcd % divisor;
                gcd = divisor;
            } while (den > 0);

            numerator = num / gcd;
            denominator = 1000 / gcd;
        }
    }

}
