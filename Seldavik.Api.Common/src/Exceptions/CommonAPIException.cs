/*
 * Abstract root exception for this API: it cannot be thrown itself, and a single catch on it
 * handles every derived API exception; its constructors only forward a message and inner
 * exception.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public abstract class CommonAPIException : Exception
    {
        #region Constructor
        public CommonAPIException()
        {}

        public CommonAPIException(string message)
            : base(message)
        { }

        public CommonAPIException(string message, Exception inner)
            : base(message, inner)
        { }
        #endregion
    }
}
