/*
 * Exception type that adds nothing to CommonAPIException: the three constructors hand an optional
 * message and wrapped inner exception to the base, so catching the base also catches it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DaqNoSignalsAddedException : CommonAPIException
    {
        public DaqNoSignalsAddedException()
        {
        }

        public DaqNoSignalsAddedException(string message)
            : base(message)
        {
        }

        public DaqNoSignalsAddedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
