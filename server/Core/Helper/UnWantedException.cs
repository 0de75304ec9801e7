using System;

namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// An exception caught by the service, with the time it was caught and, once matched, the kind
    /// of serious error it is.
    /// </summary>
    public class UnWantedException
    {
        public Exception CatchedException { get; set; }
        public DateTime CatchedDate { get; set; }
        public UnWantedExceptionType UnWantedExceptionType { get; set; }
    }

    /// <summary>
    /// A kind of serious error: an exception type, or a fragment of its message.
    /// </summary>
    public class UnWantedExceptionType
    {
        public string Message { get; set; }
        public Type ExceptionType { get; set; }
    }
}
