/*
 * Exception type distinguished only by its class; it derives from CommonAPIException and forwards
 * an optional message and inner exception through its constructors without adding data.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DeviceNotConnectedException : CommonAPIException
    {
        public DeviceNotConnectedException()
        {
        }

        public DeviceNotConnectedException(string message)
            : base(message)
        {
        }

        public DeviceNotConnectedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
