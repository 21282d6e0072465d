namespace SampleAppCommon
{
    /// <summary>
    /// The IBranchEvent interface: events around the commands of a branch.
    /// </summary>
    public interface IBranchEvent
    {
        /// <summary>
        /// Occurs before the branch starts; it may be cancelled.
        /// </summary>
        event BeforeBranchEventHandler BeforeStart;

        /// <summary>
        /// Occurs after the branch started.
        /// </summary>
        event AfterBranchEventHandler AfterStart;

        /// <summary>
        /// Occurs before the branch stops; it may be cancelled.
        /// </summary>
        event BeforeBranchEventHandler BeforeStop;

        /// <summary>
        /// Occurs after the branch stopped.
        /// </summary>
        event AfterBranchEventHandler AfterStop;

        /// <summary>
        /// Occurs before the branch pauses; it may be cancelled.
        /// </summary>
        event BeforeBranchEventHandler BeforePause;

        /// <summary>
        /// Occurs after the branch paused.
        /// </summary>
        event AfterBranchEventHandler AfterPause;

        /// <summary>
        /// Occurs before the branch resumes; it may be cancelled.
        /// </summary>
        event BeforeBranchEventHandler BeforeResume;

        /// <summary>
        /// Occurs after the branch resumed.
        /// </summary>
        event AfterBranchEventHandler AfterResume;
    }
}
