using System.ComponentModel;

namespace SampleAppCommon
{
    /// <summary>
    /// Arguments of the event before a branch command.
    /// </summary>
    public class BeforeBranchEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Handlers cancel the branch command by setting the inherited Cancel. Both values are
        /// stored unchecked.
        /// </summary>
        public BeforeBranchEventArgs(IFeatureObject featureObject, string branchName)
        {
            FeatureObject = featureObject;
            BranchName = branchName;
        }

        /// <summary>
        /// Gets the feature object of the branch.
        /// </summary>
        public IFeatureObject FeatureObject { get; private set; }

        /// <summary>
        /// Gets the branch name.
        /// </summary>
        public string BranchName { get; private set; }
    }
}
