// Stand-in for the vendor's DorsaLista SDK (dlCsharpShell): the enumerations its callers use.
// The callers name one state or event differently from file to file; such names share one value,
// so that the one event the stand-in sends reaches every handler under its own name.
// Names used as labels of one switch keep distinct values.
namespace dlCsharpShell
{
    /// <summary>
    /// State of a branch.
    /// </summary>
    public enum VIT_BRANCH_STATE
    {
        // unknown, not yet initialized
        BS_UNDEFINED = 0,
        VIT_BRANCH_UNKNOWN = BS_UNDEFINED,
        VIT_BRANCH_NONE = BS_UNDEFINED,
        VIT_BRANCH_UNINIT = BS_UNDEFINED,

        // stopped, idle: ready to be started and configured
        BS_STOPPED = 1,
        VIT_BRANCH_STOPPED = BS_STOPPED,
        VIT_BRANCH_STOP = BS_STOPPED,
        VIT_BRANCH_ENABLED = BS_STOPPED,
        VIT_BRANCH_CREATED = BS_STOPPED,
        VIT_BRANCH_IDLE = BS_STOPPED,
        VIT_BRANCH_STATE_STOPPED = BS_STOPPED,
        VIT_BRANCH_FINISHED_GRABBING = BS_STOPPED,
        BRANCH_IDLE = BS_STOPPED,
        VBS_DEACTIVATED = BS_STOPPED,
        VIT_BS_OFF = BS_STOPPED,
        VIT_BS_INITIALIZED = BS_STOPPED,

        // starting
        BS_STARTING = 2,
        VIT_BRANCH_STARTING = BS_STARTING,
        VIT_BRANCH_PREPARING = BS_STARTING,

        // started, running
        BS_STARTED = 3,
        VIT_BRANCH_RUNNING = BS_STARTED,
        VIT_BRANCH_STARTED = BS_STARTED,
        VIT_BRANCH_BUSY = BS_STARTED,
        BRANCH_BUSY_ON = BS_STARTED,
        VBS_ACTIVATED = BS_STARTED,
        VIT_BS_ON = BS_STARTED,
        VIT_BS_CONNECTED = BS_STARTED,

        // pausing
        BS_PAUSING = 4,

        // paused (the channel receives the pause event as EVT_BRANCHGRAB_START, see DL_EVENT_ENUM)
        BS_PAUSED = 5,
        VIT_BRANCH_PAUSED = BS_PAUSED,
        VIT_BRANCH_GRABBING = BS_PAUSED,
        BRANCH_BUSY_PAUSED = BS_PAUSED,
        VBS_FROZEN = BS_PAUSED,

        // resuming
        BS_RESUMING = 6,

        // stopping
        BS_STOPPING = 7,
        VIT_BRANCH_STOPPING = BS_STOPPING,

        // the assembly container is not initialized or the branch does not exist
        BS_INVALID = 8,

        // failed
        BS_FAILED = 9,
        VIT_BRANCH_ERROR = BS_FAILED,
        VIT_BRANCH_EXCEPTION = BS_FAILED,
        VIT_BRANCH_ERROR_RESTART = BS_FAILED,
        VIT_BS_FAILURE = BS_FAILED,
        VIT_BS_STOPPED = BS_FAILED,

        // busy with an action
        VIT_BRANCH_ACTION = 10
    }

    /// <summary>
    /// Identifier of an event sent to the subscribed delegate.
    /// </summary>
    public enum DL_EVENT_ENUM
    {
        // a branch was started; strMsg = branch
        DL_EVENT_BRANCH_STARTED = 1,
        EVT_BRANCHSTATUS_CHANGED = DL_EVENT_BRANCH_STARTED,
        EVENT_BRANCH_STARTED = DL_EVENT_BRANCH_STARTED,
        WM_DL_USER_UNLOCK_START = DL_EVENT_BRANCH_STARTED,
        DL_EVENT_BRANCH_BUSY = DL_EVENT_BRANCH_STARTED,
        DL_EVT_VLC_STARTED = DL_EVENT_BRANCH_STARTED,

        // a branch was stopped; strMsg = branch
        DL_EVENT_BRANCH_STOPPED = 2,
        EVT_BRANCANALYZE_STOP = DL_EVENT_BRANCH_STOPPED,
        EVENT_BRANCH_STOPPED = DL_EVENT_BRANCH_STOPPED,
        WM_DL_USER_LOCK_STOP = DL_EVENT_BRANCH_STOPPED,
        DL_EVT_READY = DL_EVENT_BRANCH_STOPPED,

        // a branch was paused; strMsg = branch
        DL_EVENT_BRANCH_PAUSED = 3,
        EVT_BRANCHGRAB_START = DL_EVENT_BRANCH_PAUSED,

        // a branch was resumed; strMsg = branch
        DL_EVENT_BRANCH_RESUMED = 4,
        EVT_BRANCHGRAB_STOP = DL_EVENT_BRANCH_RESUMED,

        // the signal of a video input changed; stInputState
        DL_EVENTID_VIDEO_INPUT_STATE = 5,
        EVT_VIDEO_INPUT_SIGNAL_CHANGE = DL_EVENTID_VIDEO_INPUT_STATE,
        EVENT_COMPONENT_UPDATE = DL_EVENTID_VIDEO_INPUT_STATE,
        DL_EVENT_INPUT_STATE = DL_EVENTID_VIDEO_INPUT_STATE,
        DL_EVENT_AV_INPUT_CHANGE = DL_EVENTID_VIDEO_INPUT_STATE,
        DL_EVT_VIDEO_INPUT = DL_EVENTID_VIDEO_INPUT_STATE,

        // the signal of an audio input changed; stAudioInputState
        DL_EVENTID_AUDIO_INPUT_STATE = 6,
        EVT_AUDIO_INPUT_DETECT_CHANGE = DL_EVENTID_AUDIO_INPUT_STATE,
        DL_EVENT_AUDIOINPUTCHANGE = DL_EVENTID_AUDIO_INPUT_STATE,
        DL_EVT_AUDIO_INPUT = DL_EVENTID_AUDIO_INPUT_STATE,

        // a component reports a result; strMsg = component, uData[0] != 0 = error (a still image was written)
        DL_EVENTID_ERROR = 7,

        // a streaming component connected; strMsg = component
        DL_EVENT_STREAMING_CONNECTED = 8,
        DL_EVT_STREAM_CONNECTED = DL_EVENT_STREAMING_CONNECTED,

        // a streaming component failed to connect; strMsg = component,
        // uData[0] = seconds to the next attempt, uData[1] != 0 = authorization required
        DL_EVENT_STREAMING_CONNECT_FAILED = 9,
        DL_EVT_STREAM_CONNECTION_FAILURE = DL_EVENT_STREAMING_CONNECT_FAILED,

        // the device status changed
        EVT_VIDEO_DEVICE_STATUS_CHANGED = 10,
        DL_EVENT_READY = EVT_VIDEO_DEVICE_STATUS_CHANGED,
        DL_EVT_DEVICE_READY = EVT_VIDEO_DEVICE_STATUS_CHANGED,
        EVT_AUDIO_DEVICE_STATUS_CHANGED = 11,
        EVT_TIME_DEVICE_STATUS_CHANGED = 12,
        EVT_TRIGGER_DEVICE_STATUS_CHANGED = 13,
        DL_EVENT_NOT_READY = 14,
        DL_EVENT_DEVICE_STOPPED = 15,
        DL_EVENT_DEVICE_ERROR = 16,

        // branch transitions and failures
        DL_EVENT_BRANCH_IDLE = 20,
        DL_EVENT_BRANCH_ERROR = 21,
        DL_EVT_FAILED = DL_EVENT_BRANCH_ERROR,
        EVT_BRANCANALYZE_FAILED = DL_EVENT_BRANCH_ERROR,
        DL_EVENT_BRANCH_STARTING = 22,
        DL_EVENT_BRANCH_STOPPING = 23,
        DL_EVENT_BRANCH_PAUSING = 24,
        DL_EVENT_BRANCH_RESUMING = 25,
        DL_EVENT_BRANCH_FRAME_MISSED = 26,
        DL_EVENT_DEVICE_BRANCH_STATE_CHANGE = 27,
        DL_EVENT_DEVICE_BRANCH_PREPARING = 28,
        DL_EVENT_DEVICE_BRANCH_RUNNING = 29,
        DL_EVENT_DEVICE_BRANCH_STOPPING = 30,
        EVT_BRANCANALYZE_START = 31,
        EVT_BRANCANALYZE_FINISHED = 32,
        EVT_BRANCHGRAB_FAILED = 33,
        EVT_BRANCHGRAB_FINISHED = 34,
        DL_EVT_RESET = 35,
        DL_EVT_WAIT_FOR_HARDWARE = 36,
        DL_EVT_VLC_AWAITING_INPUT = 37,
        DL_EVT_VLC_EXIT_OK = 38,
        DL_EVT_VLC_EXIT_ERROR = 39,
        DL_EVT_VLC_EXIT_MEDIA_LOST = 40,
        DL_EVT_STREAM_ENCODE_FRAMES = 41,

        // system events
        DL_EVENT_ASSEMBLY_ADD = 50,
        DL_EVENT_ASSEMBLY_REMOVE = 51,
        DL_EVENT_SYSTEM_OVERTEMP = 52,
        DL_EVENT_SYSTEM_NORMALTEMP = 53,
        DL_EVENT_SYSTEM_BOARDOVERVOLTAGE = 54,
        DL_EVENT_SYSTEM_BOARDINTERFACEOVERCURRENT = 55,
        DL_EVENT_SYSTEM_BOARDBUSURENTUNDERVOLTAGE = 56,
        DL_EVENT_SYSTEM_BOARDBUSURENTOVERVOLTAGE = 57,
        DL_EVENT_SYSTEM_BOARDVOLTAGEUNDERVOLTAGE = 58,
        DL_EVENT_SYSTEM_BOARDVOLTAGEOVERVOLTAGE = 59,
        DL_EVENT_SYSTEM_BOARDOUTPUTDIGITALOVERCURRENT = 60,
        DL_EVENT_SYSTEM_BOARDOUTPUTANALOGOVERCURRENT = 61,
        DL_EVENT_SYSTEM_BOARDSVIDVOLTAGECHANGE = 62,
        DL_EVENT_SYSTEM_BOARDSVIDVOLTAGECOMPLETE = 63
    }

    /// <summary>
    /// Status of a device, the value of the device component's status parameter.
    /// </summary>
    public enum DL_DEVICE_STATUS
    {
        DEV_UNDEFINED = -1,
        DL_DEVICE_STATUS_NONE = 0,
        DL_DEV_OFF = DL_DEVICE_STATUS_NONE,
        DL_DEVICE_STATUS_READY = 1,
        DL_DEVICE_STATUS_RUNNING = DL_DEVICE_STATUS_READY,
        DL_DEV_READY = DL_DEVICE_STATUS_READY,
        DL_DEVICE_STATUS_TRANSIT = 2,
        DL_DEV_TRANSITION = DL_DEVICE_STATUS_TRANSIT,
        DL_DEVICE_STATUS_ERROR = 3,
        DL_DEV_ERROR = DL_DEVICE_STATUS_ERROR,
        DL_DEVICE_STATUS_NOMEM = 4,
        DL_DEV_ERR_MEM = DL_DEVICE_STATUS_NOMEM,
        DL_DEVICE_STATUS_END = 5,
        DL_DEV_END = DL_DEVICE_STATUS_END,
        DL_DEVICE_STATUS_ERRORMASK = 8,
        DL_DEV_ERR_MASK = DL_DEVICE_STATUS_ERRORMASK
    }

    /// <summary>
    /// Control codes posted to a branch.
    /// </summary>
    public enum VIT_CONTROL_CODE
    {
        VIT_CONTROL_START = 1,
        VIT_CONTROL_CODE_START_SWITCH = VIT_CONTROL_START,
        VIT_CONTROL_STOP = 2,
        VIT_CONTROL_CODE_START_PASS = VIT_CONTROL_STOP,
        VIT_CONTROL_PAUSE = 3,
        VIT_CONTROL_CODE_START_HOLD = VIT_CONTROL_PAUSE,
        VIT_CONTROL_RESUME = 4,
        VIT_CONTROL_CODE_STOP_HOLD = VIT_CONTROL_RESUME,
        // split: a file writer of the branch goes on in a new file
        VIT_CONTROL_CODE_COMMAND2 = 5
    }

    /// <summary>
    /// Result of an SDK call.
    /// </summary>
    public enum DLRESULT
    {
        DlSuccess = 0,
        DlDone = 1,
        DlWarning = 2,
        DlError = 3,
        DlNotImpl = 4,
        DlNoInterface = 5,
        DlTimeOut = 6,
        DlUnknown = 7
    }

    /// <summary>
    /// Type of a component parameter.
    /// </summary>
    public enum DL_COMPONENT_PARAMETER_TYPE
    {
        DL_COMPONENT_PARAMETER_TYPE_INT = 0,
        DL_COMPONENT_PARAMETER_TYPE_TEXT = 1,
        DL_COMPONENT_PARAMETER_TYPE_ENUM = 2
    }

    /// <summary>
    /// Signal state of a video input, as a number.
    /// </summary>
    public enum DL_VIDEO_SIGNAL_STATE
    {
        DL_VIDEO_SIGNAL_STATE_CABLE_CONNECTED = 2
    }

    /// <summary>
    /// Signal states of a video input (INPUT_STATE.eState), as numbers.
    /// </summary>
    public static class INPUT_SIGNAL_STATE
    {
        public const uint INPUT_SIGNAL_FOUND = 2;
        public const uint INPUT_SIGNAL_FOUND_STABLE = 4;
    }
}
