namespace SampleAppCommon
{
    /// <summary>
    /// The IPreviewView interface.
    /// </summary>
    public interface IPreviewView : IUpdateView, IResizeView, IEngineStateNotify
    {
        /// <summary>
        /// Gets Channel.
        /// </summary>
        IChannel Channel { get; }
    }
}
