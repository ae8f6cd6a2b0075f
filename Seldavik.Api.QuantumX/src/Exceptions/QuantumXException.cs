/*
 * Exception types for this API layer. The abstract base derives from CommonAPIException, so one
 * catch clause covers all of its subclasses, and FrameworkDllException is one concrete subclass.
 * The constructors only pass the message and inner exception to the base.
 */
using System;
using Seldavik.Api.Common.Exceptions;

namespace Seldavik.Api.QuantumX.Exceptions
{
    #region QuantumXException
    
    [Serializable]
    public abstract class QuantumXException : CommonAPIException
    {
        public QuantumXException() { }
        public QuantumXException(string message) : base(message) { }
        public QuantumXException(string message, Exception inner) : base(message, inner) { }
    }
    #endregion

    [Serializable]
    public class FrameworkDllException : QuantumXException
    {
        public FrameworkDllException() { }
        public FrameworkDllException(string message) : base(message) { }
        public FrameworkDllException(string message, Exception inner) : base(message, inner) { }
    }
}
