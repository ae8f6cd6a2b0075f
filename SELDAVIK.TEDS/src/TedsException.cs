using System;
using System.Runtime.Serialization;

namespace SELDAVIK.TEDS {
    /// <summary>
    /// An exception that represents TEDS errors
    /// </summary>
    [Serializable]
    public class TedsException : ApplicationException {
        #region ## CTORS ##
        /// <summary>
        /// Creates an <see cref="TedsException"/>
        /// </summary>
        public TedsException() { }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with an error code
        /// </summary>
        /// <param name="errorCode">An error code for this exception</param>
        public TedsException(int errorCode) {
            // Constructors that take no error code leave it at 0.
            m_ErrorCode = errorCode;
        }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with a specific message displayed on error
        /// </summary>
        /// <param name="message">The message that is to be displayed on error</param>
        public TedsException(string message) : base(message) {
        }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with a specific message displayed on error and an error code
        /// </summary>
        /// <param name="message">The message that is to be displayed on error</param>
        /// <param name="errorCode">An error code for this exception</param>
        public TedsException(string message, int errorCode) : base(message) {
            m_ErrorCode = errorCode;
        }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with a specific message displayed on error and a specific
        /// <see cref="System.Exception"/>
        /// </summary>
        /// <param name="message">The message that is to be displayed on error</param>
        /// <param name="inner">A specific <see cref="System.Exception"/></param>
        public TedsException(string message, Exception inner) : base(message, inner) {
        }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with a specific message displayed on error, an error code and a 
        /// specific <see cref="System.Exception"/>
        /// </summary>
        /// <param name="message">The message that is to be displayed on error</param>
        /// <param name="errorCode">An error code for this exception</param>
        /// <param name="inner">A specific <see cref="System.Exception"/></param>
        public TedsException(string message, int errorCode, Exception inner) : base(message, inner) {
            m_ErrorCode = errorCode;
        }

        /// <summary>
        /// Creates an <see cref="TedsException"/> with serialization info and context
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        /// <remarks>This constructor is protected for inheriting classes to support serialization</remarks>
        protected TedsException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
        #endregion

        #region ## PROPERTIES ##

        /// <summary>
        /// Gets the error code associated with this exception
        /// </summary>
        public int ErrorCode {
            // Reads 0 when the exception was built without an error code.
            get { return m_ErrorCode; }
        }
        #endregion

        #region ## FIELDS ##
        /// <summary>
        /// Set only by the constructors, so the code cannot change after the exception is created.
        /// </summary>
        private int m_ErrorCode;
        #endregion

    }
}
