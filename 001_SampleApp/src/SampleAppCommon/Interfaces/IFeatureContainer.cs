using System.Collections.Generic;

namespace SampleAppCommon
{
    /// <summary>
    /// The IFeatureContainer interface: the feature objects of a tab.
    /// </summary>
    public interface IFeatureContainer
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the feature objects.
        /// </summary>
        List<IFeatureObject> FeatureObjects { get; }
    }
}
