namespace SampleAppCommon
{
    /// <summary>
    /// The IUniqueId interface.
    /// </summary>
    public interface IUniqueId
    {
        /// <summary>
        /// Gets the class CLSID
        /// </summary>
        string CLSID { get; }

        /// <summary>
        /// Gets the class name
        /// </summary>
        string Name { get; }
    }
}
