using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Set bit masks for enum of signal conditioning
    /// </summary>
    [Flags, ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE91173B01")]
    public enum eSignalConditioningUsage
    {
        /// <summary>
        /// No enables
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Lowpass filter enabled
        /// </summary>
        LowPassFilter = 0x01,

        /// <summary>
        /// Highpass filter enabled
        /// </summary>
        HighPassFilter = 0x02,

        /// <summary>
        /// ZeroCompensation enabled
        /// </summary>
        ZeroCompensation = 0x04,

        /// <summary>
        /// TaraCompensation enabled
        /// </summary>
        TaraCompensation = 0x08,
    }
}
