/*
 * Turns results of engine calls into exceptions. Negative or unlisted codes raise
 * ArgumentOutOfRangeException, each failure code raises its own exception type, and success, done
 * and warning pass silently. Error texts reach the UI through NotifyAboutError and the static
 * WriteErrorMessage event.
 */
using System;
using System.Runtime.Serialization;
using dlCsharpShell;

namespace SampleAppCommon
{
    public static class DlError
    {
        /// <summary>
        /// A static event: subscribers stay referenced for the life of the process unless they
        /// unsubscribe.
        /// </summary>
        public static event ErrorMessageEventHandler WriteErrorMessage;
        public static void ThrowExceptionForDlResult(int DlResult)
        {
            // Checked before the cast so a negative value never reaches the switch.
            if (DlResult < 0) throw new ArgumentOutOfRangeException("DlResult", @"Parameter is negative.");

            switch ((DLRESULT)DlResult)
            {
                case DLRESULT.DlError: throw new DlErrorException(@"DLRESULT = DLERROR. One or more errors occur. The call should not be trusted.");
                case DLRESULT.DlNotImpl: throw new DlNotImplException(@"DLRESULT = DLNOTIMPL. The called function is empty. Nothing happened.");
                case DLRESULT.DlNoInterface: throw new DlNoInterfaceException(@"DLRESULT = DLNOINTERFACE. The requested interface is not available.");
                case DLRESULT.DlTimeOut: throw new DlTimeoutException(@"DLRESULT = DLTIMEOUT. The functions exits after a timeout.");
                case DLRESULT.DlUnknown: throw new DlUnknownException(@"DLRESULT = DLUNKNOWN. DLRESULT variables can be initialized with this value.");
                case DLRESULT.DlSuccess:
                case DLRESULT.DlDone:
                // A warning counts as success and raises nothing.
                case DLRESULT.DlWarning: break;
                default: throw new ArgumentOutOfRangeException("DlResult", @"The parameter has unknow value.");
            }
        }
        public static void ThrowExceptionForBoolResult(bool result)
        {
            // A false result raises the same exception type and message as the DlError code.
            if (!result) throw new DlErrorException(@"DLRESULT = DLERROR. One or more errors occur. The call should not be trusted.");
        }

        public static void NotifyAboutError(string message)
        {
            // With no subscriber, the message is dropped silently.
            if (WriteErrorMessage != null) WriteErrorMessage(message);
        }
    }

    [Serializable]
    public class DlErrorException : Exception
    {
        public DlErrorException()
        {}

        public DlErrorException(string message)
            : base(message)
        {}

        public DlErrorException(string message, Exception innerException)
            : base(message, innerException)
        {}

        /// <summary>
        /// The serialization constructor lets the exception be rebuilt from SerializationInfo,
        /// which matches the Serializable attribute.
        /// </summary>
        public DlErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
