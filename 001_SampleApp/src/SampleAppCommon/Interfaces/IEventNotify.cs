using dlCsharpShell;

namespace SampleAppCommon
{
    /// <summary>
    /// The IEventNotify interface.
    /// </summary>
    public interface IEventNotify
    {
        /// <summary>
        /// Notifies about an event of the device.
        /// </summary>
        /// <param name="pEvent">
        /// Event details
        /// </param>
        /// <returns>
        /// True if the event concerns this object.
        /// </returns>
        bool EventNotify(DL_EVENT_MNG pEvent);
    }
}
