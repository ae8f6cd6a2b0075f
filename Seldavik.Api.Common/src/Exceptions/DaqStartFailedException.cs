/*
 * Exception type carrying only the standard message and inner exception, both forwarded to
 * CommonAPIException, so a handler for that base also receives this type.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DaqStartFailedException : CommonAPIException
    {
        public DaqStartFailedException()
        {
        }

        public DaqStartFailedException(string message)
            : base(message)
        {
        }

        public DaqStartFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
