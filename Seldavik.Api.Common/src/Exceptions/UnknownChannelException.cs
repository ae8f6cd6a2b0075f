/*
 * Plain exception derived from CommonAPIException with no members of its own; each constructor
 * passes an optional message and inner exception straight through.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class UnknownChannelException : CommonAPIException
    {
        public UnknownChannelException()
        {
        }

        public UnknownChannelException(string message)
            : base(message)
        {
        }

        public UnknownChannelException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
