using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using LiveWireLib;

namespace C_Sharp_Application
{
    /// <summary>
    /// Wraps OSD drawing and branch start on a livewire object. The OSD methods share lock(this),
    /// so reset, load and update never interleave on one instance.
    /// </summary>
    public class CaptureCardImplementation
    {
        private LivewireCSharpShell.Livewire livewireControl;
        private IOsdControlRemote osdHd1Interface;

        public CaptureCardImplementation( LivewireCSharpShell.Livewire livewire )
        {
            livewireControl = livewire;

            // Fetched once. If it is null, ResetOSDHD1 and UpdateOSDHD1 do nothing, and
            // LoadOSDImageHD1 prepares the pixels but sends nothing.
            osdHd1Interface = livewireControl.get_OsdControlInterface( "OSD" );
        }

        // Check list of branchNames and remove any that are in error state
        // Start all the good ones
        public void Start( List<string> branchNames, int segments, int duration )
        {
            // Only null is rejected. An empty list, or one emptied by the filter below, starts
            // nothing and throws nothing.
            if ( branchNames == null )
            {
                throw new Exception( "Argument null or empty - branchNames()" );
            }

            for ( int i = 0; i < branchNames.Count; i++ )
            {
                if ( livewireControl.get_branchState( branchNames[i] ) == VIT_BRANCH_STATE.VBS_BAD )
                {
                    // Removes from the caller's list in place; the decrement keeps i on the
                    // element that slid into this slot.
                    branchNames.RemoveAt( i );
                    i--;
                }
            }
            
            try
            {
                if ( branchNames.Count > 0 )
                {
                    // The two trailing zeros sit where the main window passes a notification token
                    // and value.
                    livewireControl.start( branchNames.ToArray(), segments, duration, 0, 0);
                }
            }
            catch ( COMException ce )
            {
                // The rethrown message carries the COM message and stack trace; the original stays
                // as InnerException.
                throw new Exception( ce.Message + ce.StackTrace, ce );
            }
            catch ( AccessViolationException ave )
            {
                throw new Exception( ave.Message + ave.StackTrace, ave );
            }
        }

        // Clear the image from the FPGA
        public void ResetOSDHD1()
        {
            if ( osdHd1Interface != null )
            {

                try
                {
                    lock ( this )
                    {
                        osdHd1Interface.Reset();
                    }
                }
                catch ( COMException ce )
                {
                    throw new Exception( ce.Message + ce.StackTrace, ce );
                }
                catch ( InvalidCastException ice )
                {
                    throw new Exception( ice.Message + ice.StackTrace, ice );
                }

            }
        }

        // Load the bitmap to the FPGA
        public void LoadOSDImageHD1( System.Drawing.Bitmap bitmap, int x, int y, int alpha )
        {
            try
            {
                if ( bitmap == null )
                {
                    // This is a plain Exception, which the catches below do not match, so it
                    // reaches the caller unwrapped.
                    throw new Exception( "Argument null or empty - LoadOSDImageHD1()" );
                }
                lock ( this )
                {
                    // the livewire OSD buffer counts rows upwards instead of downwards, so we need to manually change the order the data is stored in the byte[]

                    // allocate unmanaged memory to hold the Bitmap so we can access it's raw data
                    System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits( new System.Drawing.Rectangle( 0, 0, bitmap.Width, bitmap.Height ), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
                    IntPtr ptrBitmap = bitmapData.Scan0; // the address of the unmanaged Bitmap
                    int numBytes = bitmapData.Stride * bitmapData.Height; // the length in bytes - Stride is the aligned width of a row, which may not be exactly the same as Width
                    byte[] bitmapBytes = new byte[numBytes];
                    Marshal.Copy( ptrBitmap, bitmapBytes, 0, numBytes ); // copy the unmanaged data into a managed Byte[]
                    byte[] bitmapBytesRev = new byte[numBytes];
                    for ( int r = 0; r < bitmapData.Height; r++ ) // .Height is the number of rows
                    {
                        // Row r lands at Height - r - 1. With 480 rows, row 0 goes to 479, so the
                        // rows come out bottom-up.
                        Array.Copy( bitmapBytes, ( r * bitmapData.Stride ), bitmapBytesRev, ( ( bitmapData.Height - r - 1 ) * bitmapData.Stride ), bitmapData.Stride );
                    }
                    // Unlocked only after the copy, because Scan0 is no longer valid once the bits
                    // are released.
                    bitmap.UnlockBits( bitmapData );
                    // With Format32bppArgb each pixel is stored B, G, R, A, so byte 3 and every
                    // fourth byte after it is alpha. A pixel alpha of 200 with alpha 128 becomes
                    // 200*128/255 = 100, and alpha 255 leaves it unchanged. The product is at most
                    // 65025, well inside int.
                    for ( int i = 3; i < numBytes; i += 4 ) bitmapBytesRev[i] = ( byte )( bitmapBytesRev[i] * alpha / 255 ); // apply the transparency to each pixel's alpha

                    // load the bitmap to the OSD buffer: unmanaged code in OSDControl.OCX
                    if ( osdHd1Interface != null )
                    {
                        // Width and Height are the bitmap's own. At 32 bits per pixel they match
                        // the buffer at four bytes per pixel.
                        osdHd1Interface.DrawRgbA( bitmap.Width, bitmap.Height, bitmapBytesRev, x, y );
                    }
                }
            }
            catch ( COMException ce )
            {
                throw new Exception( ce.Message + ce.StackTrace, ce );
            }
            catch ( InvalidCastException ice )
            {
                throw new Exception( ice.Message + ice.StackTrace, ice );
            }
        }

        // Sync the FPGA with the LIVE/CC buffer
        public void UpdateOSDHD1()
        {
            if ( osdHd1Interface != null )
            {
                try
                {
                    lock ( this )
                    {
                        osdHd1Interface.Update();
                    }
                }
                catch ( COMException ce )
                {
                    throw new Exception( ce.Message + ce.StackTrace, ce );
                }
                catch ( InvalidCastException ice )
                {
                    throw new Exception( ice.Message + ice.StackTrace, ice );
                }
            }
        }
    }
}
