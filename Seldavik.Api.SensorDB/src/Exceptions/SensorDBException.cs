using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// Base class of all exceptions of this class library.
    /// </summary>
    [Serializable]
    public abstract class SensorDBException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBException"/> class.
        /// </summary>
        public SensorDBException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public SensorDBException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public SensorDBException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
