/*
 * Captures a requested number of still images (JPEG or BMP) by starting a named engine branch and
 * counting per-snapshot events from a file writer component. The constructor reads one set of
 * component and parameter names per image type into dictionaries keyed by StillImageType. Every
 * per-type property reads or writes the entry for the current ImageType, so changing ImageType
 * switches the whole set at once. Grab starts DoSynchronousGrab on a worker task. EventNotify
 * passes matching writer events to RegisterSnapshot, which counts down restCaptureCounter and sets
 * evSnapshotReady at zero. DoSynchronousGrab waits on that event with a timeout derived from
 * GrabFrameTimeMs, then stops the branch and raises GrabCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using TraceClient;
using DL_EVENT_MNG = dlCsharpShell.DL_EVENT_MNG;
using DL_EVENT_ENUM = dlCsharpShell.DL_EVENT_ENUM;

namespace SampleAppCommon
{
    public class Grabber : IGrabber, IFeatureObject, IEventNotify, IEngineStateNotify
    {
        /// <summary>
        /// Shared out-target for the TryGetValue calls in the per-type getters below. ThreadStatic
        /// gives each thread its own slot, so getters running on the grab task and on the caller
        /// thread do not overwrite each other's lookup result.
        /// </summary>
        [ThreadStatic] private static string scratchString;
        [ThreadStatic] private static int scratchInt;
        /// <summary>
        /// Out-target for the BranchState getter's dictionary lookup.
        /// </summary>
        private dlCsharpShell.VIT_BRANCH_STATE scratchBranchState;

        /// <summary>
        /// Keyed by the active ImageType like the other dictionaries here; the property getter
        /// returns "" when the current type has no entry.
        /// </summary>
        private readonly Dictionary<StillImageType, string> dictGrabEncoderFrameRateNumeratorProperty;
        private string GrabEncoderFrameRateNumeratorProperty
        {
            get
            {
                return (dictGrabEncoderFrameRateNumeratorProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            set
            {
                dictGrabEncoderFrameRateNumeratorProperty[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabEncoderFrameRateDenominatorProperty;
        private string GrabEncoderFrameRateDenominatorProperty
        {
            get
            {
                return (dictGrabEncoderFrameRateDenominatorProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            set
            {
                dictGrabEncoderFrameRateDenominatorProperty[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabEncoderImageDistanceProperty;
        private string GrabEncoderImageDistanceProperty
        {
            get
            {
                return (dictGrabEncoderImageDistanceProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            set
            {
                dictGrabEncoderImageDistanceProperty[ImageType] = value;
            }
        }

        public ConfigSetting ConfigNode { get; private set; }
        public IChannel Channel { get; private set; }
        public IFeatureObjectView View { get; set; }
        public string Name { get; private set; }
        public string Title { get; set; }
        public string EncoderKey { get; private set; }

        private readonly Dictionary<StillImageType, string> dictGrabEncoderComponentName;
        public string GrabEncoderComponentName
        {
            get
            {
                return (dictGrabEncoderComponentName.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabEncoderComponentName[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabEncoderPicNumberProperty;
        public string GrabEncoderPicNumberProperty
        {
            get
            {
                return (dictGrabEncoderPicNumberProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabEncoderPicNumberProperty[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabWriterComponentName;
        public string GrabWriterComponentName
        {
            get
            {
                return (dictGrabWriterComponentName.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabWriterComponentName[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabWriterPathProperty;
        public string GrabWriterPathProperty
        {
            get
            {
                return (dictGrabWriterPathProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabWriterPathProperty[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabWriterLastFileProperty;
        public string GrabWriterLastFileProperty
        {
            get
            {
                return (dictGrabWriterLastFileProperty.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabWriterLastFileProperty[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabWriterDefaultPathValue;
        public string GrabWriterDefaultPathValue
        {
            get
            {
                return (dictGrabWriterDefaultPathValue.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabWriterDefaultPathValue[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, string> dictGrabWriterFilterExtensionValue;
        public string GrabWriterFilterExtensionValue
        {
            get
            {
                return (dictGrabWriterFilterExtensionValue.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictGrabWriterFilterExtensionValue[ImageType] = value;
            }
        }

        /// <summary>
        /// Stores the configured DefaultCount per type; when the current type has no entry the
        /// getter returns 1, and DoSynchronousGrab overwrites the entry with the count of the last
        /// grab.
        /// </summary>
        private readonly Dictionary<StillImageType, int> dictGrabWriterDefaultNumPictures;
        public int GrabPictureCounter
        {
            get
            {
                return (dictGrabWriterDefaultNumPictures.TryGetValue(ImageType, out scratchInt)) ? scratchInt : 1;
            }
            set
            {
                dictGrabWriterDefaultNumPictures[ImageType] = value;
            }
        }
        
        private readonly Dictionary<StillImageType, string> dictBranchName;
        public string BranchName
        {
            get
            {
                return (dictBranchName.TryGetValue(ImageType, out scratchString)) ? scratchString : "";
            }
            private set
            {
                dictBranchName[ImageType] = value;
            }
        }

        private readonly Dictionary<StillImageType, dlCsharpShell.VIT_BRANCH_STATE> dictBranchState;
        public dlCsharpShell.VIT_BRANCH_STATE BranchState
        {
            get
            {
                // (VIT_BRANCH_STATE)(-1) is returned as a marker when no state was ever stored for
                // the current image type.
                return (dictBranchState.TryGetValue(ImageType, out scratchBranchState)) ? scratchBranchState : (dlCsharpShell.VIT_BRANCH_STATE)(-1);
            }
            set
            {
                dictBranchState[ImageType] = value;
            }
        }
        
        public event BeforeBranchEventHandler BeforeStart;
        public event AfterBranchEventHandler AfterStart;
        public event BeforeBranchEventHandler BeforePause;
        public event AfterBranchEventHandler AfterPause;
        public event BeforeBranchEventHandler BeforeStop;
        public event AfterBranchEventHandler AfterStop;
        
        public event EventHandler GrabCompleted;

        /// <summary>
        /// Audio is not handled by a grabber, so these members return fixed values and the setter
        /// ignores its input.
        /// </summary>
        public bool IsMultipleAudio { get { return false; } }
        public int MultipleAudioCount { get { return 0; } set { } }

        private readonly Dictionary<StillImageType, string> dictStillImageSavePath;
        public string StillImageSavePath
        {
            get
            {
                // Falls back to the configured DefaultPath while LoadStorage has not cached a path
                // for this type, for example when reading the writer's path parameter failed.
                return (dictStillImageSavePath.TryGetValue(ImageType, out scratchString)) ? scratchString : GrabWriterDefaultPathValue;
            }
            set
            {
                // An unchanged value returns early, so the component is not written and the view
                // is not refreshed.
                if (dictStillImageSavePath.TryGetValue(ImageType, out scratchString) && scratchString == value)
                    return;

                if (Channel.Device.DlHelper.SetComponentParameter(GrabWriterComponentName, GrabWriterPathProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for grabber '{2}'", GrabWriterPathProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for grabber '{2}'", GrabWriterPathProperty, value, Name));

                // Re-reads the path from the writer component, so the cached value is what the
                // component actually holds, not necessarily the value just passed in.
                LoadStorage();

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }
        /// <summary>
        /// Result of CheckConfiguration, computed once in the constructor; while false, LoadStorage
        /// does no component I/O.
        /// </summary>
        private bool isProperlyLoaded;
        public bool IsProperlyLoaded
        {
            get { return isProperlyLoaded; }
        }
        public bool IsGrabCompleted { get; private set; }
        public bool IsGrabError { get; private set; }

        private readonly List<string> capturedFiles;
        public List<string> CapturedFiles
        {
            get { return capturedFiles; }
        }

        /// <summary>
        /// Snapshots still expected in the running grab; set to the requested number and
        /// decremented once per writer event.
        /// </summary>
        private int restCaptureCounter;
        /// <summary>
        /// Set by RegisterSnapshot when restCaptureCounter reaches zero; auto-reset, so each
        /// WaitOne in DoSynchronousGrab consumes one signal.
        /// </summary>
        private readonly AutoResetEvent evSnapshotReady;

        /// <summary>
        /// Time per grabbed frame in milliseconds, computed as 1000 * denominator / numerator and
        /// rounded. For JPEG both parts come from the encoder's frame-rate parameters; for example
        /// 30000/1001 gives 1000 * 1001 / 30000 = 33.37, so 33. For BMP the denominator is 1000
        /// times the image-distance parameter and the numerator is the input's ulFrameRate, used
        /// only while the input state is INPUT_SIGNAL_FOUND.
        /// </summary>
        private int GrabFrameTimeMs
        {
            get
            {
                int numerator = 0;
                int denominator = 0;

                object p = 0;
                if (ImageType == StillImageType.JPEG)
                {
                    Channel.Device.DlHelper.GetComponentParameter(GrabEncoderComponentName, GrabEncoderFrameRateNumeratorProperty, ref p);
                    if (p is int)
                        numerator = (int) p;
                    p = 0;
                    Channel.Device.DlHelper.GetComponentParameter(GrabEncoderComponentName, GrabEncoderFrameRateDenominatorProperty, ref p);
                    if (p is int)
                        denominator = (int)p;
                }
                else if (ImageType == StillImageType.BMP)
                {
                    Channel.Device.DlHelper.GetComponentParameter(GrabEncoderComponentName, GrabEncoderImageDistanceProperty, ref p);
                    if (p is int)
                        denominator = 1000 * (int) p;
                    numerator = (Channel.Input.VideoInputState.eState == dlCsharpShell.INPUT_SIGNAL_STATE.INPUT_SIGNAL_FOUND)
                        ? Convert.ToInt32(Channel.Input.VideoInputState.ulFrameRate)
                        : 0;
                }

                // A parameter that is missing or not an int, an input without signal, or any other
                // image type leaves a side at zero, and 40 ms is used instead.
                if (numerator <= 0 || denominator <= 0)
                    return 40;

                return Convert.ToInt32(1000d * denominator / numerator);
            }
        }

        private string GrabLastFile
        {
            get
            {
                // An unconfigured last-file parameter name gives "" without querying the
                // component.
                if (string.IsNullOrWhiteSpace(GrabWriterLastFileProperty))
                    return "";
                
                object lf = "";

                Channel.Device.DlHelper.GetComponentParameter(GrabWriterComponentName, GrabWriterLastFileProperty, ref lf);

                if (lf != null)
                    return lf.ToString();

                return "";
            }
        }

        private string stateMessage;
        public string StateMessage
        {
            get
            {
                return stateMessage;
            }
            set
            {
                // Writing through the property refreshes the view; Grab writes the field directly
                // and skips the refresh.
                stateMessage = value;
                if (View != null)
                    View.UpdateView();
            }
        }

        private StillImageType imageType;
        public StillImageType ImageType
        {
            get { return imageType; }
            // Setting a new type reloads the cached save path for that type via LoadStorage and
            // refreshes the view; an equal value returns early and does neither.
            set
            {
                if (imageType == value)
                    return;
                imageType = value;

                LoadStorage();
                if (View != null)
                    View.UpdateView();
            }
        }

        private readonly List<StillImageType> knownImageTypes;
        public List<StillImageType> KnownImageTypes
        {
            get { return knownImageTypes; }
        }

        public Grabber(IChannel channel, ConfigSetting item_cs, string encoderKey)
        {
            ConfigNode = item_cs;
            Channel = channel;
            EncoderKey = encoderKey;
            Name = item_cs.GetAttribute("Name");
            Title = item_cs.GetAttribute("Title");
            // Starts as completed, so RegisterSnapshot ignores writer events that arrive before
            // the first grab.
            IsGrabCompleted = true;

            // All dictionaries must exist before the loop, because assigning ImageType and the
            // per-type setters use them.
            knownImageTypes = new List<StillImageType>();
            dictGrabEncoderComponentName = new Dictionary<StillImageType, string>();
            dictGrabEncoderPicNumberProperty = new Dictionary<StillImageType, string>();
            dictGrabEncoderFrameRateNumeratorProperty = new Dictionary<StillImageType, string>();
            dictGrabEncoderFrameRateDenominatorProperty = new Dictionary<StillImageType, string>();
            dictGrabEncoderImageDistanceProperty = new Dictionary<StillImageType, string>();
            dictGrabWriterComponentName= new Dictionary<StillImageType, string>();
            dictGrabWriterPathProperty= new Dictionary<StillImageType, string>();
            dictGrabWriterLastFileProperty= new Dictionary<StillImageType, string>();
            dictGrabWriterDefaultPathValue = new Dictionary<StillImageType, string>();
            dictGrabWriterFilterExtensionValue = new Dictionary<StillImageType, string>();
            dictGrabWriterDefaultNumPictures = new Dictionary<StillImageType, int>();
            dictBranchName = new Dictionary<StillImageType, string>();
            dictBranchState = new Dictionary<StillImageType, dlCsharpShell.VIT_BRANCH_STATE>();
            dictStillImageSavePath = new Dictionary<StillImageType, string>();

            StillImageType imgType;
            // Each ImageType child whose Name parses case-insensitively as a StillImageType
            // becomes a known type; other names are skipped. A repeated name is listed twice and
            // its later values overwrite the earlier ones.
            foreach (var imgTypeCs in item_cs.GetNamedChildren("ImageType"))
            {
                if (Enum.TryParse(imgTypeCs.GetAttribute("Name"), true, out imgType))
                {
                    knownImageTypes.Add(imgType);
                    // Switching ImageType first makes every setter below store under this type.
                    // The setter's LoadStorage call does nothing yet, because isProperlyLoaded is
                    // still false.
                    ImageType = imgType;

                    var encoderCs = imgTypeCs["GrabEncoder"];
                    var incrementalWriterCs = imgTypeCs["IncrementalFileWriter"];
                    var branchCs = imgTypeCs["Branch"];

                    GrabEncoderComponentName = encoderCs.GetAttribute("Component");
                    GrabEncoderPicNumberProperty = encoderCs.GetAttribute("SnapshotNumberParam");
                    GrabEncoderFrameRateNumeratorProperty = encoderCs.GetAttribute("FrameRateNumeratorParam");
                    GrabEncoderFrameRateDenominatorProperty = encoderCs.GetAttribute("FrameRateDenominatorParam");
                    GrabEncoderImageDistanceProperty = encoderCs.GetAttribute("ImageDistanceParam");
                    GrabWriterComponentName = incrementalWriterCs.GetAttribute("Component");
                    GrabWriterPathProperty = incrementalWriterCs.GetAttribute("PathParam");
                    GrabWriterLastFileProperty = incrementalWriterCs.GetAttribute("LastFileParam");
                    GrabWriterDefaultPathValue = incrementalWriterCs.GetAttribute("DefaultPath");
                    // A missing or non-integer DefaultCount becomes 1.
                    GrabPictureCounter = int.TryParse(incrementalWriterCs.GetAttribute("DefaultCount"), out scratchInt) ? scratchInt: 1;
                    GrabWriterFilterExtensionValue = incrementalWriterCs.GetAttribute("FileExtension");
                    BranchName = branchCs.GetAttribute("Name");
                    BranchState = Channel.Device.DlHelper.GetBranchState(BranchName);
                }
            }

            // Runs after all types are loaded, because it walks KnownImageTypes and reads each
            // type's entries.
            isProperlyLoaded = CheckConfiguration();
            StillImageType iType;
            // The node's ImageType attribute picks the active type; otherwise the first known type
            // is used, or default(StillImageType) when none was configured.
            ImageType = Enum.TryParse(item_cs.GetAttribute("ImageType"), true, out iType) ? iType : KnownImageTypes.FirstOrDefault();

            evSnapshotReady = new AutoResetEvent(false);
            capturedFiles = new List<string>();

            LoadStorage();
        }

        public void NotifyEngineStateChanged(EntityEventType eventType) { }

        public void Grab()
        {
            // Clears the message through the field, so no view update happens here.
            stateMessage = "";
            Helper.CheckIfDirectoryExists(Path.GetDirectoryName(StillImageSavePath) ?? "");
            // The count is taken on the caller thread, so later changes to GrabPictureCounter do
            // not alter this grab.
            var number = GrabPictureCounter;

            // Returns at once; completion is reported through IsGrabCompleted, IsGrabError and
            // GrabCompleted, raised on the worker thread.
            Task.Factory.StartNew(() =>
              {
                  DoSynchronousGrab(number);
              });
        }

        /// <summary>
        /// Resolves the writer path for the current ImageType. It reads the component's path
        /// parameter; an empty or non-string value is replaced by DefaultPath, or by a built-in
        /// pattern by type when that is empty too. For example, empty component path, empty
        /// DefaultPath and BMP give "./snapshot_%0.bmp". The component is written only when a
        /// replacement was chosen. The cache is updated only if the read succeeded and any needed
        /// write succeeded.
        /// </summary>
        private void LoadStorage()
        {
            if (!isProperlyLoaded)
                return;

            object val = "";

            if (!Channel.Device.DlHelper.GetComponentParameter(GrabWriterComponentName, GrabWriterPathProperty,
                         ref val))
                return;

            bool setRequired = string.IsNullOrWhiteSpace(val as string);

            if (setRequired)
                val = GrabWriterDefaultPathValue;

            if (string.IsNullOrWhiteSpace(val as string))
            {
                setRequired = true;
                val = ImageType == StillImageType.JPEG            
                        ? "./snapshot_%0.jpg"
                        : "./snapshot_%0.bmp";
            }

            if (setRequired)
            {
                // From here setRequired means that the write failed, so a failed write leaves the
                // cache unchanged.
                setRequired = !Channel.Device.DlHelper.SetComponentParameter(GrabWriterComponentName, GrabWriterPathProperty, val);
                if (setRequired)
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error initiating '{0}' component, '{1}' property as '{2}'", GrabWriterComponentName, GrabWriterPathProperty, val));
                else
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}' component, '{1}' property as '{2}'", GrabWriterComponentName, GrabWriterPathProperty, val));
            }

            if (!setRequired)
            {
                // val is a string here, because any non-string value was replaced by a string
                // above.
                dictStillImageSavePath[ImageType] = (string) val;
                TraceHelper.Write(TraceInfoLevel.TRACE, string.Format("Still Image path for '{0}' is '{1}'", GrabWriterComponentName, dictStillImageSavePath[ImageType]));
            }
        }

        private void RegisterSnapshot(bool withError)
        {
            // Events arriving when no grab is running are ignored.
            if (IsGrabCompleted)
                return;

            // Every event counts as one snapshot, whether it reports an error or not.
            restCaptureCounter--;

            if (withError)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, "There was error during the snapshot grabbing.");
                DlError.NotifyAboutError("There was error during the snapshot grabbing.");
            }
            else
            {
                // On success the file path is read back from the writer's last-file parameter; an
                // empty result is counted but not listed.
                var file = GrabLastFile;
                if (!string.IsNullOrWhiteSpace(file))
                {
                    capturedFiles.Add(file);
                    TraceHelper.Write(TraceInfoLevel.TRACE,string.Format("Still image grabbed: '{0}'", file));
                }
            }

            // Only the exact transition to zero signals; further events take the counter below
            // zero without a second signal.
            if (restCaptureCounter == 0)
                evSnapshotReady.Set();
        }

        private void DoSynchronousGrab(int number)
        {
            // Set before the branch starts, so RegisterSnapshot accepts the events of this grab.
            IsGrabCompleted = false;
            IsGrabError = false;

            // Counts as running if any channel encoder whose Name or MainEncoderName equals
            // EncoderKey is running. For a JPEG grab without such an encoder, A/V sync on the
            // video processor is turned off here and set back to 1 after StopBranch.
            var encoderOn = Channel.Encoders.Any(enc => (enc.Name == EncoderKey || enc.MainEncoderName == EncoderKey) && enc.IsEncoderRunning);
            if (ImageType == StillImageType.JPEG && !encoderOn)
            {
                Channel.Device.DlHelper.SetComponentParameter("Video Processor", "Enable A/V Sync", 0);
            }
            if (ImageType == StillImageType.BMP)
            {
                Channel.Device.DlHelper.SetComponentParameter(GrabEncoderComponentName, GrabEncoderPicNumberProperty, number);
            }

            // The list and counter are reset before StartBranch, so events from the new branch
            // find the right count. The count is also stored as the current type's
            // GrabPictureCounter.
            capturedFiles.Clear();
            restCaptureCounter = GrabPictureCounter = number;

            Channel.Device.DlHelper.StartBranch(BranchName);
            View.UpdateView();

            // Example: 33 ms per frame and 10 pictures give 33 * 10 + 2500 = 2830 ms.
            var timeout = GrabFrameTimeMs * number + 2500; // increase time to have time for initialization, otherwise low FPS might cause false-positive timeouts

            if (ImageType == StillImageType.JPEG)
            {
                Channel.Device.DlHelper.SetComponentParameter(GrabEncoderComponentName, GrabEncoderPicNumberProperty, number);
            }

            // On timeout the grab is flagged as failed; the message shows whole seconds by integer
            // division (2830 ms reads as 2). Either way the branch is stopped next.
            if (!evSnapshotReady.WaitOne(timeout))
            {
                var message = string.Format("Timeot {0} second is expired while snapshots grabbing. Operation cancelled.", timeout / 1000);
                TraceHelper.Write(TraceInfoLevel.ERROR, message);
                DlError.NotifyAboutError(message);
                IsGrabError = true;
            }

            Channel.Device.DlHelper.StopBranch(BranchName);
            if (ImageType == StillImageType.JPEG && !encoderOn)
            {
                Channel.Device.DlHelper.SetComponentParameter("Video Processor", "Enable A/V Sync", 1);
            }
            // Marked complete only after StopBranch, so any late writer events are ignored by
            // RegisterSnapshot.
            IsGrabCompleted = true;
            View.UpdateView();

            if (GrabCompleted != null)
                GrabCompleted(this, new EventArgs());
        }

        /// <summary>
        /// Checks every known type in turn by switching ImageType. It stops at the first missing
        /// branch, component or parameter name and logs which one. Both types need the branch, the
        /// encoder component, the snapshot-number parameter, the writer component and the path and
        /// last-file parameters. JPEG also needs both frame-rate parameters; BMP needs the
        /// image-distance parameter. With no known types it returns true. The active type is
        /// restored afterwards.
        /// </summary>
        private bool CheckConfiguration()
        {
            var oldimgType = ImageType;
            var ret = true;

            foreach (var imgType in KnownImageTypes)
            {
                // Called from the constructor while isProperlyLoaded is false, so the setter's
                // LoadStorage call does no component I/O here.
                ImageType = imgType;
                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Check consistence of properties for '{0}' image type", ImageType));

                ret = Channel.Device.DlHelper.CheckBranchExistence(BranchName);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(BranchName) ? "Unable initialize Grabber: Node 'Branch', attribute 'Name' is empty or does not exist." : string.Format("Unable initialize Grabber: Branch '{0}' is not found in current assembly.", BranchName));
                    break;
                }

                ret = Channel.Device.DlHelper.CheckComponentExistence(GrabEncoderComponentName);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(GrabEncoderComponentName) ? "Unable initialize Grabber: Node 'GrabEncoder', attribute 'Component' is empty or does not exist." : string.Format("Unable initialize Grabber: Node 'GrabEncoder', component '{0}' is not found in current assembly.", GrabEncoderComponentName));
                    break;
                }

                ret = !string.IsNullOrWhiteSpace(GrabEncoderPicNumberProperty);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'GrabEncoder', attribute 'SnapshotNumberParam' is empty or does not exist.");
                    break;
                }

                if (imgType == StillImageType.JPEG)
                {
                    ret = !string.IsNullOrWhiteSpace(GrabEncoderFrameRateNumeratorProperty);
                    if (!ret)
                    {
                        TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'GrabEncoder', attribute 'FrameRateNumeratorParam' is empty or does not exist.");
                        break;
                    }

                    ret = !string.IsNullOrWhiteSpace(GrabEncoderFrameRateDenominatorProperty);
                    if (!ret)
                    {
                        TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'GrabEncoder', attribute 'FrameRateDenominatorParam' is empty or does not exist.");
                        break;
                    }
                }
                else if (imgType == StillImageType.BMP)
                {
                    ret = !string.IsNullOrWhiteSpace(GrabEncoderImageDistanceProperty);
                    if (!ret)
                    {
                        TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'GrabEncoder', attribute 'ImageDistance' is empty or does not exist.");
                        break;
                    }
                }

                ret = Channel.Device.DlHelper.CheckComponentExistence(GrabWriterComponentName);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, string.IsNullOrWhiteSpace(GrabWriterComponentName) ? "Unable initialize Grabber: Node 'IncrementalFileWriter', attribute 'Component' is empty or does not exist." : string.Format("Unable initialize Grabber: Node 'IncrementalFileWriter', component '{0}' is not found in current assembly.", GrabWriterComponentName));
                    break;
                }

                ret = !string.IsNullOrWhiteSpace(GrabWriterPathProperty);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'IncrementalFileWriter', attribute 'PathParam' is empty or does not exist.");
                    break;
                }

                ret = !string.IsNullOrWhiteSpace(GrabWriterLastFileProperty);
                if (!ret)
                {
                    TraceHelper.Write(TraceInfoLevel.ERROR, "Unable initialize Grabber: Node 'IncrementalFileWriter', attribute 'LastFileParam' is empty or does not exist.");
                    break;
                }
            }

            ImageType = oldimgType;

            return ret;
        }

        /// <summary>
        /// Handles only DL_EVENTID_ERROR events whose strMsg equals the writer component name of
        /// the current ImageType; uData[0] non-zero marks a failed snapshot. Returns true only for
        /// such events, so events for other components or types are left for other listeners.
        /// </summary>
        public bool EventNotify(DL_EVENT_MNG pEvent)
        {
            var result = false;

            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.DL_EVENTID_ERROR:
                    if (pEvent.strMsg == GrabWriterComponentName)
                    {
                        RegisterSnapshot(pEvent.uData[0] != 0);
                        result = true;
                    }
                    break;
            }

            return result;
        }
    }
}
