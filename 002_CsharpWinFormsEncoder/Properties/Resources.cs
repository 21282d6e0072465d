/*
 * Loads the program's PNG images from the assembly's embedded resources by name; each property
 * access reads the resource again and returns a new Bitmap for the caller.
 */
using System.Drawing;

namespace WinFSampleApp.Properties
{
    /// <summary>
    /// The images of the program: the PNG files beside this file, embedded in the assembly.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap GenVideoDoc_16x16_72
        {
            get { return Load("GenVideoDoc_16x16_72"); }
        }

        internal static Bitmap GenVideoDoc_16x16_72_green
        {
            get { return Load("GenVideoDoc_16x16_72_green"); }
        }

        internal static Bitmap GenVideoDoc_16x16_72_off
        {
            get { return Load("GenVideoDoc_16x16_72_off"); }
        }

        private static Bitmap Load(string name)
        {
            // The image is copied into a new Bitmap so it stays usable after the resource stream
            // and source image are disposed.
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("WinFSampleApp.Properties." + name + ".png"))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }
    }
}
