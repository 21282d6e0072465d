using System.Collections.Generic;
using dlCsharpShell;

namespace SampleAppCommon
{
    /// <summary>
    /// The IDevice interface: a capture device.
    /// </summary>
    public interface IDevice : IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Gets the class ID.
        /// </summary>
        string CLSID { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether the device is configured.
        /// </summary>
        bool IsConfigured { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the engine is initialized.
        /// </summary>
        bool IsInitialized { get; set; }

        /// <summary>
        /// Gets the inputs.
        /// </summary>
        Dictionary<string, IInput> Inputs { get; }

        /// <summary>
        /// Gets the channel.
        /// </summary>
        IChannel Channel { get; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        IDeviceView DeviceView { get; set; }

        /// <summary>
        /// Gets the device status.
        /// </summary>
        DL_DEVICE_STATUS DeviceStatus { get; }

        /// <summary>
        /// Gets the engine helper.
        /// </summary>
        DlHelper DlHelper { get; }

        /// <summary>
        /// Gets the OSD channel names.
        /// </summary>
        List<string> OsdChannels { get; }

        /// <summary>
        /// Gets the name of the current assembly.
        /// </summary>
        string CurrentAssembly { get; }

        /// <summary>
        /// Gets the reference file name.
        /// </summary>
        string ReferenceFileName { get; }

        /// <summary>
        /// Stops and uninitializes the engine.
        /// </summary>
        void DestroyEngine();

        /// <summary>
        /// Occurs when the engine sends an event.
        /// </summary>
        event EventDispatcherDelegate EventNotifyDispatch;
    }
}
