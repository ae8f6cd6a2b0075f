using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when a sensor has not any scaling assigned.
    /// </summary>
    [Serializable]
    public class ScalingNotAssignedException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotAssignedException"/> class.
        /// </summary>
        public ScalingNotAssignedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotAssignedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public ScalingNotAssignedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingNotAssignedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public ScalingNotAssignedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
