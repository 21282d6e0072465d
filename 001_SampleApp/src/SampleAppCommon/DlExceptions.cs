/*
 * Defines four exception types, each a plain subclass of Exception that adds no fields or
 * behavior, so callers can tell failure kinds apart by catching the specific type. Each type has
 * the same four constructors, and each constructor passes its arguments straight to the matching
 * base constructor.
 */
using System;
using System.Runtime.Serialization;
using TraceClient;

namespace SampleAppCommon
{
    /// <summary>
    /// The Serializable attribute works with the SerializationInfo constructor below to let
    /// instances be serialized and rebuilt. The base class state is enough because no fields are
    /// added.
    /// </summary>
    [Serializable]
    public class DlNoInterfaceException : Exception
    {
        public DlNoInterfaceException()
        {
        }

        public DlNoInterfaceException(string message)
          : base(message)
        {
        }

        /// <summary>
        /// Keeps the original failure attached as InnerException, so its stack trace survives
        /// rethrowing.
        /// </summary>
        public DlNoInterfaceException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        /// <summary>
        /// The formatter calls this when it rebuilds a serialized instance, so deserialization
        /// fails without it.
        /// </summary>
        public DlNoInterfaceException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

    [Serializable]
    public class DlNotImplException : Exception
    {
        public DlNotImplException()
        {
        }

        public DlNotImplException(string message)
          : base(message)
        {
        }

        public DlNotImplException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        public DlNotImplException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

    [Serializable]
    public class DlTimeoutException : Exception
    {
        public DlTimeoutException()
        {
        }

        public DlTimeoutException(string message)
          : base(message)
        {
        }

        public DlTimeoutException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        public DlTimeoutException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

    [Serializable]
    public class DlUnknownException : Exception
    {
        public DlUnknownException()
        {
        }

        public DlUnknownException(string message)
          : base(message)
        {
        }

        public DlUnknownException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        public DlUnknownException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

}
