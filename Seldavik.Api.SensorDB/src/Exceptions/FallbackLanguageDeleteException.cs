using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to delete the fall back language.
    /// </summary>
    [Serializable]
    public class FallbackLanguageDeleteException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FallbackLanguageDeleteException"/> class.
        /// </summary>
        public FallbackLanguageDeleteException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FallbackLanguageDeleteException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public FallbackLanguageDeleteException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FallbackLanguageDeleteException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public FallbackLanguageDeleteException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
