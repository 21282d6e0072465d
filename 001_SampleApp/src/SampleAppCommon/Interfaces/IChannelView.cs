namespace SampleAppCommon
{
    /// <summary>
    /// The IChannelView interface.
    /// </summary>
    public interface IChannelView : IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets the input view.
        /// </summary>
        IInputView InputView { get; }

        /// <summary>
        /// Enables or disables the view.
        /// </summary>
        void SetEnableView(bool isEnable);

        /// <summary>
        /// Gets the height of the view.
        /// </summary>
        int Height { get; }
    }
}
