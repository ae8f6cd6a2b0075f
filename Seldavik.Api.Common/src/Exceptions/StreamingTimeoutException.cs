/*
 * Exception subtype carrying only message and inner exception, both forwarded to
 * CommonAPIException; a catch on that base handles this type as well.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class StreamingTimeoutException : CommonAPIException
    {
        public StreamingTimeoutException()
        {
        }

        public StreamingTimeoutException(string message)
            : base(message)
        {
        }

        public StreamingTimeoutException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
