using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Core.Entities
{
    /// <summary>
    /// An instance of this class wrappes the content and of a call-reply-message
    /// </summary>
    internal class ParametrizationProblem
    {
        /// <summary>
        /// <para> The type of a xml-call-reply-message.</para>
        /// This could be Warning or an Error
        /// </summary>
        [AdditionalValueType(typeof(string))]
        internal enum ProblemType
        {
            /// <summary>
            /// A warning has occurred at a set-call
            /// </summary>
            [AdditionalValue("warning")]
            Warning,

            /// <summary>
            /// An error has occurred at a set-call
            /// </summary>
            [AdditionalValue("error")]
            Error
        }

        /// <summary>
        /// The type of a Problem
        /// </summary>
        internal ProblemType Type { get; set; }

        /// <summary>
        /// The error-number like Error=1070
        /// </summary>
        internal int ErrorCode { get; set; }

        /// <summary>
        /// The complete text like Value adapted to a valid value
        /// </summary>
        internal string Text { get; set; }

        /// <summary>
        /// The value the problem refers to
        /// </summary>
        internal string Value { get; set; }

        /// <summary>
        /// The context in which the problem occured
        /// </summary>
        internal string Context { get; set; }
    }
}
