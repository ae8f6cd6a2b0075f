/*
 * Exception type derived from CommonAPIException that adds no data of its own; each constructor
 * simply forwards an optional message and inner exception, so callers recognise the failure by its
 * type.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class StreamingInitializationFailedException : CommonAPIException
    {
        public StreamingInitializationFailedException()
        {
        }

        public StreamingInitializationFailedException(string message)
            : base(message)
        {
        }

        public StreamingInitializationFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
