/*
 * Exception subtype of CommonAPIException with no data of its own; the constructors forward any
 * message and inner exception, so the base catch also handles it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    public class UpdateFirmwareException : CommonAPIException
    {
        public UpdateFirmwareException()
        {
        }

        public UpdateFirmwareException(string message)
            : base(message)
        {
        }

        public UpdateFirmwareException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
