using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to move a category within its own category tree. This is not allowed.
    /// </summary>
    [Serializable]
    public class CategoryNotAssignedException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryNotAssignedException"/> class.
        /// </summary>
        public CategoryNotAssignedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryNotAssignedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public CategoryNotAssignedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryNotAssignedException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public CategoryNotAssignedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
