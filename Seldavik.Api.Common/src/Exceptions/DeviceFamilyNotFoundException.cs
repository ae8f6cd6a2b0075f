/*
 * Marker exception type under CommonAPIException: no state of its own, and each constructor simply
 * hands the given message and inner exception to the base so the base catch handles it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class DeviceFamilyNotFoundException : CommonAPIException
    {
        public DeviceFamilyNotFoundException()
        {
        }

        public DeviceFamilyNotFoundException(string message)
            : base(message)
        {
        }

        public DeviceFamilyNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
