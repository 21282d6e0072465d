namespace SampleAppCommon
{
    /// <summary>
    /// The IFeatureObjectView interface: the view of a feature object.
    /// </summary>
    public interface IFeatureObjectView : IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets the feature object.
        /// </summary>
        IFeatureObject FeatureObject { get; }
    }
}
