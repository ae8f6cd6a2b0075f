/*
 * Exception derived from CommonAPIException that defines no fields or logic; the constructors
 * forward an optional message and an optional wrapped inner exception, and callers distinguish it
 * only by its type.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DeviceFamilyAlreadyExistsException : CommonAPIException
    {
        public DeviceFamilyAlreadyExistsException()
        {
        }

        public DeviceFamilyAlreadyExistsException(string message)
            : base(message)
        {
        }

        public DeviceFamilyAlreadyExistsException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
