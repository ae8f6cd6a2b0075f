/*
 * Derives from CommonAPIException without adding fields; the constructors only pass an optional
 * message and inner exception to the base so a base catch handles it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class UnknownSignalException : CommonAPIException
    {
        public UnknownSignalException()
        {
        }

        public UnknownSignalException(string message)
            : base(message)
        {
        }

        public UnknownSignalException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
