namespace SampleAppCommon
{
    /// <summary>
    /// The IStreamerView interface.
    /// </summary>
    public interface IStreamerView : IFeatureObjectView
    {
        /// <summary>
        /// Gets the streamer.
        /// </summary>
        IStreamer Streamer { get; }
    }
}
