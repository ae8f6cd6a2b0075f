/*
 * Plain CommonAPIException subtype with no fields; its constructors pass an optional message and
 * an optional wrapped inner exception unchanged to the base class.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class PrepareDaqFailedException : CommonAPIException
    {
        public PrepareDaqFailedException()
        {
        }

        public PrepareDaqFailedException(string message)
            : base(message)
        {
        }

        public PrepareDaqFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
