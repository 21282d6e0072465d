using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using dlCsharpShell;
using TraceClient;

namespace SampleAppCommon
{
    /// <summary>
    /// Information about Device Class properties
    /// </summary>
    public class Device : IDevice
    {
        /// <summary>
        /// Assigned only after validation and reference file preparation succeed, so it stays null
        /// if the constructor throws earlier.
        /// </summary>
        private readonly DlHelper dlHelper;
        #region Properties

        /// <summary>
        /// is call of Dl Engine Init/InitEx/InitRef was successful
        /// </summary>
        public bool IsInitialized { get; set; }
        
        /// <summary>
        /// is call of Dl Engine Configure was successful 
        /// </summary>
        public bool IsConfigured { get; set; }


        /// <summary>
        /// User defined device name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Device class ID
        /// </summary>
        public string CLSID { get; set; }

        /// <summary>
        /// Device Component Name
        /// </summary>
        public string ComponentName { get; private set; }

        /// <summary>
        /// Device Status Property
        /// </summary>
        public string ComponentStatusProperty { get; private set; }

        /// <summary>
        /// Device UI representation
        /// </summary>
        public IDeviceView DeviceView { get; set; }
        
        /// <summary>
        /// OSD channel names of this Device
        /// </summary>
        public List<string> OsdChannels { get; private set; }

        /// <summary>
        /// Device up and running status
        /// </summary>
        public DL_DEVICE_STATUS DeviceStatus
        {
            get
            {
                // int.MinValue is taken as "no value" and reported as DEV_UNDEFINED.
                int value = DlHelper.DorsaLista.GetComponentParameter(this.ComponentName, this.ComponentStatusProperty);
                return (value == int.MinValue) ? DL_DEVICE_STATUS.DEV_UNDEFINED : (DL_DEVICE_STATUS)value;
            }
        }

        /// <summary>
        /// Device related channel
        /// </summary>
        public IChannel Channel { get; set; }


        /// <summary>
        /// List of all device' Inputs
        /// </summary>
        public Dictionary<string, IInput> Inputs { get; set; }

        #endregion

        public DlHelper DlHelper { get { return dlHelper; } }
        /// <summary>
        /// Constructor. Initialize Device object by the configuration information from XML file.
        ///                                                                           
        /// We assume one Device for each device xml configuration file
        /// We assume that Device CLSID value coincides with the name of the XML node (Device.CLSID == Node.Name)
        /// </summary>
        /// <param name="device_cs">XML configuration of the device object</param>
        public Device(ConfigSetting device_cs, string dlEnvironment, string refFileTemplate, int DeviceIdx = 0)
        {
            // Exceptions are traced, not rethrown. IsConfigured is true only when the whole
            // constructor ran, and a failed device may have no helper or channel.
            bool exceptionRaised = false;
            IsConfigured = false;
            ReferenceFileName = device_cs.GetAttribute("RefFile");
            CLSID = device_cs.GetAttribute("CLSID");
            Name = device_cs.GetAttribute("Name");
            ComponentName = device_cs.GetAttribute("Component");
            ComponentStatusProperty = device_cs.GetAttribute("DeviceStatusProperty");

            Inputs = new Dictionary<string, IInput>();
            OsdChannels = new List<string>();
            try
            {
                if (string.IsNullOrWhiteSpace(CLSID)) throw new Exception("Now device CLSID specified in attribute 'CLSID' of node 'Device'");
                if (string.IsNullOrWhiteSpace(ComponentName)) throw new Exception("Now device Device Component Name specified in attribute 'Component' of node 'Device'");
                if (string.IsNullOrWhiteSpace(ComponentStatusProperty)) throw new Exception("Now device Device Status property specified in attribute 'DeviceStatusProperty' of node 'Device'");
                // The device name defaults to the CLSID.
                if (string.IsNullOrWhiteSpace(Name)) Name = CLSID;

                // The name is derived from the template as dir\base-CLSID.ext. For example,
                // "cfg\ref.xml" with CLSID "X1" gives "cfg\ref-X1.xml". Invalid file-name
                // characters are replaced only in the base name.
                if (string.IsNullOrWhiteSpace(ReferenceFileName))
                {
                    // setup a new reference file on a base of the template using the DEvice Name as resid intion
                    var dir = Path.GetDirectoryName(refFileTemplate) ?? "";
                    var file = Path.GetFileNameWithoutExtension(refFileTemplate) ?? Name;
                    var ext = Path.GetExtension(refFileTemplate) ?? ".xml";
                    Array.ForEach(Path.GetInvalidFileNameChars(), ch => { file = file.Replace(ch, '-'); });
                    ReferenceFileName = Path.Combine(dir, string.Format(@"{0}-{1}{2}", file, CLSID, ext));
                }

                // if the reference file does not exist make a copy of a template file 
                if (!File.Exists(ReferenceFileName))
                {
                    // The template is copied only when the reference file does not exist yet, so
                    // an existing reference file is left unchanged.
                    if (!File.Exists(refFileTemplate))
                        throw new Exception(string.Format("No template of reference file found: '{0}'", refFileTemplate));

                    using (var templateConfig = new Xmlconfig(refFileTemplate, false, "doc", false))
                    {
                        // we need to dispose the object at first to avoid any locks on the file!!!
                        templateConfig.CommitOnUnload = false;

                        var devCtrlXmlCS = templateConfig.Settings["ComponentsSection"].GetNamedChildren("Component").FirstOrDefault(cs => cs.GetAttribute("Name") == "DeviceControl");
                        if (devCtrlXmlCS == null)
                            throw new Exception("Template reference XML, 'ComponentsSection' does not contain any 'Component' node with Name='DeviceControl'");
                        // DeviceIdx is written in hex with at least one digit: 3 gives "_3", 10
                        // gives "_A", 16 gives "_10". For 0 the "_0" suffix is removed.
                        var dlCId = string.Format(@"CID_CVM4_C9_Control_{0:X1}", DeviceIdx);
                        if (dlCId.EndsWith("_0")) dlCId = dlCId.Substring(0, dlCId.Length - 2);
                        devCtrlXmlCS.SetAttribute("DLCID", dlCId);

                        var assemblyXmlCS = templateConfig.Settings["AssemblySection"].GetNamedChildren("Assembly").FirstOrDefault();
                        if (assemblyXmlCS == null)
                            throw new Exception("Template reference XML, 'AssemblySection' does not contain any 'Assembly' nodes");
                        // The assembly and the selected assembly both take the device name, so
                        // they refer to the same entry.
                        assemblyXmlCS.SetAttribute("Name", Name);

                        templateConfig.Settings["AssemblyContainerSection/SelectedAssembly"].SetAttribute("Name", Name);

                        templateConfig.Save(ReferenceFileName);                        
                    }
                }

                // Handlers are attached before StartEngine, so engine events raised while starting
                // are received.
                dlHelper = new DlHelper() { ReferenceFileName = ReferenceFileName, DlEnvironment = dlEnvironment };
                dlHelper.AssemblyContainerInitializeChangedEvent += AssemblyContainerInitialize;
                dlHelper.DLEngineStarted += DLEngine_Start;
                dlHelper.DLEngineStopped += DLEngine_Stop;
                dlHelper.EventNotify += EventNotifyDispatcher;
                // The engine starts before Inputs and Channel are built, so an Initialize raised
                // now reaches neither. The channel gets it at the end of the constructor.
                StartEngine();
                
                // The indexer always returns a node, creating it if needed. A missing section
                // simply has no children.
                var channelList = device_cs["OsdChannels"];

                if (channelList != null)
                {
                    foreach (var channel in channelList.GetNamedChildren(@"Channel"))
                    {
                        var name = channel.GetAttribute("Name");
                        if (!string.IsNullOrWhiteSpace(name)) OsdChannels.Add(name);
                    }
                }


                var inputList = device_cs["Inputs"];

                if (inputList != null)
                {
                    foreach (ConfigSetting input in inputList.GetNamedChildren(@"Input"))
                    {
                        var input_item = new Input(input, this);
                        // A duplicate Key makes Dictionary.Add throw. The device is then marked
                        // not configured, and the remaining inputs and the channel are not built.
                        Inputs.Add(input_item.Key, input_item);
                    }
                }

                var chan_cs = device_cs["Channel"];

                this.Channel = new Channel(chan_cs, this);
                // Repeats the Initialize notification for the channel created after the engine
                // started.
                if (IsInitialized) this.Channel.NotifyEngineStateChanged(EntityEventType.Initialize);
            }
            catch (Exception ex)
            {
                exceptionRaised = true;
                TraceHelper.Error(ex.Message);
            }
            
            IsConfigured = !exceptionRaised;
        }
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
            if (Channel != null) this.Channel.NotifyEngineStateChanged(eventType);
            foreach (var input in this.Inputs.Values) input.NotifyEngineStateChanged(eventType);
            if (this.DeviceView != null)this.DeviceView.NotifyEngineStateChanged(eventType);
        }
        public void StartEngine()
        {
            // Skipped when the assembly container is already initialized, so repeated calls do not
            // start a second engine.
            if (this.DlHelper == null || this.DlHelper.IsAssemblyContainerInitialized) return;

            this.DlHelper.InitializeDlCore();
            this.DlHelper.StartDLEngine();
        }

        public void DestroyEngine()
        {
            // Stops the engine before uninitializing the core, the reverse of StartEngine.
            if (this.DlHelper == null || !this.DlHelper.IsAssemblyContainerInitialized) return;

            this.DlHelper.StopDLEngine();
            this.DlHelper.UninitializeDlCore();
        }

        public string ReferenceFileName { get; private set; }
        public string CurrentAssembly { get; private set; }

        private void AssemblyContainerInitialize(object sender, AssemblyContainerInitializeChangedEventArgs e)
        {
            if (e.IsInitialize)
            {
                try
                {
                    CurrentAssembly = this.DlHelper.GetAssembly();
                    TraceHelper.Trace(string.Format("Assembly container for device CLSID='{0}' is initialized: '{1}'", this.CLSID, this.CurrentAssembly));
                }
                catch (DlErrorException ex)
                {
                    // A placeholder name for the trace output when the assembly name cannot be
                    // read.
                    CurrentAssembly = "???";
                    TraceHelper.Error(ex.Message);
                    DlError.NotifyAboutError("Unable to get current assembly name.");
                }
            }
            else TraceHelper.Trace(string.Format("Assembly container for device CLSID='{0}' is uninitialized: '{1}'", this.CLSID, this.CurrentAssembly));
        }

        private void DLEngine_Start(object sender, EventArgs e)
        {
            this.IsInitialized = true;
            this.NotifyEngineStateChanged(EntityEventType.Initialize);
        }

        private void DLEngine_Stop(object sender, EventArgs e)
        {
            this.IsInitialized = false;
            this.NotifyEngineStateChanged(EntityEventType.Uninitialize);
        }

        public void EventNotifyDispatcher(dlCsharpShell.DL_EVENT_MNG pEvent)
        {
            // Events are dropped while the engine is not running.
            if (!IsInitialized) return;
            if (EventNotifyDispatch != null) EventNotifyDispatch(this, pEvent);
        }

        public event EventDispatcherDelegate EventNotifyDispatch;
        /// <summary>
        /// Used to notify about events occurring in the Device under control, e.g. SignalOn/Off
        /// </summary>
        /// <param name="pEvent">pointer to structure, holding Device event details</param>
        /// <returns>Not relevant</returns>
        public bool EventNotify(DL_EVENT_MNG pEvent)
        {
            if (!IsInitialized) return false;

            bool returnValue = false;
            switch (pEvent.uEventId)
            {
                // Any device status change refreshes the device view and counts as handled.
                case DL_EVENT_ENUM.EVT_VIDEO_DEVICE_STATUS_CHANGED:
                case DL_EVENT_ENUM.EVT_AUDIO_DEVICE_STATUS_CHANGED:
                case DL_EVENT_ENUM.EVT_TIME_DEVICE_STATUS_CHANGED:
                case DL_EVENT_ENUM.EVT_TRIGGER_DEVICE_STATUS_CHANGED:
                    if (DeviceView != null) DeviceView.RaiseUpdateEvent();
                    returnValue = true;
                    break;
                default:
                    break;
            }

            // The call of Aggregate() function makes sure that all objects are called and their results 
            // are or'ed 
            returnValue |= this.Inputs.Values.Aggregate(false, (current, input) => current | input.EventNotify(pEvent));
            
            // notify the Video Channel regardless of any returned value      
            if (this.Channel != null) returnValue |= this.Channel.EventNotify(pEvent);

            return returnValue;
        }
    }
}
