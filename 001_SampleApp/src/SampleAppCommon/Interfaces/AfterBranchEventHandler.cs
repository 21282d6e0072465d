namespace SampleAppCommon
{
    /// <summary>
    /// Handles the event after a branch command.
    /// </summary>
    public delegate void AfterBranchEventHandler(IFeatureObject sender, AfterBranchEventArgs args);
}
