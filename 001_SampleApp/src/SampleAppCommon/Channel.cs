/*
 * Builds one video channel of a device from its XML configuration and then routes engine
 * notifications through it. The constructor creates the preview first, then the encoders, then one
 * feature container per tab holding storage, streaming and grab objects. It also records which
 * encoder each feature branch uses in BranchEncoderDependency. Engine state changes and device
 * events are passed on in a fixed order: main encoders (blank MainEncoderName) before dependent
 * ones, and feature objects after the encoders. Branch events update the matching preview or
 * feature state and switch whether input and encoder settings may be edited. Before a branch on a
 * proxy encoder starts, its width, height, frame rate and scan mode are written to the engine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using dlCsharpShell;

using TraceClient;

namespace SampleAppCommon
{
    /// <summary>
    /// Information about device DLL Video Channel
    /// You must have only one instance of Channel for each device
    /// </summary>
    public class Channel : IChannel
    {
        #region Properties

        /// <summary>
        /// Channel Name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Channel class ID
        /// </summary>
        public string CLSID { get; private set; }

        /// <summary>
        /// Unique channel key [DeviceCLSID]#[ChanelCLSID]
        /// </summary>
        public string Key { get { return string.Format("{0}#{1}", Device.CLSID, CLSID); } }
        
        /// <summary>
        /// Owner of channgel device
        /// </summary>
        public IDevice Device { get; private set; }

        /// <summary>
        /// Channel preview
        /// </summary>
        public IPreview Preview { get; private set; }

        /// <summary>
        /// Derived through the view chain: null until a ChannelView with an InputView is attached,
        /// so callers must expect null before the UI is bound.
        /// </summary>
        public IInput Input { get { return ((ChannelView == null) || (ChannelView.InputView == null)) ? null : ChannelView.InputView.Input; } }

        /// <summary>
        /// Channel UI representation
        /// </summary>
        public IChannelView ChannelView { get; set; }

        /// <summary>
        /// List of channel encoders
        /// </summary>
        public List<IEncoder> Encoders { get; private set; }

        /// <summary>
        /// List of channel async features
        /// </summary>
        public List<IFeatureContainer> FeatureContainers { get; private set; }

        /// <summary>
        /// Maps a feature branch name to the Name attribute of its tab's Encoder node; filled in
        /// the constructor and read by BranchStateChanged to find which encoder's editability to
        /// toggle. A branch name repeated in a later tab overwrites the earlier entry.
        /// </summary>
        public Dictionary<string, string> BranchEncoderDependency { get; private set; }

        #endregion


        /// <summary>
        /// Constructor. Initializing buils-in data members by the configuration information from XML file.
        ///                                      
        /// We assume that all Video Channels are configured identically for the same card.
        /// 
        /// Process only one Video Channel for each Device due to not existing configuration nodes. 
        /// Nodes names are derived by CLSID attribute of Device Class   
        /// </summary>
        /// <param name="channel_cs">XML configuration of channel object</param>
        /// <param name="device">Device owner of channel object</param>
        public Channel(ConfigSetting channel_cs, IDevice device)
        {
            // Key is built from Device.CLSID, so Device must be set before Key is read.
            Device = device;

            CLSID = channel_cs.GetAttribute("CLSID");
            Name = channel_cs.GetAttribute("Name");

            // The collections are created before Preview and the feature objects, which receive
            // this channel while it is still being built.
            Encoders = new List<IEncoder>();
            FeatureContainers = new List<IFeatureContainer>();
            BranchEncoderDependency = new Dictionary<string, string>();
            
            // Initialize channel Preview at first
            Preview = new Preview(this, channel_cs);

            ///************* VIDEO ENCODER FEATURE INITIALIZATION *****************/
            foreach (ConfigSetting enc_cs in channel_cs.GetNamedChildren("Encoders/Encoder"))
            {
                // A non-blank MainEncoder attribute makes the node a ProxyEncoder that depends on
                // other encoders; otherwise it is a plain Encoder. Loaded encoders keep the order
                // of the configuration.
                var encoder = string.IsNullOrWhiteSpace(enc_cs.GetAttribute("MainEncoder")) ? (IEncoder)new Encoder(this, enc_cs) : new ProxyEncoder(this, enc_cs);

                // don't add encoder if it was not initialized properly
                if (encoder.IsProperlyLoaded) { Encoders.Add(encoder); }
            }

            ///************* FEATURE OBJECTS INITIALIZATION *****************/
            foreach (ConfigSetting tab_cs in channel_cs.GetNamedChildren("Tabs/Tab"))
            {
                // Check if all FeatureContainers for current Tab are initialized successfully
                bool requiredFeatureLoaded = true;

                string featureTabName = tab_cs.GetAttribute("Name");
                string featureTabTitle = tab_cs.GetAttribute("Title");

                var featureObjectContainer = new FeatureContainer(featureTabName, featureTabTitle);

                // Every feature object of this tab is bound to the encoder named by the tab's
                // Encoder child node.
                string encoderName = tab_cs["Encoder"].GetAttribute("Name");

                foreach (ConfigSetting fe_cs in tab_cs.GetNamedChildren(@"ConfigItem"))
                {
                    IFeatureObject featureObject = null;

                    // Any Type other than Storage, Streaming or Grab leaves featureObject null, so
                    // the item is skipped without affecting requiredFeatureLoaded.
                    switch (fe_cs.GetAttribute("Type"))
                    {
                        case "Storage": featureObject = new Storage(this, fe_cs, encoderName); break;
                        case "Streaming": featureObject = new Streamer(this, fe_cs, encoderName); break;
                        case "Grab": featureObject = new Grabber(this, fe_cs, encoderName); break;
                    }

                    if (featureObject != null)
                    {
                        var evtObject = featureObject as IBranchEvent;
                        // The subscription lets the channel push proxy encoder settings to the
                        // engine just before this feature's branch starts; it is made before the
                        // load check below.
                        if (evtObject != null) evtObject.BeforeStart += this.branchEventObject_BeforeStart;

                        // check if required feature object are loaded successfully
                        requiredFeatureLoaded &= featureObject.IsProperlyLoaded;
                        // The first feature that fails to load stops the scan of this tab, and
                        // because requiredFeatureLoaded stays false the whole tab is left out of
                        // FeatureContainers.
                        if (!requiredFeatureLoaded) break;

                        // Only loaded feature objects are recorded, but entries written here stay
                        // even if a later item of the same tab fails and the tab is dropped.
                        BranchEncoderDependency[featureObject.BranchName] = encoderName;

                        // otherwise add it
                        featureObjectContainer.FeatureObjects.Add(featureObject);
                    }
                }

                // check if all FeatureContainers for current Tab are initialized successfully.
                if (requiredFeatureLoaded) FeatureContainers.Add(featureObjectContainer);
            }
        }

        /// <summary>
        /// Passes an engine state change on in this order: input, channel view, main encoders,
        /// dependent encoders, every feature object, then the preview.
        /// </summary>
        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
            if (Input != null) Input.NotifyEngineStateChanged(eventType);
            if (ChannelView != null) ChannelView.NotifyEngineStateChanged(eventType);
            foreach (var encoder in Encoders.Where(enc => string.IsNullOrWhiteSpace(enc.MainEncoderName))) encoder.NotifyEngineStateChanged(eventType);
            // Dependent encoders come after the main encoders they name.
            foreach (var encoder in Encoders.Where(enc => !string.IsNullOrWhiteSpace(enc.MainEncoderName))) encoder.NotifyEngineStateChanged(eventType);
            foreach (var obj in FeatureContainers.SelectMany(obj => obj.FeatureObjects)) obj.NotifyEngineStateChanged(eventType);
            if (Preview != null) this.Preview.NotifyEngineStateChanged(eventType);
        }
        
        /// <summary>
        /// Used to notify our objects about events occurring in the Device under control
        /// The function consolidates all EventNotify() functions of the FeatureContainer and features containers
        /// </summary>
        /// <param name="pEvent">pointer to structure, holding Device event details</param>
        /// <returns>Not relevant</returns>
        public bool EventNotify(DL_EVENT_MNG pEvent)
        {
            // Collects whether any handler claimed the event; each later stage ORs its result into
            // this value.
            bool returnValue = false;
            
            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.EVT_BRANCANALYZE_START:
                case DL_EVENT_ENUM.EVT_BRANCANALYZE_STOP:
                case DL_EVENT_ENUM.EVT_BRANCANALYZE_FAILED:
                case DL_EVENT_ENUM.EVT_BRANCANALYZE_FINISHED:
                case DL_EVENT_ENUM.EVT_BRANCHGRAB_START:
                case DL_EVENT_ENUM.EVT_BRANCHGRAB_STOP:
                case DL_EVENT_ENUM.EVT_BRANCHGRAB_FAILED:
                case DL_EVENT_ENUM.EVT_BRANCHGRAB_FINISHED:
                case DL_EVENT_ENUM.EVT_BRANCHSTATUS_CHANGED:
                    {
                        // For branch events the engine sends the branch name in strMsg.
                        string branchName = pEvent.strMsg;
                        VIT_BRANCH_STATE branchState = default(VIT_BRANCH_STATE);
                        // Maps each of the nine branch events to a state: grab stop and status
                        // change both give RUNNING, and grab failure and grab finish both give
                        // FINISHED_GRABBING.
                        switch (pEvent.uEventId)
                        {
                            case DL_EVENT_ENUM.EVT_BRANCANALYZE_STOP:
                            case DL_EVENT_ENUM.EVT_BRANCANALYZE_FINISHED: branchState = VIT_BRANCH_STATE.VIT_BRANCH_STOPPED; break;
                            case DL_EVENT_ENUM.EVT_BRANCANALYZE_START: branchState = VIT_BRANCH_STATE.VIT_BRANCH_ENABLED; break;
                            case DL_EVENT_ENUM.EVT_BRANCANALYZE_FAILED: branchState = VIT_BRANCH_STATE.VIT_BRANCH_EXCEPTION; break;
                            case DL_EVENT_ENUM.EVT_BRANCHGRAB_START: branchState = VIT_BRANCH_STATE.VIT_BRANCH_GRABBING; break;
                            case DL_EVENT_ENUM.EVT_BRANCHGRAB_STOP:
                            case DL_EVENT_ENUM.EVT_BRANCHSTATUS_CHANGED: branchState = VIT_BRANCH_STATE.VIT_BRANCH_RUNNING; break;
                            case DL_EVENT_ENUM.EVT_BRANCHGRAB_FAILED:
                            case DL_EVENT_ENUM.EVT_BRANCHGRAB_FINISHED: branchState = VIT_BRANCH_STATE.VIT_BRANCH_FINISHED_GRABBING; break;
                        }

                        BranchStateChanged(branchName, branchState);
                    }
                    break;
                case DL_EVENT_ENUM.EVT_VIDEO_INPUT_SIGNAL_CHANGE:
                    {
                        // The input view is refreshed only when the event's unique id and port
                        // match this channel's input, and only then is the event marked handled.
                        if (this.ChannelView != null)
                        {
                            INPUT_STATE inState = pEvent.stInputState;
                            var input = this.ChannelView.InputView.Input;
                            if ((input.VideoUniqueId == inState.eUniqueId) && (input.VideoPort == inState.eVideoInput))
                            {
                                this.ChannelView.InputView.RaiseUpdateEvent();
                                returnValue = true;
                            }
                        }
                    }
                    break;
                case DL_EVENT_ENUM.EVT_AUDIO_INPUT_DETECT_CHANGE:
                    {
                        if (this.ChannelView != null)
                        {
                            // Same matching as the video case, using the audio id and audio port.
                            AUDIO_INPUT_STATE audioInState = pEvent.stAudioInputState;
                            var input = this.ChannelView.InputView.Input;
                            if ((input.AudioUniqueId == audioInState.eUniqueId) && (input.AudioPort == audioInState.eAudioInput))
                            {
                                this.ChannelView.InputView.RaiseUpdateEvent();
                                returnValue = true;
                            }
                        }
                            
                    }
                    break;
            }

            // notify all encoders regardless of any returned value      
            returnValue |= Encoders.Where(enc => string.IsNullOrWhiteSpace(enc.MainEncoderName)).Aggregate(false, (current, encoder) => current | encoder.EventNotify(pEvent));

            // notify dependent encoders regardless of any returned value      
            foreach (var enc in Encoders.OfType<ProxyEncoder>().Where(enc => !string.IsNullOrWhiteSpace(enc.MainEncoderName)))
            {
                // Dependent encoders are always notified, even when an earlier stage already
                // claimed the event.
                returnValue |= enc.EventNotify(pEvent);

                if (pEvent.uEventId == DL_EVENT_ENUM.EVT_VIDEO_INPUT_SIGNAL_CHANGE)
                {
                    // The main encoder is looked up by exact name; when none matches, null is
                    // passed to SetDependentProperties.
                    var mainEncoder = Encoders.FirstOrDefault(p => p.Name == enc.MainEncoderName);
                    enc.SetDependentProperties(mainEncoder);
                }
            }

            // notify all feature objects regardless of any returned value
            returnValue |= FeatureContainers.SelectMany(obj => obj.FeatureObjects).Aggregate(returnValue, (current, featureObject) => current | featureObject.EventNotify(pEvent));

            // True when the input view, any encoder or any feature object handled the event.
            return returnValue;
        }


        private void BranchStateChanged(string branchName, VIT_BRANCH_STATE branchState)
        {
            // The preview branch and the audio meter branch are handled first and return early, so
            // they never change input or encoder editability.
            if (Preview.PreviewBranchName == branchName)
            {
                Preview.PreviewBranchState = branchState;
                Preview.PreviewView.RaiseUpdateEvent();
                return;
            }

            if(Preview.AudioMeterBranchName == branchName)
            {
                Preview.AudioMeterBranchState = branchState;
                Preview.PreviewView.RaiseUpdateEvent();
                return;
            }

            IFeatureObjectView fov = null;

            // Stays true only while every feature object scanned so far is ENABLED or UNINIT.
            // Example: objects A RUNNING and B target: after A it is false, and after B is found
            // the loop breaks.
            bool bModification = true;

            foreach (var obj in FeatureContainers.SelectMany(obj => obj.FeatureObjects))
            {
                if (obj.BranchName == branchName)
                {
                    obj.BranchState = branchState;
                    fov = obj.View;
                }

                bModification &= ((obj.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_ENABLED) || (obj.BranchState == VIT_BRANCH_STATE.VIT_BRANCH_UNINIT));
                // The break needs the target view found and a busy branch seen; otherwise the loop
                // scans every feature object.
                if ((fov != null) && (!bModification)) break;
            }

            // Input can be changed only while no feature branch is active.
            this.ChannelView.InputView.EnableChangeInput = bModification;

            string encoderKey = "";
            // On a miss, TryGetValue sets encoderKey to null, and normally no encoder then
            // matches.
            this.BranchEncoderDependency.TryGetValue(branchName, out encoderKey);
            var currEncoder = this.Encoders.FirstOrDefault(p => p.Name == encoderKey);

            if (currEncoder != null)
            {
                if (currEncoder.IsEditable != bModification) currEncoder.IsEditable = bModification;
                // When a main encoder changes, every encoder whose comma list of main encoders
                // names it is toggled too. Wrapping both sides in commas stops partial matches:
                // key "A" is not found in ",AB,C,".
                if (string.IsNullOrWhiteSpace(currEncoder.MainEncoderName))
                    foreach (var enc in this.Encoders.Where(p => string.Format(",{0},", p.MainEncoderName).Contains(string.Format(",{0},", encoderKey)))) enc.IsEditable = bModification;
                else
                {
                    // When a dependent encoder changes, each main encoder in its comma list is
                    // toggled as well; empty entries are dropped.
                    var splMain = currEncoder.MainEncoderName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (var i=0; i<splMain.Length; i++)
                    {
                        var name = splMain[i];
                        var sEnc = this.Encoders.FirstOrDefault(p => p.Name == name);
                        if (sEnc != null) sEnc.IsEditable = bModification;
                    }
                }
            }

            // Raised after editability is updated, so the view shows the new state.
            if (fov != null) fov.RaiseUpdateEvent();

            // The status monitor is refreshed only when DlHelper reports the new state as settled,
            // not a transition state.
            if (!Device.DlHelper.IsTransitionState(branchState)) this.Preview.SetStatusMonitorActivity();
        }

        /// <summary>
        /// Applies the settings of a dependent encoder before its branch starts
        /// </summary>
        /// <param name="sender">Notified obj</param>
        /// <param name="args">branch settings params</param>
        private void branchEventObject_BeforeStart(IFeatureObject sender, BeforeBranchEventArgs args)
        {
            // Only acts when the feature names a ProxyEncoder whose main encoder is found by exact
            // name; in any other case nothing is written.
            if (!string.IsNullOrWhiteSpace(sender.EncoderKey))
            {
                var slaveEncoder = this.Encoders.FirstOrDefault(p => p.Name == sender.EncoderKey) as ProxyEncoder;
                if (slaveEncoder == null || string.IsNullOrWhiteSpace(slaveEncoder.MainEncoderName)) return;

                IEncoder mainEncoder = this.Encoders.FirstOrDefault(p => p.Name == slaveEncoder.MainEncoderName);
                if (mainEncoder == null) return;

                // Takes the downscaling size when DownScaling is set, else the automatic size. A
                // failed SetComponentParameter is only traced, and the remaining parameters are
                // still written.
                int encWidth = slaveEncoder.DownScaling ? slaveEncoder.DownScalingWidth : slaveEncoder.AutomaticWidth;
                if (this.Device.DlHelper.SetComponentParameter(slaveEncoder.EncoderComponentName, slaveEncoder.EncodingWidthProperty, encWidth))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for encoder '{2}'", slaveEncoder.EncodingWidthProperty, encWidth, this.Name));
                }
                else TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for encoder '{2}'", slaveEncoder.EncodingWidthProperty, encWidth, this.Name));

                int encHeight = slaveEncoder.DownScaling ? slaveEncoder.DownScalingHeight : slaveEncoder.AutomaticHeight;
                if (this.Device.DlHelper.SetComponentParameter(slaveEncoder.EncoderComponentName, slaveEncoder.EncodingHeightProperty, encHeight))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} for encoder '{2}'", slaveEncoder.EncodingHeightProperty, encHeight, this.Name));
                }
                else TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} for encoder '{2}'", slaveEncoder.EncodingHeightProperty, encHeight, this.Name));

                var encFrmRate = slaveEncoder.IsCustomFrameRate ? slaveEncoder.CustomFrameRate : slaveEncoder.AutomaticFrameRate;

                int numerator, denominator;
                // Helper.GetNomDenomFromFps turns the rate into a numerator and denominator, which
                // the engine takes as two separate parameters.
                Helper.GetNomDenomFromFps(encFrmRate, out numerator, out denominator);
                if (this.Device.DlHelper.SetComponentParameter(slaveEncoder.EncoderComponentName, slaveEncoder.EncodingFrameRateNumeratorProperty, numerator))
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", slaveEncoder.EncodingFrameRateNumeratorProperty, numerator, encFrmRate, this.Name));
                else TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", slaveEncoder.EncodingFrameRateNumeratorProperty, numerator, encFrmRate, this.Name));
                if (this.Device.DlHelper.SetComponentParameter(slaveEncoder.EncoderComponentName, slaveEncoder.EncodingFrameRateDenominatorProperty, denominator))
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", slaveEncoder.EncodingFrameRateDenominatorProperty, denominator, encFrmRate, this.Name));
                else TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'={1} (FrameRate: {2:F2}) for encoder '{3}'", slaveEncoder.EncodingFrameRateDenominatorProperty, denominator, encFrmRate, this.Name));
                
                // Starts as true, so the main encoder counts as interlaced when its scan parameter
                // cannot be read.
                bool isCurrentEncoderInterlaced = true;
                object propertyValue = "";
                if (this.Device.DlHelper.GetComponentParameter(mainEncoder.EncoderComponentName, mainEncoder.EncodingScanProperty, ref propertyValue))
                {
                    // && binds tighter than ||: the main encoder is interlaced when its scan
                    // equals the interlaced value, or equals "same as input" while the input is
                    // interlaced.
                    isCurrentEncoderInterlaced = propertyValue.ToString() == mainEncoder.EncodingScanInterlacedValue || propertyValue.ToString() == mainEncoder.EncodingScanSameAsInputValue && Input.VideoInputState.ulIsInterlaced != 0;
                }
                // The slave is interlaced only when both the input and the main encoder are.
                // Example: input interlaced with the main encoder set to "same as input" gives the
                // interlaced value; a progressive input always gives the progressive value.
                var encFieldId = Input.VideoInputState.ulIsInterlaced == 0 || !isCurrentEncoderInterlaced ? slaveEncoder.EncodingScanProgressiveValue : slaveEncoder.EncodingScanInterlacedValue;

                if (this.Device.DlHelper.SetComponentParameter(slaveEncoder.EncoderComponentName, slaveEncoder.EncodingScanProperty, encFieldId))
                {
                    TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Set '{0}'='{1}' for encoder '{2}'", slaveEncoder.EncodingScanProperty, encFieldId, this.Name));
                }
                else TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error on setting '{0}'='{1}' for encoder '{2}'", slaveEncoder.EncodingScanProperty, encFieldId, this.Name));
            }
        }
    }
}
