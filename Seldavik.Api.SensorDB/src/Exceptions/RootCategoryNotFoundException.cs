using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when the root category is not found in the database.
    /// </summary>
    [Serializable]
    public class RootCategoryNotFoundException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RootCategoryNotFoundException"/> class.
        /// </summary>
        public RootCategoryNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RootCategoryNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public RootCategoryNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RootCategoryNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public RootCategoryNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
