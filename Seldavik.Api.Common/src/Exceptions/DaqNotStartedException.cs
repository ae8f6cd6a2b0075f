/*
 * Marker exception under CommonAPIException; it holds no state, and its constructors only pass
 * through an optional message and inner exception to the base class.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DaqNotStartedException : CommonAPIException
    {
        public DaqNotStartedException()
        {
        }

        public DaqNotStartedException(string message)
            : base(message)
        {
        }

        public DaqNotStartedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
