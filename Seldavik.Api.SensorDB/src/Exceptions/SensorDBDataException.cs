using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when <see cref="SensorDB"/> fails to validate an instance with <see cref="System.ComponentModel.DataAnnotations"/>.
    /// </summary>
    [Serializable]
    public class SensorDBDataException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBDataException"/> class.
        /// </summary>
        public SensorDBDataException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBDataException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public SensorDBDataException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDBDataException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public SensorDBDataException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
