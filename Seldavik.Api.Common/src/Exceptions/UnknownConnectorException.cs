/*
 * Marker exception under CommonAPIException; it holds no state, and its constructors forward any
 * message and wrapped inner exception unchanged to the base.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class UnknownConnectorException : CommonAPIException
    {
        public UnknownConnectorException()
        {
        }

        public UnknownConnectorException(string message)
            : base(message)
        {
        }

        public UnknownConnectorException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
