using System;

namespace Seldavik.Api.SensorDB.Exceptions
{
    /// <summary>
    /// This exceptions is thrown when a user try to add a descriptor with a too long description.
    /// </summary>
    [Serializable]
    public class AttachmentToLargeException : SensorDBException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentToLargeException"/> class.
        /// </summary>
        public AttachmentToLargeException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentToLargeException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public AttachmentToLargeException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentToLargeException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="inner">The inner exception.</param>
        public AttachmentToLargeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
