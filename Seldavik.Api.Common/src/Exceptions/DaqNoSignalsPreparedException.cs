/*
 * Derives from CommonAPIException without extra fields; its meaning comes from the type alone, and
 * each constructor simply forwards an optional message and inner exception to the base.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DaqNoSignalsPreparedException : CommonAPIException
    {
        public DaqNoSignalsPreparedException()
        {
        }

        public DaqNoSignalsPreparedException(string message)
            : base(message)
        {
        }

        public DaqNoSignalsPreparedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
