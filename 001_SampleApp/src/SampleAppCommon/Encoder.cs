/*
 * Wraps one encoder component of a device channel. The constructor reads parameter names and
 * enumerator values from a configuration node. Each setter writes its value to the component
 * through Channel.Device.DlHelper, then reloads its field from the component with a Load method,
 * so the field holds what the component accepted. It then asks the View to refresh. The Load
 * methods also run once at construction, but only if the named component exists, and EventNotify
 * counts the started branches that use this encoder and narrows the allowed downscaling size to
 * the connected input.
 */
using System;
using System.Linq;
using dlCsharpShell;
using TraceClient;

namespace SampleAppCommon
{
    public class Encoder : IEncoder, IEventNotify, IEngineStateNotify, ICBRSupport
    {
        #region Members

        // properties
        protected bool isMultipleAudio;
        /// <summary>
        /// Changed only through MultipleAudioCount, and only while isMultipleAudio is true.
        /// </summary>
        protected int multipleAudioCount;
        /// <summary>
        /// Changed only through EnableCBR, and only while useCBR is true.
        /// </summary>
        protected bool enableCBR;
        /// <summary>
        /// Local flag that gates EnableCBR; nothing in this class writes it to the component.
        /// </summary>
        protected bool useCBR;
        /// <summary>
        /// Cached bitrate as read back from the component; holds 64000 until LoadAvgBitrate
        /// succeeds.
        /// </summary>
        protected int avgBitRate;
        protected bool downScaling;
        /// <summary>
        /// Downscaled size used when the component has separate width and height parameters; the
        /// setters keep it between the min and max fields below.
        /// </summary>
        protected int downScalingWidth;
        protected int downScalingHeight;
        /// <summary>
        /// Bounds for the downscaled size; EventNotify resets them when an input signal is
        /// connected.
        /// </summary>
        protected int maxDownscalingWidth;
        protected int maxDownscalingHeight;
        protected int minDownscalingWidth;
        protected int minDownscalingHeight;
        /// <summary>
        /// Current resolution enumerator string, used only when the resolution is picked from
        /// EncodingResolutionValues.
        /// </summary>
        protected string selectedResolution;
        protected bool isCustomFrameRate;
        /// <summary>
        /// Numerator divided by denominator as read from the component; 0 when either part is
        /// missing or not positive.
        /// </summary>
        protected decimal customFrameRate;
        protected decimal maxFrameRate;
        protected string scanMode;

        // other
        protected readonly bool isProperlyLoaded;
        /// <summary>
        /// False for an encoder built with the default constructor; the configuration constructor
        /// sets it to true.
        /// </summary>
        protected bool isEditable;
        /// <summary>
        /// Net count of started branches that use this encoder, kept by EventNotify.
        /// </summary>
        protected int refCounter;

        #endregion # Members

        #region Properties

        // parameters from XML
        public IChannel Channel { get; private set; }
        /// <summary>
        /// May be null; every setter checks it before calling RaiseUpdateEvent.
        /// </summary>
        public IEncoderView View { get; set; }
        public string Name { get; private set; }
        public string Title { get; private set; }
        public string SubType { get; private set; }
        public string MainEncoderName { get; private set; }
        public string EncoderComponentName { get; private set; }
        /// <summary>
        /// Component parameter names and their enumerator values as given in the configuration
        /// node; the setters and Load methods pass them to DlHelper unchanged.
        /// </summary>
        public string AvgBitRateProperty { get; private set; }
        public string EncodingResolutionProperty { get; private set; }
        public string EncodingWidthProperty { get; private set; }
        public string EncodingHeightProperty { get; private set; }
        public string EncodingResolutionFullValue { get; private set; }
        public string EncodingResolutionCustomValue { get; private set; }
        public string EncodingFrameRateProperty { get; private set; }
        public string EncodingFrameRateNumeratorProperty { get; private set; }
        public string EncodingFrameRateDenominatorProperty { get; private set; }
        public string EncodingFrameRateFullValue { get; private set; }
        public string EncodingFrameRateCustomValue { get; private set; }
        public string EncodingScanProperty { get; private set; }
        public string EncodingScanProgressiveValue { get; private set; }
        public string EncodingScanInterlacedValue { get; private set; }
        public string EncodingScanSameAsInputValue { get; private set; }
        /// <summary>
        /// When true, LoadDownScaling reports downscaling as on, whatever the component returns.
        /// </summary>
        public bool IsDownScaleOnly { get; private set; }

        // other properties
        public event ExternalPropertyChangedEventHandler ExternalPropertyChanged;

        /// <summary>
        /// Purely local flag; unlike most setters it writes nothing to the component and raises no
        /// ExternalPropertyChanged.
        /// </summary>
        public virtual bool IsMultipleAudio
        {
            get
            {
                return isMultipleAudio;
            }
            set
            {
                if (isMultipleAudio == value)
                    return;

                isMultipleAudio = value;

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        public virtual int MultipleAudioCount
        {
            get
            {
                return multipleAudioCount;
            }
            set
            {
                // A count assigned while multiple audio is off is dropped, so IsMultipleAudio must
                // be set first.
                if (!isMultipleAudio || multipleAudioCount == value)
                    return;

                multipleAudioCount = value;

                // In this class, ExternalPropertyChanged is raised only here and in EnableCBR.
                if (ExternalPropertyChanged != null)
                    ExternalPropertyChanged(this, new ExternalPropertyChangedEventArgs("MultipleAudioCount"));

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        public virtual bool EnableCBR
        {
            get
            {
                return enableCBR;
            }
            set
            {
                // Ignored unless UseCBR is true, so UseCBR must be set before this.
                if (!UseCBR || enableCBR == value)
                    return;

                enableCBR = value;

                if (ExternalPropertyChanged != null)
                    ExternalPropertyChanged(this, new ExternalPropertyChangedEventArgs("EnableCBR"));

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        public virtual bool UseCBR
        {
            get
            {
                return useCBR;
            }
            set
            {
                if (useCBR == value)
                    return;

                useCBR = value;

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Taken from the ModeHidden attribute; this class only stores it.
        /// </summary>
        public virtual bool HideCBRInView { get; private set; }

        /// <summary>
        /// The setter never assigns avgBitRate directly. It writes to the component and then
        /// reloads, so if the write fails the old value stays. Values below 1 and unchanged values
        /// are skipped.
        /// </summary>
        public virtual int AvgBitRate
        {
            get
            {
                return avgBitRate;
            }
            set
            {
                if (avgBitRate == value || value < 1)
                    return;

                // set parameter to the DLL
                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, AvgBitRateProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} for encoder '{2}'", AvgBitRateProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} for encoder '{2}'", AvgBitRateProperty, value, Name));

                // reload value
                LoadAvgBitrate();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        public virtual bool DownScaling
        {
            get
            {
                return downScaling;
            }
            set
            {
                if (downScaling == value)
                    return;

                // Chooses the resolution enumerator to write. Turning downscaling on in list mode
                // writes SelectedResolution, on without a list writes the ResCustom value, and off
                // writes the ResFull value.
                string resolution;
                if (value)
                    resolution = UseResolutionFromList ? SelectedResolution : EncodingResolutionCustomValue;
                else
                    resolution = EncodingResolutionFullValue;

                // set parameter to the DLL
                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingResolutionProperty, resolution))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} ('{2}') for encoder '{3}'", EncodingResolutionProperty, value, resolution, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} ('{2}') for encoder '{3}'", EncodingResolutionProperty, value, resolution, Name));

                // Re-sends the remembered size to the component after switching to the custom
                // resolution.
                if (value)
                {
                    int width = downScalingWidth;
                    int height = downScalingHeight;
                    // The fields are zeroed first so the width and height setters do not stop at
                    // their equality check. This makes them write the size again, clamped to the
                    // current min and max.
                    downScalingWidth = 0;
                    downScalingHeight = 0;
                    DownScalingWidth = width;
                    DownScalingHeight = height;
                }

                // reload value
                LoadDownScaling();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// The equality check runs on the unclamped value. A value below 1 is dropped before
        /// clamping, so 0 never becomes the minimum.
        /// </summary>
        public virtual int DownScalingWidth
        {
            get
            {
                return downScalingWidth;
            }
            set
            {
                if (downScalingWidth == value || value < 1)
                    return;

                // Example: with max 1280 and min 352, 1920 is written as 1280 and 100 is written
                // as 352. The field is then refreshed by LoadResolution.
                if (value > maxDownscalingWidth) value = maxDownscalingWidth;
                if (value < minDownscalingWidth) value = minDownscalingWidth;

                // set parameter to the DLL
                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingWidthProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} for encoder '{2}'", EncodingWidthProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} for encoder '{2}'", EncodingWidthProperty, value, Name));

                // reload value
                LoadResolution();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Same flow as DownScalingWidth, using the height parameter and the height bounds.
        /// </summary>
        public virtual int DownScalingHeight
        {
            get
            {
                return downScalingHeight;
            }
            set
            {
                if (downScalingHeight == value || value < 1)
                    return;

                if (value > maxDownscalingHeight) value = maxDownscalingHeight;
                if (value < minDownscalingHeight) value = minDownscalingHeight;

                // set parameter to the DLL
                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingHeightProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} for encoder '{2}'", EncodingHeightProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} for encoder '{2}'", EncodingHeightProperty, value, Name));

                // reload value
                LoadResolution();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Values of 1 or less are ignored. A size above the new maximum is pulled down only in the
        /// cached field, without a write to the component.
        /// </summary>
        public virtual int MaxDownScalingWidth
        {
            get
            {
                return maxDownscalingWidth;
            }
            set
            {
                if (value <= 1)
                    return;
                maxDownscalingWidth = value;
                if (downScalingWidth > maxDownscalingWidth)
                    downScalingWidth = maxDownscalingWidth;
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Same as MaxDownScalingWidth for the height.
        /// </summary>
        public virtual int MaxDownScalingHeight
        {
            get
            {
                return maxDownscalingHeight;
            }
            set
            {
                if (value <= 1)
                    return;
                maxDownscalingHeight = value;
                if (downScalingHeight > maxDownscalingHeight)
                    downScalingHeight = maxDownscalingHeight;
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }
        /// <summary>
        /// Values of 1 or less are ignored. A size below the new minimum is raised only in the
        /// cached field, without a write to the component.
        /// </summary>
        public virtual int MinDownScalingWidth
        {
            get
            {
                return minDownscalingWidth;
            }
            set
            {
                if (value <= 1)
                    return;
                minDownscalingWidth = value;
                if (downScalingWidth < minDownscalingWidth)
                    downScalingWidth = minDownscalingWidth;
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Same as MinDownScalingWidth for the height.
        /// </summary>
        public virtual int MinDownScalingHeight
        {
            get
            {
                return minDownscalingHeight;
            }
            set
            {
                if (value <= 1)
                    return;

                minDownscalingHeight = value;
                if (downScalingHeight < minDownscalingHeight)
                    downScalingHeight = minDownscalingHeight;

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Writes the enumerator string as given, with no check against EncodingResolutionValues.
        /// LoadResolution then reads back whatever the component holds.
        /// </summary>
        public virtual string SelectedResolution
        {
            get
            {
                return selectedResolution;
            }
            set
            {
                if (selectedResolution == value)
                    return;

                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingResolutionProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} for encoder '{2}'", EncodingResolutionProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} for encoder '{2}'", EncodingResolutionProperty, value, Name));

                // reload value
                LoadResolution();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// True only when the constructor built a non-empty list, which happens only if the width
        /// or height parameter name was missing.
        /// </summary>
        public virtual bool UseResolutionFromList
        {
            get
            {
                return EncodingResolutionValues != null && EncodingResolutionValues.Length > 0;
            }
        }

        /// <summary>
        /// Null unless the constructor found an enumerated resolution parameter; it never contains
        /// the ResFull value.
        /// </summary>
        public virtual string[] EncodingResolutionValues { get; private set; }

        /// <summary>
        /// Switches the frame rate mode by writing the FpsCustom or FpsFull enumerator. The flag is
        /// then read back by LoadFrameRateMode rather than set directly.
        /// </summary>
        public virtual bool IsCustomFrameRate
        {
            get
            {
                return isCustomFrameRate;
            }
            set
            {
                if (isCustomFrameRate != value)
                {
                    string val = value ? EncodingFrameRateCustomValue : EncodingFrameRateFullValue;

                    if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingFrameRateProperty, val))
                        TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} ('{2}') for encoder '{3}'", EncodingFrameRateProperty, value, val, Name));
                    else
                        TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} ('{2}') for encoder '{3}'", EncodingFrameRateProperty, value, val, Name));

                    // reload value
                    LoadFrameRateMode();

                    // raise event
                    if (View != null)
                        View.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// Helper.GetNomDenomFromFps splits the rate into a numerator and a denominator, which are
        /// written as two separate parameters. LoadCustomFrameRate then recomputes the field from
        /// what the component holds, so it may differ from the assigned value.
        /// </summary>
        public virtual decimal CustomFrameRate
        {
            get
            {
                return customFrameRate;
            }
            set
            {
                if (customFrameRate != value)
                {
                    int num, den;

                    Helper.GetNomDenomFromFps(value, out num, out den);

                    if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingFrameRateNumeratorProperty, num))
                        TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", EncodingFrameRateNumeratorProperty, value, num, Name));
                    else
                        TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", EncodingFrameRateNumeratorProperty, value, num, Name));

                    if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingFrameRateDenominatorProperty, den))
                        TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", EncodingFrameRateDenominatorProperty, value, den, Name));
                    else
                        TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", EncodingFrameRateDenominatorProperty, value, den, Name));

                    // reload values
                    LoadCustomFrameRate();

                    // raise event
                    if (View != null)
                        View.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// There is no equality check, so every assignment refreshes the View.
        /// </summary>
        public virtual decimal MaxFrameRate
        {
            get
            {
                return maxFrameRate;
            }
            set
            {
                // max frame rate is at least 1.00

                maxFrameRate = value > 1.00m ? value : 1.00m;

                // Assigning through the property rather than the field writes the clamped rate to
                // the component. Example: a max of 30 with a custom rate of 60 sends 30.
                if (CustomFrameRate > maxFrameRate)
                    CustomFrameRate = maxFrameRate;

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// The string is passed to the component as given; it is not checked against the Scan*
        /// values here.
        /// </summary>
        public virtual string ScanMode
        {
            get
            {
                return scanMode;
            }
            set
            {
                if (scanMode == value)
                    return;

                if (Channel.Device.DlHelper.SetComponentParameter(EncoderComponentName, EncodingScanProperty, value))
                    TraceHelper.Write(TraceInfoLevel.INFO, String.Format("Set '{0}'={1} for encoder '{2}'", EncodingScanProperty, value, Name));
                else
                    TraceHelper.Write(TraceInfoLevel.ERROR, String.Format("Error on setting '{0}'={1} for encoder '{2}'", EncodingScanProperty, value, Name));

                // reload value
                LoadScanMode();

                // raise event
                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// Fixed at construction by whether DlHelper found the named component.
        /// </summary>
        public virtual bool IsProperlyLoaded
        {
            get
            {
                return isProperlyLoaded;
            }
        }

        public virtual bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                if (isEditable == value)
                    return;

                isEditable = value;

                if (View != null)
                    View.RaiseUpdateEvent();
            }
        }

        /// <summary>
        /// True while at least one matching branch has started and not yet stopped.
        /// </summary>
        public bool IsEncoderRunning
        {
            get
            {
                return refCounter > 0;
            }
        }
        #endregion # Properties

        #region Constructors

        /// <summary>
        /// Defaults that stay in force until the Load methods overwrite them. They are also all
        /// that a not-loaded encoder ever has.
        /// </summary>
        public Encoder()
        {
            // init members
            isMultipleAudio = false;
            multipleAudioCount = 0;
            enableCBR = false;
            useCBR = false;
            HideCBRInView = false;
            avgBitRate = 64000;
            downScaling = false;
            downScalingWidth = 1920;
            downScalingHeight = 1080;
            maxDownscalingWidth = 1920;
            maxDownscalingHeight = 1080;
            minDownscalingWidth = 176;
            minDownscalingHeight = 240;
            selectedResolution = "";
            isCustomFrameRate = false;
            customFrameRate = 60m;
            maxFrameRate = 60m;
            scanMode = "";
            isProperlyLoaded = false;
            isEditable = false;
        }

        /// <summary>
        /// Calls the default constructor first so every field has a default before the
        /// configuration is read. Channel must have a Device with a DlHelper, because that is used
        /// here.
        /// </summary>
        public Encoder(IChannel channel, ConfigSetting encoder_cs)
            : this()
        {
            // start parsing xml node
            Channel = channel;
            Name = encoder_cs.GetAttribute("Name");
            Title = encoder_cs.GetAttribute("Title");
            SubType = encoder_cs.GetAttribute("SubType");
            MainEncoderName = encoder_cs.GetAttribute("MainEncoder");
            EncoderComponentName = encoder_cs.GetAttribute("Component");
            AvgBitRateProperty = encoder_cs.GetAttribute("AvgBitRateParam");
            // The comparison goes through ToLower, so "True" and "TRUE" also enable these flags.
            IsDownScaleOnly = encoder_cs.GetAttribute("DownScaleOnly").ToLower() == "true";
            EncodingResolutionProperty = encoder_cs.GetAttribute("ResParam");
            EncodingWidthProperty = encoder_cs.GetAttribute("WidthParam");
            EncodingHeightProperty = encoder_cs.GetAttribute("HeightParam");
            EncodingResolutionFullValue = encoder_cs.GetAttribute("ResFull");
            EncodingResolutionCustomValue = encoder_cs.GetAttribute("ResCustom");
            HideCBRInView = encoder_cs.GetAttribute("ModeHidden").ToLower() == "true";

            // List mode is chosen when either size parameter name is missing. Both names are
            // cleared so the pair stays consistent.
            if (String.IsNullOrEmpty(EncodingWidthProperty) || String.IsNullOrEmpty(EncodingHeightProperty))
            {
                EncodingWidthProperty = "";
                EncodingHeightProperty = "";

                if (!String.IsNullOrEmpty(EncoderComponentName))
                {
                    // Looks up the component's resolution parameter by name. FirstOrDefault yields
                    // null when no parameter matches.
                    var resParam = this.Channel.Device.DlHelper.DorsaLista.get_ComponentParameters(EncoderComponentName)
                        .FirstOrDefault(p => p.strParameterName == EncodingResolutionProperty);

                    // Only an enumerated parameter with at least one enumerator becomes a list;
                    // otherwise EncodingResolutionValues stays null.
                    if (resParam != null && resParam.ParameterType == (int)DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_ENUM && resParam.Enumerators.Count > 0)
                    {
                        // Example: enumerators A, Full, B with ResFull "Full" give cnt 2 and the
                        // list [A, B]. If "Full" appeared twice, both copies would be left out and
                        // the count would still match.
                        int cnt = resParam.Enumerators.Count(p => p != EncodingResolutionFullValue);
                        EncodingResolutionValues = new string[cnt];
                        int index = 0;

                        foreach (var value in resParam.Enumerators)
                        {
                            if (value != EncodingResolutionFullValue)
                                EncodingResolutionValues[index++] = value;
                        }
                    }
                }
            }

            EncodingFrameRateProperty = encoder_cs.GetAttribute("FpsParam");
            EncodingFrameRateNumeratorProperty = encoder_cs.GetAttribute("FpsNumParam");
            EncodingFrameRateDenominatorProperty = encoder_cs.GetAttribute("FpsDenParam");
            EncodingFrameRateFullValue = encoder_cs.GetAttribute("FpsFull");
            EncodingFrameRateCustomValue = encoder_cs.GetAttribute("FpsCustom");
            EncodingScanProperty = encoder_cs.GetAttribute("ScanParam");
            EncodingScanProgressiveValue = encoder_cs.GetAttribute("ScanProgressive");
            EncodingScanInterlacedValue = encoder_cs.GetAttribute("ScanInterlaced");
            EncodingScanSameAsInputValue = encoder_cs.GetAttribute("ScanSame");

            // Marks configuration-built encoders as editable even when the component check below
            // fails.
            isEditable = true;

            // check for validity
            isProperlyLoaded = Channel.Device.DlHelper.CheckComponentExistence(EncoderComponentName);
            // When the component is missing, the constructor returns before any Load call, so all
            // values keep the defaults from the parameterless constructor.
            if (!isProperlyLoaded)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, String.IsNullOrWhiteSpace(EncoderComponentName) ?
                    "Unable initialize Encoder: Attribute 'Component' is empty or does not exist." :
                    String.Format("Unable initialize Encoder: component '{0}' is not found in current assembly.", EncoderComponentName));
                return;
            }

            // initial loading

            LoadDownScaling();
            // Each Load reads one parameter and leaves its field unchanged if the read fails.
            LoadResolution();
            LoadAvgBitrate();
            LoadFrameRateMode();
            LoadCustomFrameRate();
            LoadScanMode();
        }
        #endregion # Constructors

        #region IEngineStateNotify Members

        /// <summary>
        /// Intentionally empty; it is virtual so a derived encoder can react to engine state.
        /// </summary>
        public virtual void NotifyEngineStateChanged(EntityEventType eventType)
        {
            // nothing to notify
        }

        #endregion # IEngineStateNotify Members

        #region Methods

        /// <summary>
        /// Updates downScaling only when the read succeeds. Downscaling is on when the component
        /// holds a non-empty value other than a configured ResFull. IsDownScaleOnly forces it on.
        /// </summary>
        protected virtual void LoadDownScaling()
        {
            // The out value is boxed; a non-string result is turned into "" by the as-cast below.
            object outVal = "";

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingResolutionProperty, ref outVal))
            {
                outVal = outVal as string ?? "";

                downScaling = IsDownScaleOnly ||
                              (EncodingResolutionFullValue != "" && !String.IsNullOrEmpty((string)outVal) && (string)outVal != EncodingResolutionFullValue);
            }
        }

        /// <summary>
        /// In list mode it reads the enumerator string into selectedResolution. Otherwise it reads
        /// width and height into the cached size, skipping negative values.
        /// </summary>
        protected virtual void LoadResolution()
        {
            object outVal = "";
            // Both reads share this box. The cast to int expects the component to return an int
            // for the size parameters.
            object scaling = 0;

            if (UseResolutionFromList)
            {
                if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingResolutionProperty, ref outVal))
                {
                    outVal = outVal as string ?? "";
                    selectedResolution = (string)outVal;
                }
            }
            else
            {
                // A failed or negative read leaves the cached width unchanged; the height read
                // below does the same.
                if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingWidthProperty, ref scaling) && (int)scaling >= 0)
                    this.downScalingWidth = (int)scaling;

                if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingHeightProperty, ref scaling) && (int)scaling >= 0)
                    this.downScalingHeight = (int)scaling;
            }
        }

        /// <summary>
        /// A failed or negative read leaves the previous bitrate in place.
        /// </summary>
        protected virtual void LoadAvgBitrate()
        {
            object outVal = 0;

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.AvgBitRateProperty, ref outVal) && (int)outVal >= 0)
            {
                avgBitRate = (int)outVal;
            }
        }

        /// <summary>
        /// Custom mode is on when the component holds a non-empty value other than a configured
        /// FpsFull. There is no forced-on case here, unlike LoadDownScaling.
        /// </summary>
        protected virtual void LoadFrameRateMode()
        {
            object outVal = "";

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingFrameRateProperty, ref outVal))
            {
                outVal = outVal as string ?? "";

                isCustomFrameRate = EncodingFrameRateFullValue != "" && !String.IsNullOrEmpty((string)outVal) && (string)outVal != EncodingFrameRateFullValue;
            }
        }

        /// <summary>
        /// Reads numerator and denominator separately; a failed or negative read leaves that part
        /// at 0.
        /// </summary>
        protected virtual void LoadCustomFrameRate()
        {
            object outVal = 0;
            int num = 0, den = 0;

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingFrameRateNumeratorProperty, ref outVal) && (int)outVal >= 0)
                num = (int)outVal;

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingFrameRateDenominatorProperty, ref outVal) && (int)outVal >= 0)
                den = (int)outVal;

            // Example: num 30000 and den 1001 give about 29.97; num 0 or den 0 gives 0.0 instead
            // of a division by zero.
            customFrameRate = num > 0 && den > 0 ? Convert.ToDecimal(num) / den : 0.0m;
        }

        /// <summary>
        /// A non-string value is stored as "".
        /// </summary>
        protected virtual void LoadScanMode()
        {
            object outVal = "";

            if (Channel.Device.DlHelper.GetComponentParameter(EncoderComponentName, this.EncodingScanProperty, ref outVal))
            {
                scanMode = outVal as string ?? "";
            }
        }

        /// <summary>
        /// Handles branch start and stop to keep refCounter, and input updates to reset the
        /// downscaling bounds. Other event ids fall through unchanged.
        /// </summary>
        public virtual bool EventNotify(DL_EVENT_MNG pEvent)
        {
            bool result = true;

            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.EVENT_BRANCH_STARTED:
                case DL_EVENT_ENUM.EVENT_BRANCH_STOPPED:

                    // Counts once for each feature across all containers whose branch name equals
                    // the event message and whose encoder key equals Name. Two such features on
                    // one branch therefore move the count by 2.
                    foreach (var feature in Channel.FeatureContainers.SelectMany(container => container.FeatureObjects))
                        if (feature.BranchName == pEvent.strMsg && feature.EncoderKey == Name)
                            refCounter += (pEvent.uEventId == DL_EVENT_ENUM.EVENT_BRANCH_STARTED ? 1 : -1);

                    break;

                case DL_EVENT_ENUM.EVENT_COMPONENT_UPDATE:

                    // The update is ignored unless its unique id and video port match this
                    // channel's input; a channel with no input ignores all updates.
                    INPUT_STATE inputState = pEvent.stInputState;

                    // ignore events that doesn't belong to this encoder
                    if (Channel.Input == null || Channel.Input.VideoUniqueId != inputState.eUniqueId || Channel.Input.VideoPort != inputState.eVideoInput)
                        break;

                    // Only a connected cable changes the bounds, but the View is refreshed for any
                    // matching update.
                    if (inputState.eState == (uint)DL_VIDEO_SIGNAL_STATE.DL_VIDEO_SIGNAL_STATE_CABLE_CONNECTED)
                    {
                        // In list mode the resolution comes from enumerators, so there is no
                        // numeric range to set.
                        if (!UseResolutionFromList)
                        {
                            // A frame rate field of 25000 or 50000 selects the PAL heights.
                            bool isPal = inputState.ulFrameRate == 25000 || inputState.ulFrameRate == 50000;
                            // Example: a 1920-wide input at 50000 gives width 352 to 1280 and
                            // height 288 to 720. A 720-wide input at 29970 gives width 176 to 544
                            // and height 240 to 480.
                            int minCropRes = inputState.ulWidth > 1280 ? 352 : 176;
                            int maxCropRes = inputState.ulWidth > 1280 ? 1280 : inputState.ulWidth > 720 ? 720 : 544;
                            int minCropResHeight = isPal ? 288 : 240;
                            int maxCropResHeight = inputState.ulWidth > 1280 ? 720 : isPal ? 576 : 480;

                            // Each setter also clamps only the cached size, without writing it to
                            // the component.
                            MaxDownScalingWidth = maxCropRes;
                            MaxDownScalingHeight = maxCropResHeight;
                            MinDownScalingWidth = minCropRes;
                            MinDownScalingHeight = minCropResHeight;
                        }
                    }

                    // raise event
                    if (View != null)
                        View.RaiseUpdateEvent();

                    break;
            }

            // result is never reassigned, so this returns true for every event.
            return result;
        }
        #endregion # Methods
    }
}
