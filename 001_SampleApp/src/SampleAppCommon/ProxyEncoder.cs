using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using dlCsharpShell;
using TraceClient;

namespace SampleAppCommon
{
    /// <summary>
    /// An encoder whose size and rate limits come from the input signal and a main encoder. Its
    /// custom values are kept in a per-device XML file between sessions.
    /// </summary>
    public class ProxyEncoder : Encoder
    {
        #region Constructor

        /// <summary>
        /// One file per device, named after the CLSID with '#' replaced by '-'. Every ProxyEncoder
        /// of the device shares it, with one entry per encoder Name.
        /// </summary>
        public ProxyEncoder(IChannel channel, ConfigSetting encoder_cs)
            : base(channel, encoder_cs)
        {
            // Obviously, Guids could be used to Name channels uniquely, but it's too long
            // Deviceprovider and device index, used to name channels uniquely might be reused when new drivers are attached
            // Performing the string replacement to support cultures with more strict requirements for allowed filename characters
            this.storageFileName = String.Format(CultureInfo.InvariantCulture,
                                                 "{0}-proxy-encoder-custom-values.xml",
                                                 channel.Device.CLSID.Replace('#', '-'));
        }

        #endregion

        #region Overrides

        /// <summary>
        /// if not 0 use the from the user given resolution downscaling for this encoder
        /// </summary>
        public override bool DownScaling
        {
            get
            {
                return this.downScaling;
            }
            set
            {
                this.downScaling = value;

                if (this.downScaling)
                {
                    // There was no implicit update of Values, so do implicitly
                    int width = this.downScalingWidth;
                    int height = this.downScalingHeight;

                    // The fields are zeroed so the setters' "differs from current" check passes.
                    // The stored values then run through clamping again, and the view is updated.
                    this.downScalingWidth = 0;
                    this.downScalingHeight = 0;

                    // Re-setting a stored 1920 against a max of 1280 stores 1280. A stored 0 is
                    // rejected by the setter and stays 0.
                    this.DownScalingWidth = width;
                    this.DownScalingHeight = height;

                    // The clamping above used the limits in force before this step. The new
                    // automatic maximum only affects later sets.
                    if (this.downScaling && this.AutomaticWidth > 0 && this.AutomaticHeight > 0)
                    {
                        this.MaxDownScalingWidth = this.AutomaticWidth;
                        this.MaxDownScalingHeight = this.AutomaticHeight;
                    }
                }

                if (this.View != null)
                {
                    // The view is updated when downscaling is switched off as well.
                    this.View.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// Custom downscaling width, if resulting resolution is not of list
        /// </summary>
        public override int DownScalingWidth
        {
            get { return this.downScalingWidth; }
            set
            {
                // Values below 1 are ignored and the old value is kept. The max is applied before
                // the min, so the min wins if it exceeds the max. With max 720 and min 176, 1920
                // becomes 720.
                if (this.downScalingWidth != value && value >= 1)
                {
                    if (value > this.maxDownscalingWidth)
                    {
                        value = this.maxDownscalingWidth;
                    }
                    if (value < this.minDownscalingWidth)
                    {
                        value = this.minDownscalingWidth;
                    }
                    this.downScalingWidth = value;

                    if (this.View != null)
                    {
                        this.View.RaiseUpdateEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Custom downscaling height, if resulting resolution is not of list
        /// </summary>
        public override int DownScalingHeight
        {
            get { return this.downScalingHeight; }
            set
            {
                // Values below 1 are ignored. The max is applied before the min, so the min wins
                // if they cross.
                if (this.downScalingHeight != value && value >= 1)
                {
                    if (value > this.maxDownscalingHeight)
                    {
                        value = this.maxDownscalingHeight;
                    }
                    if (value < this.minDownscalingHeight)
                    {
                        value = this.minDownscalingHeight;
                    }
                    this.downScalingHeight = value;

                    if (this.View != null)
                    {
                        this.View.RaiseUpdateEvent();
                    }
                }
            }
        }

        /// <summary>
        /// if not 0 use the from the user given resolution frame rate for this encoder
        /// </summary>
        public override bool IsCustomFrameRate
        {
            get
            {
                return this.isCustomFrameRate;
            }
            set
            {
                this.isCustomFrameRate = value;

                if (this.isCustomFrameRate)
                {
                    // There was no implicit update of Values, so do implicitly
                    decimal frameRate = this.customFrameRate;

                    // Zeroing the field forces the CustomFrameRate setter to clamp the stored rate
                    // again and update the view.
                    this.customFrameRate = 0;

                    this.CustomFrameRate = frameRate;

                    if (this.isCustomFrameRate && this.AutomaticFrameRate > 0)
                    {
                        this.MaxFrameRate = this.AutomaticFrameRate;
                    }
                }

                if (this.View != null)
                {
                    this.View.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// Custom frame rate, if resulting resolution is not of list
        /// </summary>
        public override decimal CustomFrameRate
        {
            get { return this.customFrameRate; }
            set
            {
                if (this.customFrameRate != value)
                {
                    // Only an upper limit applies to the frame rate.
                    if (value > this.maxFrameRate)
                    {
                        value = this.maxFrameRate;
                    }
                    this.customFrameRate = value;

                    if (this.View != null)
                    {
                        this.View.RaiseUpdateEvent();
                    }
                }
            }
        }

        /// <summary>
        /// App client side variable, could be set by us to show current setting in UI
        /// </summary>
        public override string SelectedResolution
        {
            get { return this.selectedResolution; }
            set
            {
                this.selectedResolution = value;

                if (this.View != null)
                {
                    this.View.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// The automatically by the hdmi input signal calculated downscaling width
        /// </summary>
        public int AutomaticWidth { get; private set; }
        /// <summary>
        /// The automatically by the hdmi input signal calculated downscaling height
        /// </summary>
        public int AutomaticHeight { get; private set; }
        /// <summary>
        /// The automatically by the hdmi input signal calculated frame rate
        /// </summary>
        public decimal AutomaticFrameRate { get; private set; }

        /// <summary>
        /// Indication, whether resolution and frame rate values are constricted by list
        /// </summary>
        public override bool UseResolutionFromList
        {
            get
            {
                // A ProxyEncoder takes its size and rate from custom values, never from a list.
                return false;
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Name of storage file for ProxyEncoder parameters. It is used to save parameters in external file
        /// for subsequent usage in next session
        /// </summary>
        private readonly string storageFileName = "proxy-encoder-custom-values.xml";

        #endregion

        #region Public methods

        /// <summary>
        /// Reacts on Input initialization and uninitialization.
        /// On Initialization - loads the custom values of this encoder.
        /// On Uninitialize - saves the custom values of this encoder.
        /// </summary>
        /// <param name="eventType">Event: Input Initialize or Input Uninitialize.</param>
        public override void NotifyEngineStateChanged(EntityEventType eventType)
        {
            // Event types other than Initialize and Uninitialize are ignored.
            switch (eventType)
            {
                case EntityEventType.Initialize:
                    this.LoadCustomParameters();
                    break;
                case EntityEventType.Uninitialize:
                    // Save all custom values for all ProxyEncoders of particular channel in a separated file
                    this.SaveCustomParameters();
                    break;
            }
        }

        /// <summary>
        /// Initialize some variables that are also dependent on an other encoder
        /// </summary>
        /// <param name="master">other encoder</param>
        public void SetDependentProperties(IEncoder master = null)
        {
            // The main encoder is the first encoder of the channel whose Name equals
            // MainEncoderName.
            if (master == null)
            {
                // find main encoder
                master = Channel.Encoders.FirstOrDefault(p => (p.Name == MainEncoderName));
            }

            // Nothing changes when no main encoder is found or the channel has no input.
            if (master == null ||
                Channel.Input == null)
            {
                return;
            }

            // calculate automatically requested resolution
            // for all AVC2 or NVCHD resolutions hdmi input variables are missing.
            // Ok, known from the source formats
            var _inputState = Channel.Input.VideoInputState;
            // Limits follow the input signal. A 1920-wide input at 25000 gives 1280 x 720 max and
            // 352 x 288 min. A 1280-wide input at 29970 gives 720 x 480 max and 176 x 240 min.
            int maxWidth = _inputState.ulWidth > 1280 ? 1280 : _inputState.ulWidth > 720 ? 720 : 544;
            int maxHeight = _inputState.ulWidth > 1280 ? 720 : (_inputState.ulFrameRate == 25000 || _inputState.ulFrameRate == 50000) ? 576 : 480;
            int minWidth = _inputState.ulWidth > 1280 ? 352 : 176;
            int minHeight = (_inputState.ulFrameRate == 25000 || _inputState.ulFrameRate == 50000) ? 288 : 240;

            // If the main encoder scales down, its chosen width caps this one. Otherwise its
            // maximum width does.
            AutomaticWidth = Math.Min(maxWidth, (master.DownScaling ? master.DownScalingWidth : master.MaxDownScalingWidth));
            // Height is also capped by the input signal height.
            AutomaticHeight = Math.Min(maxHeight, Math.Min(Convert.ToInt32(Channel.Input.VideoInputState.ulHeight), (master.DownScaling ? master.DownScalingHeight : master.MaxDownScalingHeight)));
            // Rates above 30000 are halved with integer division, so 50000 becomes 25000 and 59940
            // becomes 29970. A rate of 30000 or less is kept as is.
            int framesPerSecond = Convert.ToInt32(
                    Channel.Input.VideoInputState.ulFrameRate > 30000 ?
                    Channel.Input.VideoInputState.ulFrameRate / 2 :
                    Channel.Input.VideoInputState.ulFrameRate);
            // The rate is stored in thousandths, so 29970 becomes 29.97 frames per second.
            AutomaticFrameRate = Convert.ToDecimal(framesPerSecond / 1000.0);

            // Now read back interlaced value of main encoder and decide string value of progressive for main encoder
            // Could be 0 or 1 for interlaced
            Boolean encoderIsInterlaced = true;
            Object enc_scan = "";
            if (Channel.Device.DlHelper.GetComponentParameter(
                master.EncoderComponentName,
                master.EncodingScanProperty,
                ref enc_scan))
            {
                // Interlaced if the main encoder is set to interlaced, or follows the input and
                // the input is interlaced.
                encoderIsInterlaced = (enc_scan.ToString() == master.EncodingScanInterlacedValue) ||
                                      (enc_scan.ToString() == master.EncodingScanSameAsInputValue && Channel.Input.VideoInputState.ulIsInterlaced != 0);
            }
            // Progressive whenever the input is progressive, whatever the main encoder is set to.
            string strScanMode = Channel.Input.VideoInputState.ulIsInterlaced == 0 ||
                                    !encoderIsInterlaced ?
                                    EncodingScanProgressiveValue :
                                    EncodingScanInterlacedValue;

            // Check for values greater then 0 to prevent overwriting valid values
            if (this.AutomaticWidth > 0 &&
                this.AutomaticHeight > 0)
            {
                this.MaxDownScalingWidth = this.AutomaticWidth;
                this.MaxDownScalingHeight = this.AutomaticHeight;
                // use NVCHD width and height minimums
                this.MinDownScalingWidth = minWidth;
                this.MinDownScalingHeight = minHeight;
            }
            if (this.AutomaticFrameRate > 0)
            {
                this.MaxFrameRate = this.AutomaticFrameRate;
            }

            // This formats the maxFrameRate field, not AutomaticFrameRate. When the automatic rate
            // is 0, the earlier maximum is shown.
            string strFrameRate = string.Format("{0:F2}", maxFrameRate);
            // Whole rates lose their fraction: "25.00" becomes "25." and then "25". The '.' stops
            // TrimEnd, so "20.00" keeps its own zero. The format follows the current culture, so
            // ',' is trimmed as well.
            if (strFrameRate.EndsWith("00"))
            {
                strFrameRate = strFrameRate.TrimEnd('0');
                strFrameRate = strFrameRate.TrimEnd('.', ',');
            }
            // The text shows the automatic size with the formatted maximum rate. It reads "No
            // video signal" if any maximum is 0 or the scan text is blank.
            this.SelectedResolution = (this.MaxDownScalingWidth > 0 &&
                                       this.MaxDownScalingHeight > 0 &&
                                       this.MaxFrameRate > 0 &&
                                       !String.IsNullOrWhiteSpace(strScanMode)) ?
                                          String.Format("Automatically selected: {0} x {1} {2} {3}",
                                                        AutomaticWidth, AutomaticHeight, strScanMode, strFrameRate) :
                                          "No video signal";
        }

        #endregion

        #region Private methods

        /// <summary>
        /// nothing to load, default for ProxyEncoder
        /// </summary>
        protected override void LoadDownScaling()
        {
        }

        /// <summary>
        /// nothing to load, default for ProxyEncoder
        /// </summary>
        protected override void LoadResolution()
        {
        }

        /// <summary>
        /// nothing to load, default for ProxyEncoder
        /// </summary>
        protected override void LoadFrameRateMode()
        {
        }

        /// <summary>
        /// nothing to load, default for ProxyEncoder
        /// </summary>
        protected override void LoadCustomFrameRate()
        {
        }

        /// <summary>
        /// Method to load all custom values for particular ProxyEncoder.
        /// </summary>
        private void LoadCustomParameters()
        {
            // Retrieve path to xml file where custom values of all ProxyEncoders stored
            string filename = Path.Combine(Directory.GetCurrentDirectory(), this.storageFileName);
            try
            {
                using (Xmlconfig config = new Xmlconfig(filename, true, "storage", false)
                {
                    CommitOnUnload = false
                })
                {
                    IList<ConfigSetting> encoders = config.Settings.GetNamedChildren("ProxyEncoder");
                    ConfigSetting encoderConfig = null;
                    // The first entry whose Name matches is used; later duplicates are ignored.
                    foreach (ConfigSetting cs in encoders)
                    {
                        // Check, if Name of this ProxyEncoder equals any name which is stored in saved config file
                        if (cs.GetAttribute("Name") == this.Name)
                        {
                            encoderConfig = cs;
                            break;
                        }
                    }
                    // Return, if encoderConfig is still null
                    if (encoderConfig == null)
                    {
                        // With no saved entry, the current values stay unchanged.
                        return;
                    }
                    // Else, if found, load values into this ProxyEncoder properties
                    this.DownScaling = encoderConfig["IsCustomResolution"].boolValue;
                    this.DownScalingWidth = encoderConfig["CustomWidth"].intValue;
                    this.DownScalingHeight = encoderConfig["CustomHeight"].intValue;
                    this.IsCustomFrameRate = encoderConfig["IsCustomFrameRate"].boolValue;
                    this.CustomFrameRate = encoderConfig["CustomFrameRate"].decimalValue;
                }
            }
            catch (Exception ex)
            {
                // Load errors are only traced, so properties set before the failure keep their new
                // values.
                TraceHelper.Write(TraceInfoLevel.ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Method to save all custom values of all ProxyEncoders of particular channel in a separated file.
        /// </summary>
        private void SaveCustomParameters()
        {
            // Retrieve path to xml file where custom values of all ProxyEncoders will be stored
            string filename = Path.Combine(Directory.GetCurrentDirectory(), this.storageFileName);
            try
            {
                using (Xmlconfig config = new Xmlconfig(filename, true, "storage", false)
                {
                    CommitOnUnload = false,
                    CleanUpOnSave = true
                })
                {
                    IList<ConfigSetting> encoders = config.Settings.GetNamedChildren("ProxyEncoder");
                    ConfigSetting encoderConfig = null;
                    foreach (ConfigSetting cs in encoders)
                    {
                        // Check, if Name of this ProxyEncoder equals any name which is stored in saved config file
                        if (cs.GetAttribute("Name") == this.Name)
                        {
                            encoderConfig = cs;
                            break;
                        }
                    }
                    // Add a new entry, if encoderConfig is still null
                    if (encoderConfig == null)
                    {
                        // An entry is added only for this encoder; entries of other encoders in
                        // the file are kept.
                        encoderConfig = config.Settings.AddChild("ProxyEncoder");
                        encoderConfig.SetAttribute("Name", this.Name);
                    }
                    // Save values into config file
                    encoderConfig["IsCustomResolution"].boolValue = this.DownScaling;
                    encoderConfig["CustomWidth"].intValue = this.DownScalingWidth;
                    encoderConfig["CustomHeight"].intValue = this.DownScalingHeight;
                    encoderConfig["IsCustomFrameRate"].boolValue = this.IsCustomFrameRate;
                    encoderConfig["CustomFrameRate"].decimalValue = this.CustomFrameRate;

                    // Changes are written only by this explicit Commit.
                    config.Commit();
                }
            }
            catch (Exception ex)
            {
                // Save errors are only traced; the in-memory values are not affected.
                TraceHelper.Write(TraceInfoLevel.ERROR, ex.Message);
            }
        }

        #endregion

        #region IChannelEvents methods

        /// <summary>
        /// Updates the reference counter of this encoder when a branch
        /// belonging to it is started or stopped by the user
        /// </summary>
        /// <param name="pEvent">Event Code</param>
        /// <returns>Flag to Event Manager whether to forward the events</returns>
        public override bool EventNotify(DL_EVENT_MNG pEvent)
        {
            bool retVal = true;
            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.WM_DL_USER_UNLOCK_START:
                case DL_EVENT_ENUM.WM_DL_USER_LOCK_STOP:
                    // Every feature object of every container in the channel is checked.
                    foreach (IFeatureObject featureObject in Channel.FeatureContainers.SelectMany(container => container.FeatureObjects))
                    {
                        if (featureObject.BranchName == pEvent.strMsg && featureObject.EncoderKey == this.Name)
                        {
                            // Each matching feature object adds 1 on UNLOCK_START and subtracts 1
                            // on LOCK_STOP. Two matching objects change the counter by 2.
                            refCounter += pEvent.uEventId == DL_EVENT_ENUM.WM_DL_USER_UNLOCK_START ? 1 : -1;
                        }
                    }
                    break;
            }
            // Always true, whether or not the event matched.
            return retVal;
        }

        #endregion

    }
}
