/*
 * Marker exception derived from CommonAPIException, with no state of its own; callers tell it
 * apart only by type, since its constructors just forward message and inner exception.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DaqAlreadyStartedException : CommonAPIException
    {
        public DaqAlreadyStartedException()
        {
        }

        public DaqAlreadyStartedException(string message)
            : base(message)
        {
        }

        public DaqAlreadyStartedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
