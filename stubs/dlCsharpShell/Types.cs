// Stand-in for the vendor's DorsaLista SDK (dlCsharpShell): the data types its callers use.
using System.Collections.Generic;

namespace dlCsharpShell
{
    /// <summary>
    /// Callback that receives the events of a DorsaLista instance.
    /// </summary>
    public delegate void EventProcessingDelegate(DL_EVENT_MNG pEvent);

    /// <summary>
    /// State of a video input.
    /// </summary>
    public struct INPUT_STATE
    {
        public uint eUniqueId;
        public uint eVideoInput;
        public uint eState;
        public uint ulWidth;
        public uint ulHeight;
        public uint ulFrameRate;
        public uint ulIsInterlaced;
    }

    /// <summary>
    /// State of an audio input.
    /// </summary>
    public struct AUDIO_INPUT_STATE
    {
        public uint eUniqueId;
        public uint eAudioInput;
        public uint eState;
        public uint eFormatType;
        public uint ulSampleRate;
    }

    /// <summary>
    /// An event sent to the subscribed delegate.
    /// </summary>
    public struct DL_EVENT_MNG
    {
        public DL_EVENT_ENUM uEventId;
        public string strMsg;
        public INPUT_STATE stInputState;
        public AUDIO_INPUT_STATE stAudioInputState;
        public uint[] uData;
    }

    /// <summary>
    /// A control command posted to a branch.
    /// </summary>
    public struct DL_CONTROL_COMMAND_MNG
    {
        public string strBranch;
        public int lControlCode;
        public int lReturnParameter;
    }

    /// <summary>
    /// Description of a component parameter.
    /// </summary>
    public class ParamInfo
    {
        public string strParameterName;
        public int ParameterType;
        public List<string> Enumerators = new List<string>();
    }
}
