namespace SampleAppCommon
{
    /// <summary>
    /// The IDeviceView interface.
    /// </summary>
    public interface IDeviceView : IUpdateView, IResizeView, IEngineStateNotify
    {
    }
}
