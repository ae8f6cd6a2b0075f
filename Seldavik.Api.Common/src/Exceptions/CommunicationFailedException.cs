/*
 * Exception type with no data beyond a message and inner exception; each constructor forwards
 * straight to CommonAPIException, so a catch on that base handles it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class CommunicationFailedException : CommonAPIException
    {
        public CommunicationFailedException()
        {
        }

        public CommunicationFailedException(string message)
            : base(message)
        {
        }

        public CommunicationFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
