using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when the client application tries to save a sensor with a <see cref="Seldavik.Api.SensorDB.Entities.Scalings.Scaling"/>
    /// instance of class that this driver version does not support.
    /// </summary>
    [Serializable]
    public class SensorNotSupportedException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SensorNotSupportedException"/> class.
        /// </summary>
        public SensorNotSupportedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public SensorNotSupportedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public SensorNotSupportedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
