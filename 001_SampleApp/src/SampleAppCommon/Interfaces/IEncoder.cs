namespace SampleAppCommon
{
    /// <summary>
    /// The IEncoder interface: an encoder of a channel.
    /// </summary>
    public interface IEncoder : ICBRSupport, IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Gets the channel.
        /// </summary>
        IChannel Channel { get; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        IEncoderView View { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the names of the main encoders of a dependent encoder.
        /// </summary>
        string MainEncoderName { get; }

        /// <summary>
        /// Gets the encoder component name.
        /// </summary>
        string EncoderComponentName { get; }

        /// <summary>
        /// Gets the scan property name.
        /// </summary>
        string EncodingScanProperty { get; }

        /// <summary>
        /// Gets the interlaced scan value.
        /// </summary>
        string EncodingScanInterlacedValue { get; }

        /// <summary>
        /// Gets the scan value that follows the input.
        /// </summary>
        string EncodingScanSameAsInputValue { get; }

        /// <summary>
        /// Gets a value indicating whether the encoder is configured properly.
        /// </summary>
        bool IsProperlyLoaded { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the settings may be changed.
        /// </summary>
        bool IsEditable { get; set; }

        /// <summary>
        /// Gets a value indicating whether a branch of the encoder runs.
        /// </summary>
        bool IsEncoderRunning { get; }

        /// <summary>
        /// Occurs when a property changed by another object.
        /// </summary>
        event ExternalPropertyChangedEventHandler ExternalPropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the encoder has multiple audio streams.
        /// </summary>
        bool IsMultipleAudio { get; set; }

        /// <summary>
        /// Gets or sets the number of audio streams.
        /// </summary>
        int MultipleAudioCount { get; set; }

        /// <summary>
        /// Gets or sets the average bit rate.
        /// </summary>
        int AvgBitRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the picture is scaled down.
        /// </summary>
        bool DownScaling { get; set; }

        /// <summary>
        /// Gets or sets the width of the scaled picture.
        /// </summary>
        int DownScalingWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the scaled picture.
        /// </summary>
        int DownScalingHeight { get; set; }

        /// <summary>
        /// Gets the maximum width of the scaled picture.
        /// </summary>
        int MaxDownScalingWidth { get; }

        /// <summary>
        /// Gets the maximum height of the scaled picture.
        /// </summary>
        int MaxDownScalingHeight { get; }

        /// <summary>
        /// Gets the minimum width of the scaled picture.
        /// </summary>
        int MinDownScalingWidth { get; }

        /// <summary>
        /// Gets the minimum height of the scaled picture.
        /// </summary>
        int MinDownScalingHeight { get; }

        /// <summary>
        /// Gets or sets the resolution selected from the list.
        /// </summary>
        string SelectedResolution { get; set; }

        /// <summary>
        /// Gets a value indicating whether the resolution is selected from a list.
        /// </summary>
        bool UseResolutionFromList { get; }

        /// <summary>
        /// Gets the resolutions of the list.
        /// </summary>
        string[] EncodingResolutionValues { get; }

        /// <summary>
        /// Gets a value indicating whether the encoder only scales down.
        /// </summary>
        bool IsDownScaleOnly { get; }

        /// <summary>
        /// Gets or sets a value indicating whether a custom frame rate is used.
        /// </summary>
        bool IsCustomFrameRate { get; set; }

        /// <summary>
        /// Gets or sets the custom frame rate.
        /// </summary>
        decimal CustomFrameRate { get; set; }

        /// <summary>
        /// Gets the maximum frame rate.
        /// </summary>
        decimal MaxFrameRate { get; }
    }
}
