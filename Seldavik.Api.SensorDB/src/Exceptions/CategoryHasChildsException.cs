using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt is made to delete a category that category has child categories.
    /// </summary>
    [Serializable]
    public class CategoryHasChildsException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryHasChildsException"/> class.
        /// </summary>
        public CategoryHasChildsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryHasChildsException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public CategoryHasChildsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryHasChildsException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public CategoryHasChildsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
