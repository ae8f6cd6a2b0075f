/*
 * Exception type under CommonAPIException carrying only the standard message and inner exception;
 * it defines no logic, so handlers identify it by type alone, and a catch on the base class also
 * catches it.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class ParameterizationNotCompletedException : CommonAPIException
    {
        public ParameterizationNotCompletedException()
        {
        }

        public ParameterizationNotCompletedException(string message)
            : base(message)
        {
        }

        public ParameterizationNotCompletedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
