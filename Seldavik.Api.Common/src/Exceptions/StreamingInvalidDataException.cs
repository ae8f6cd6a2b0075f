/*
 * Marker exception under CommonAPIException; it stores nothing extra, and its constructors hand an
 * optional message and wrapped inner exception directly to the base for standard exception
 * handling.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class StreamingInvalidDataException : CommonAPIException
    {
        public StreamingInvalidDataException()
        {
        }

        public StreamingInvalidDataException(string message)
            : base(message)
        {
        }

        public StreamingInvalidDataException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
