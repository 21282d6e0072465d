using dlCsharpShell;

namespace SampleAppCommon
{
    /// <summary>
    /// Handles an event that the engine of a device sent.
    /// </summary>
    /// <param name="device">
    /// The device
    /// </param>
    /// <param name="pEvent">
    /// Event details
    /// </param>
    public delegate void EventDispatcherDelegate(IDevice device, DL_EVENT_MNG pEvent);
}
