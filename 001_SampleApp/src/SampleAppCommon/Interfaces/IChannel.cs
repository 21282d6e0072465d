using System.Collections.Generic;

namespace SampleAppCommon
{
    /// <summary>
    /// The IChannel interface: the video channel of a device.
    /// </summary>
    public interface IChannel : IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the class ID.
        /// </summary>
        string CLSID { get; }

        /// <summary>
        /// Gets the unique key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets the device.
        /// </summary>
        IDevice Device { get; }

        /// <summary>
        /// Gets the preview.
        /// </summary>
        IPreview Preview { get; }

        /// <summary>
        /// Gets the selected input.
        /// </summary>
        IInput Input { get; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        IChannelView ChannelView { get; set; }

        /// <summary>
        /// Gets the encoders.
        /// </summary>
        List<IEncoder> Encoders { get; }

        /// <summary>
        /// Gets the feature containers.
        /// </summary>
        List<IFeatureContainer> FeatureContainers { get; }
    }
}
