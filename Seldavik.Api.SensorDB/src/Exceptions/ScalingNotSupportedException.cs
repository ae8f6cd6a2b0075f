using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when the client application tries to save a scaling with a not supported <see cref="Seldavik.Api.SensorDB.Enums.ScalingType"/>. 
    /// <para>This exception is thrown when the client
    /// application update a scaling with an instance that is not the scaling for the sensor in the database.
    /// Due to database schema it is not possible to change the scaling type of a sensor (ONE_POINT, TWO_POINT, DATASET2, DATASET4, ...).
    /// </para>
    /// </summary>
    [Serializable]
    public class ScalingNotSupportedException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotSupportedException"/> class.
        /// </summary>
        public ScalingNotSupportedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public ScalingNotSupportedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public ScalingNotSupportedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
