/*
 * Marker exception with no extra state; each constructor forwards an optional message and inner
 * exception to CommonAPIException, which a single catch can use for all API exceptions.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class FamilyNameNotSetException : CommonAPIException
    {
        public FamilyNameNotSetException()
        {
        }

        public FamilyNameNotSetException(string message)
            : base(message)
        {
        }

        public FamilyNameNotSetException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
