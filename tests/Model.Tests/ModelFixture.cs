using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using dlCsharpShell;
using SampleAppCommon;
using Xunit;

// the model reports errors through a static event: one device at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Model.Tests
{
    /// <summary>
    /// Builds the devices of config.xml in a folder of their own and joins them to plain views,
    /// as the programs do: events go from the device back to the device, each input and feature has a view.
    /// </summary>
    public class ModelFixture : IDisposable
    {
        public readonly string Folder;
        public readonly Xmlconfig Config;
        public readonly List<string> Errors = new List<string>();

        public ModelFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "model-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var file in new[] { "config.xml", "ReferenceTemplate.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Folder, file));
            Config = new Xmlconfig(Path.Combine(Folder, "config.xml"), false, "doc", false);
            DlError.WriteErrorMessage += Errors.Add;
        }

        public string Template
        {
            get { return Path.Combine(Folder, "ReferenceTemplate.xml"); }
        }

        /// <summary>
        /// Creates a device from a device node and joins it to views, as the main windows do.
        /// </summary>
        public Device CreateDevice(ConfigSetting deviceNode)
        {
            var device = new Device(deviceNode, "", Template);
            if (!device.IsConfigured) return device;
            device.DeviceView = new View();
            var inputView = new View();
            device.Channel.ChannelView = new View { InputView = inputView };
            inputView.Input = device.Inputs.Values.First();
            inputView.Input.InputView = inputView;
            foreach (var feature in device.Channel.FeatureContainers.SelectMany(c => c.FeatureObjects))
                feature.View = new View { FeatureObject = feature };
            device.EventNotifyDispatch += (d, e) => d.EventNotify(e);
            device.Inputs.Values.First().ReRaiseLastInputEvent();
            return device;
        }

        public Device CreateDevice()
        {
            return CreateDevice(Config.Settings.GetNamedChildren("Device").First());
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++) Thread.Sleep(10);
        }

        public void Dispose()
        {
            DlError.WriteErrorMessage -= Errors.Add;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A plain view of a device, channel, input or feature object that counts its updates.
        /// </summary>
        public class View : IDeviceView, IChannelView, IInputView, IFeatureObjectView
        {
            public int Updates;
            public IInputView InputView { get; set; }
            public int Height { get; set; }
            public IInput Input { get; set; }
            public IFeatureObject FeatureObject { get; set; }
            public bool ShowComboBox { get; set; }
            public bool ShowInputName { get; set; }
            public bool EnableChangeInput { get; set; }
            public event EventHandler InputChanged;
            public event EventHandler UpdateControlView;
            public void SetInput(IInput input) { Input = input; }
            public void PopulateInputList(List<IInput> list) { }
            public void SetEnableView(bool isEnable) { }
            public void UpdateView() { Interlocked.Increment(ref Updates); }
            public void RaiseUpdateEvent() { UpdateView(); }
            public void ResizeView() { }
            public int GetHeight() { return 0; }
            public void NotifyEngineStateChanged(EntityEventType eventType) { }
        }
    }
}
