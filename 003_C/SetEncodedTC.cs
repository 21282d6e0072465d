/*
 * Declares two delegate types that each take one string and return nothing.
 */
namespace C_Sharp_Application
{
    internal delegate void SetEncodedTC(string sData);
    internal delegate void SetInputTC(string sData);
}
