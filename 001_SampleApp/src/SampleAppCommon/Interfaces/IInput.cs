using dlCsharpShell;

namespace SampleAppCommon
{
    /// <summary>
    /// The IInput interface: an input of a device.
    /// </summary>
    public interface IInput : IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the unique key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets the device.
        /// </summary>
        IDevice Device { get; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        IInputView InputView { get; set; }

        /// <summary>
        /// Gets the video input state.
        /// </summary>
        INPUT_STATE VideoInputState { get; }

        /// <summary>
        /// Gets the audio input state.
        /// </summary>
        AUDIO_INPUT_STATE AudioInputState { get; }

        /// <summary>
        /// Gets the unique id of the video input.
        /// </summary>
        uint VideoUniqueId { get; }

        /// <summary>
        /// Gets the port of the video input.
        /// </summary>
        uint VideoPort { get; }

        /// <summary>
        /// Gets the unique id of the audio input.
        /// </summary>
        uint AudioUniqueId { get; }

        /// <summary>
        /// Gets the port of the audio input.
        /// </summary>
        uint AudioPort { get; }

        /// <summary>
        /// Gets the segment whose profile selects the input.
        /// </summary>
        string ActivateProfileSegment { get; }

        /// <summary>
        /// Gets the profile that selects the input.
        /// </summary>
        string ActivateProfile { get; }

        /// <summary>
        /// Selects the input.
        /// </summary>
        void Activate();

        /// <summary>
        /// Asks the device to send the input states again.
        /// </summary>
        void ReRaiseLastInputEvent();
    }
}
