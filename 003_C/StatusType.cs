/*
 * Chooses how a status row's value is drawn: as text in the right half or as a segmented progress
 * bar.
 */
namespace C_Sharp_Application
{
    public enum StatusType
    { 
        Text,
        ProgressBar
    }
}
