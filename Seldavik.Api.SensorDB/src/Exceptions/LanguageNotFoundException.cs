using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when a user wants to add a translation with a not existing language.
    /// </summary>
    [Serializable]
    public class LanguageNotFoundException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageNotFoundException"/> class.
        /// </summary>
        public LanguageNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public LanguageNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public LanguageNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
