using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Enum defines the used scaling type
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE91173B00")]
    public enum eScalingType
    {
        /// <summary>
        /// No scaling
        /// </summary>
        None = 0,

        /// <summary>
        /// Gain
        /// </summary>
        Gain = 1,

        /// <summary>
        /// LinTable
        /// </summary>
        LinTable = 2,

        /// <summary>
        /// Polynomial
        /// </summary>
        Polynomial = 3,

        /// <summary>
        /// Straingage
        /// </summary>
        Straingage = 4,

        /// <summary>
        /// ZeroSpan
        /// </summary>
        ZeroSpan = 5,
    }
}
