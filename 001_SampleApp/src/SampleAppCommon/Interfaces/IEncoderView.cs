namespace SampleAppCommon
{
    /// <summary>
    /// The IEncoderView interface.
    /// </summary>
    public interface IEncoderView : IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets the encoder.
        /// </summary>
        IEncoder Encoder { get; }
    }
}
