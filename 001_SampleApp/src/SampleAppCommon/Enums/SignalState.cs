namespace SampleAppCommon
{
    /// <summary>
    /// The SignalState.
    /// </summary>
    public enum SignalState {
        /// <summary>
        /// The no signal
        /// </summary>
        NO_SIGNAL = 0, 

        /// <summary>
        /// The  unintialized signal
        /// </summary>
        UNINIT_SIGNAL, 

        /// <summary>
        /// The signal OK
        /// </summary>
        SIGNAL_OK,

        /// <summary>
        /// The singal disable
        /// </summary>
        SIGNAL_DISABLE
    };
}
