/*
 * Exception type identified only by its class; it derives from CommonAPIException, and each
 * constructor forwards an optional message and inner exception to it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class UnknownFilterException : CommonAPIException
    {
        public UnknownFilterException()
        {
        }

        public UnknownFilterException(string message)
            : base(message)
        {
        }

        public UnknownFilterException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
