namespace SampleAppCommon
{
    /// <summary>
    /// The state change of the engine of a device.
    /// </summary>
    public enum EntityEventType
    {
        /// <summary>
        /// The engine is initialized.
        /// </summary>
        Initialize,

        /// <summary>
        /// The engine is uninitialized.
        /// </summary>
        Uninitialize
    }
}
