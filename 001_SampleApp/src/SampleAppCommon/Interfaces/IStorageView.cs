namespace SampleAppCommon
{
    /// <summary>
    /// The IStorageView interface.
    /// </summary>
    public interface IStorageView : IFeatureObjectView
    {
        /// <summary>
        /// Gets the storage.
        /// </summary>
        IStorage Storage { get; }
    }
}
