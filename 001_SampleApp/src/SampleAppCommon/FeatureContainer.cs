using System.Collections.Generic;
using dlCsharpShell;
using System.Windows;

namespace SampleAppCommon
{
    /// <summary>
    /// Container for a set of IFeatureObjrect
    /// </summary>
    public class FeatureContainer : IFeatureContainer
    {

        #region Properties

        /// <summary>
        /// Tab identificator
        /// </summary>
        public string Name { get; private set; }
        
        /// <summary>
        /// UI Tab title
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Container for feature objects
        /// </summary>
        public List<IFeatureObject> FeatureObjects { get; private set; }
        #endregion

        /// <summary>
        /// Name and title are stored as given, without null checks.
        /// </summary>
        public FeatureContainer(string name, string title)
        {
            this.Name = name;
            this.Title = title;

            // Starts empty; the setter is private, so callers fill this same list instead of
            // replacing it.
            FeatureObjects = new List<IFeatureObject>();
        }
    }
}
