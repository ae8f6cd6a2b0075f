/*
 * Plain exception type derived from CommonAPIException; it adds no members, and its constructors
 * pass any message and inner exception unchanged to the base.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class ConnectionFailedException : CommonAPIException
    {
        public ConnectionFailedException()
        {
        }

        public ConnectionFailedException(string message)
            : base(message)
        {
        }

        public ConnectionFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
