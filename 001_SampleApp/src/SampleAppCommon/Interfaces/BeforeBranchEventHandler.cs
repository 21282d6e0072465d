namespace SampleAppCommon
{
    /// <summary>
    /// Handles the event before a branch command; the handler may cancel the command.
    /// </summary>
    public delegate void BeforeBranchEventHandler(IFeatureObject sender, BeforeBranchEventArgs args);
}
