namespace SampleAppCommon
{
    /// <summary>
    /// The IEngineStateNotify interface.
    /// </summary>
    public interface IEngineStateNotify
    {
        /// <summary>
        /// Notifies that the engine of the device was initialized or uninitialized.
        /// </summary>
        /// <param name="eventType">
        /// Initialize or Uninitialize
        /// </param>
        void NotifyEngineStateChanged(EntityEventType eventType);
    }
}
