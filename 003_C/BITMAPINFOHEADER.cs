/*
 * Mirrors the 40-byte bitmap info header with a fixed offset for every field, giving a byte-exact
 * layout for marshalling.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
public struct BITMAPINFOHEADER
{
    /// <summary>
    /// Shares offset 0 with biSize, so it aliases the first byte of the header; writing either one
    /// changes the other.
    /// </summary>
    [FieldOffset(0)]
    public byte addr;

    [FieldOffset(0)]
    public uint biSize;
    [FieldOffset(4)]
    public int biWidth;
    [FieldOffset(8)]
    public int biHeight;
    [FieldOffset(12)]
    public short biPlanes;
    [FieldOffset(14)]
    public short biBitCount;
    [FieldOffset(16)]
    public uint biCompression;
    [FieldOffset(20)]
    public uint biSizeImage;
    [FieldOffset(24)]
    public int biXPelsPerMeter;
    [FieldOffset(28)]
    public int biYPelsPerMeter; 
    [FieldOffset(32)]
    public uint biClrUsed;
    [FieldOffset(36)]
    public uint biClrImportant;
};
