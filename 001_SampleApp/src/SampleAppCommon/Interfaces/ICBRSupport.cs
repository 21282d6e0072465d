namespace SampleAppCommon
{
    /// <summary>
    /// The ICBRSupport interface: constant bit rate mode.
    /// </summary>
    public interface ICBRSupport
    {
        /// <summary>
        /// Gets or sets a value indicating whether the CBR mode can be used.
        /// </summary>
        bool UseCBR { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the CBR mode is enabled.
        /// </summary>
        bool EnableCBR { get; set; }

        /// <summary>
        /// Gets a value indicating whether the CBR mode is hidden in the view.
        /// </summary>
        bool HideCBRInView { get; }
    }
}
