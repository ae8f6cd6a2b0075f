using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when the format of DBC file is invalid.
    /// </summary>
    [Serializable]
    public class InvalidCANFileFormatException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCANFileFormatException"/> class.
        /// </summary>
        public InvalidCANFileFormatException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCANFileFormatException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public InvalidCANFileFormatException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCANFileFormatException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public InvalidCANFileFormatException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
