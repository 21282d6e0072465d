namespace SampleAppCommon
{
    /// <summary>
    /// The IGrabberView interface.
    /// </summary>
    public interface IGrabberView : IFeatureObjectView
    {
        /// <summary>
        /// Gets the grabber.
        /// </summary>
        IGrabber Grabber { get; }
    }
}
