/*
 * Holds one configured audio/video input of a device: the constructor reads its name, profile to
 * activate, and the ids, ports and component names of both sides from a configuration node.
 * EventNotify keeps only input-state events whose unique id and port match this input, caches the
 * latest state and refreshes the view. Activate switches a profile segment on the device when
 * needed. ReRaiseLastInputEvent toggles a parameter on each input component.
 */
using System;
using System.Windows;
using dlCsharpShell;
using TraceClient;

namespace SampleAppCommon
{
    public class Input : IInput, IEventNotify, IEngineStateNotify
    {
        public string Name { get; set; }

        public string ActivateProfileSegment { get; set; }
        public string ActivateProfile { get; set; }

        public uint AudioUniqueId { get; set; }
        public uint AudioPort { get; set; }
        public string AudioInputComponentName { get; set; }
        public string AudioReraiseEventProperty { get; set; }

        public uint VideoUniqueId { get; set; }
        public uint VideoPort { get; set; }
        public string VideoInputComponentName { get; set; }
        public string VideoReraiseEventProperty { get; set; }

        public IDevice Device { get; private set; }

        public IInputView InputView { get; set; }

        public INPUT_STATE VideoInputState { get; set; }
        public AUDIO_INPUT_STATE AudioInputState { get; set; }

        /// <summary>
        /// Joins the device CLSID, audio id and port, and video id and port with '#'; for example
        /// ids 1 and ports 0 give "&lt;clsid&gt;#1#0#1#0".
        /// </summary>
        public string Key
        {
            get
            {
                return string.Format("{0}#{1}#{2}#{3}#{4}", Device.CLSID, AudioUniqueId, AudioPort, VideoUniqueId, VideoPort);
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public Input(ConfigSetting input_cs, IDevice device)
        {
            Device = device;
            Name = input_cs.GetAttribute("Name");

            ActivateProfileSegment = input_cs.GetAttribute("ActivateSegment");
            ActivateProfile = input_cs.GetAttribute("ActivateProfile");

            // A missing or non-numeric UniqueId or Port leaves that property at 0.
            var parsedValue = 0u;

            var audioCs = input_cs["Audio"];
            if(uint.TryParse(audioCs.GetAttribute("UniqueId"), out parsedValue))
                AudioUniqueId = parsedValue;
            if (uint.TryParse(audioCs.GetAttribute("Port"), out parsedValue))
                AudioPort = parsedValue;
            AudioInputComponentName = audioCs.GetAttribute("InputComponent");
            AudioReraiseEventProperty = audioCs.GetAttribute("ReraiseEventProperty");

            var videoCs = input_cs["Video"];
            if (uint.TryParse(videoCs.GetAttribute("UniqueId"), out parsedValue))
                VideoUniqueId = parsedValue;
            if (uint.TryParse(videoCs.GetAttribute("Port"), out parsedValue))
                VideoPort = parsedValue;
            VideoInputComponentName = videoCs.GetAttribute("InputComponent");
            VideoReraiseEventProperty = videoCs.GetAttribute("ReraiseEventProperty");
        }

        public bool EventNotify(DL_EVENT_MNG pEvent)
        {
            var result = false;

            switch (pEvent.uEventId)
            {
                case DL_EVENT_ENUM.DL_EVENTID_VIDEO_INPUT_STATE:
                    var vi_state = pEvent.stInputState;
                    if (VideoUniqueId == vi_state.eUniqueId && VideoPort == vi_state.eVideoInput)
                    {
                        // A stable signal with non-zero width, height and frame rate is stored as
                        // INPUT_SIGNAL_FOUND; Grabber.GrabFrameTimeMs reads ulFrameRate only in
                        // that state.
                        if (vi_state.eState == INPUT_SIGNAL_STATE.INPUT_SIGNAL_FOUND_STABLE && vi_state.ulWidth > 0 &&
                            vi_state.ulHeight > 0 && vi_state.ulFrameRate > 0)
                            vi_state.eState = INPUT_SIGNAL_STATE.INPUT_SIGNAL_FOUND;
                        VideoInputState = vi_state;
                        if (InputView != null)
                            InputView.RaiseUpdateEvent();
                        // Returns true only when both unique id and port match, so other inputs
                        // are not affected by this event.
                        result = true;
                    }
                    break;
                case DL_EVENT_ENUM.DL_EVENTID_AUDIO_INPUT_STATE:
                    var ai_state = pEvent.stAudioInputState;
                    if (AudioUniqueId == ai_state.eUniqueId && AudioPort == ai_state.eAudioInput)
                    {
                        AudioInputState = ai_state;
                        if (InputView != null)
                            InputView.RaiseUpdateEvent();
                        result = true;
                    }
                    break;
            }

            return result;
        }

        public void Activate()
        {
            try
            {
                string val = this.Device.DlHelper.GetProfile(this.ActivateProfileSegment);
                // The profile is written only when it differs from the current one. Errors from
                // reading or writing are logged and reported, not rethrown.
                if (ActivateProfile != val)
                    this.Device.DlHelper.SetProfile(this.ActivateProfileSegment, this.ActivateProfile);
            }
            catch (Exception ex)
            {
                TraceHelper.Write(TraceInfoLevel.ERROR, ex.Message);
                DlError.NotifyAboutError(string.Format("Unable to get/set segment profile. Segment: {0}; Profile: {1}; ", ActivateProfileSegment, ActivateProfile));
            }
        }

        public void ReRaiseLastInputEvent()
        {
            // Int32.MinValue from the indexer means no value, and that side is skipped. Otherwise
            // the parameter is flipped: any non-zero value becomes 0 and 0 becomes 1. Skipping
            // video still lets audio run; the audio check returns at once.
            int val = Device.DlHelper.DorsaLista[VideoInputComponentName, VideoReraiseEventProperty];
            if (val != Int32.MinValue)
            {
                val = (val != 0) ? 0 : 1;
                Device.DlHelper.SetComponentParameter(VideoInputComponentName, VideoReraiseEventProperty, val);
            }

            val = Device.DlHelper.DorsaLista[AudioInputComponentName, AudioReraiseEventProperty];
            if (val == Int32.MinValue) return;

            val = (val != 0) ? 0 : 1;
            Device.DlHelper.SetComponentParameter(AudioInputComponentName, AudioReraiseEventProperty, val);
        }

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
            // Forwards engine state changes to the view only when one is attached.
            if (InputView != null)
                this.InputView.NotifyEngineStateChanged(eventType);
        }
    }
}
