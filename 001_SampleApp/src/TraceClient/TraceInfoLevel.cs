using System.Diagnostics;

namespace TraceClient
{
    /// <summary>
    /// Values represent Trace Information levels
    /// </summary>
    public enum TraceInfoLevel
    {
        /// <summary>
        /// Values rise with severity, so levels can be compared numerically.
        /// </summary>
        TRACE = 0,
        DEBUG = 1,
        INFO = 2,
        WARNING = 3,
        ERROR = 4,
        CRITICAL = 5
    }
}
