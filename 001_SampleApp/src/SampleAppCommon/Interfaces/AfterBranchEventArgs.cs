using System;

namespace SampleAppCommon
{
    /// <summary>
    /// Arguments of the event after a branch command.
    /// </summary>
    public class AfterBranchEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored as given. Neither is checked for null or an empty name.
        /// </summary>
        public AfterBranchEventArgs(IFeatureObject featureObject, string branchName)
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
