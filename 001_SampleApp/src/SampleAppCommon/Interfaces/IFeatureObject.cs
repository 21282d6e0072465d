using dlCsharpShell;

namespace SampleAppCommon
{
    /// <summary>
    /// The IFeatureObject interface: a storage, a streamer or a grabber of a channel.
    /// </summary>
    public interface IFeatureObject : IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Gets the channel.
        /// </summary>
        IChannel Channel { get; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        IFeatureObjectView View { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets the branch name.
        /// </summary>
        string BranchName { get; }

        /// <summary>
        /// Gets or sets the branch state.
        /// </summary>
        VIT_BRANCH_STATE BranchState { get; set; }

        /// <summary>
        /// Gets the name of the encoder the feature uses.
        /// </summary>
        string EncoderKey { get; }

        /// <summary>
        /// Gets a value indicating whether the feature is configured properly.
        /// </summary>
        bool IsProperlyLoaded { get; }

        /// <summary>
        /// Gets a value indicating whether the feature has multiple audio streams.
        /// </summary>
        bool IsMultipleAudio { get; }

        /// <summary>
        /// Gets or sets the number of audio streams.
        /// </summary>
        int MultipleAudioCount { get; set; }

        /// <summary>
        /// Gets the state message.
        /// </summary>
        string StateMessage { get; }

        /// <summary>
        /// Gets the configuration node.
        /// </summary>
        ConfigSetting ConfigNode { get; }
    }
}
