// Stand-in for the vendor's LiveWire SDK (LiveWireLib): the enums, the event-log entry and the interfaces
// that LightApp uses, with the members it calls. The names of the states the device reports are the
// stand-in's own; the one for "no camera" contains NONE, as the program looks for it.
using System;

namespace LiveWireLib
{
    /// <summary>
    /// State of a branch.
    /// </summary>
    public enum VIT_BRANCH_STATE
    {
        VIT_BRANCH_IDLE,
        VIT_BRANCH_RUNNING,
        VIT_BRANCH_PAUSED,
        /// <summary>The branch is not in the profile.</summary>
        VBS_BAD
    }

    /// <summary>
    /// Status of the device or of its DSP.
    /// </summary>
    public enum VIT_DEVICE_STATUS
    {
        VIT_DEVICE_NOT_READY,
        VIT_DEVICE_READY,
        VIT_DEVICE_ERROR
    }

    /// <summary>
    /// Signal detected on a camera input.
    /// </summary>
    public enum VIT_DETECTED_DVI_INPUT
    {
        VIT_INPUT_NONE,
        VIT_INPUT_480I,
        VIT_INPUT_576I,
        VIT_INPUT_720P,
        VIT_INPUT_1080I,
        VIT_INPUT_1080P
    }

    /// <summary>
    /// One entry of the event log: its type, its code and its text (UTF-16, zero-terminated).
    /// </summary>
    public struct VIT_EVENT_LOG_ENTRY
    {
        public int lType;
        public int hrHresult;
        public ushort[] wcText;
    }

    /// <summary>
    /// Hears the event log: what the library does (lType 0) and the device's events (lType 6).
    /// </summary>
    public interface IEventLogNotifyRemote
    {
        void Notify(ref VIT_EVENT_LOG_ENTRY vitEntry);
    }

    /// <summary>
    /// Hears that a capture or a grab is done, with the value given when it was started.
    /// </summary>
    public interface IBaseSubscriber
    {
        void Notify(int value);
    }

    /// <summary>
    /// Draws bitmaps on an OSD layer.
    /// </summary>
    public interface IOsdControlRemote
    {
        /// <summary>Clears what was drawn.</summary>
        void Reset();

        /// <summary>Shows what was drawn.</summary>
        void Update();

        /// <summary>Draws 32-bit BGRA pixels, rows from the bottom up, at x, y.</summary>
        void DrawRgbA(int width, int height, Array data, int x, int y);
    }
}
