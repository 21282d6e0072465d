using System;
using System.IO;

namespace TraceClient
{
    /// <summary>
    /// Writes the trace messages of the application with their time and level to the console
    /// and to the log file SampleApp.log beside the program.
    /// </summary>
    public static class TraceHelper
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Gets the writer of the log file, null until the client is initialized or the first message is written.
        /// </summary>
        public static TextWriter TraceClient { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether to save the messages to a file when no trace server is found.
        /// The messages always go to the log file.
        /// </summary>
        public static bool SaveToFileIfNoBaicalServerDetected { get; set; }

        /// <summary>
        /// Gets the path of the log file.
        /// </summary>
        private static string LogFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleApp.log"); }
        }

        /// <summary>
        /// Opens the log file.
        /// </summary>
        /// <param name="options">Options of the trace client</param>
        /// <param name="name">Name of the trace channel</param>
        public static void InitP7Client(string options, string name)
        {
            lock (sync)
            {
                // Only the first call opens the file, and the options and name are not used. The
                // file is opened for appending, and AutoFlush puts each line on disk without
                // waiting for Dispose.
                if (TraceClient == null)
                    TraceClient = new StreamWriter(LogFileName, true) { AutoFlush = true };
            }
        }

        /// <summary>
        /// Closes the log file.
        /// </summary>
        public static void UnInitP7Client()
        {
            lock (sync)
            {
                if (TraceClient != null)
                    TraceClient.Dispose();
                // Reset to null so that the next Write reopens the file instead of writing to a
                // disposed writer.
                TraceClient = null;
            }
        }

        /// <summary>
        /// Writes a message with its time and level.
        /// </summary>
        public static void Write(TraceInfoLevel level, string message)
        {
            // The time is taken before the lock, so under contention the lines in the file can be
            // out of timestamp order.
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
            lock (sync)
            {
                Console.WriteLine(line);
                // The lock is re-entrant for the same thread, so opening the file from inside it
                // does not deadlock. Writing after UnInitP7Client reopens the file.
                if (TraceClient == null)
                    InitP7Client("", "");
                TraceClient.WriteLine(line);
            }
        }

        public static void Trace(string message)
        {
            Write(TraceInfoLevel.TRACE, message);
        }

        public static void Info(string message)
        {
            Write(TraceInfoLevel.INFO, message);
        }

        public static void Warning(string message)
        {
            Write(TraceInfoLevel.WARNING, message);
        }

        public static void Error(string message)
        {
            Write(TraceInfoLevel.ERROR, message);
        }

        public static void Critical(string message)
        {
            Write(TraceInfoLevel.CRITICAL, message);
        }
    }
}
