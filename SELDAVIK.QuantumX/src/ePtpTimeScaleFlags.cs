/*
 * Combinable PTP time properties. The zero member, none, is hidden from property grids.
 */
namespace SELDAVIK.QuantumX
{
    using System;
    using System.ComponentModel;

    [Flags]
    public enum ePtpTimeScaleFlags : uint
    {
        [Browsable(false)]
        none = 0x00000000,
        /// <summary>
        /// Each property is one bit, so a value of 0x0C means currentUtcOffsetValid and
        /// ptpTimescale together.
        /// </summary>
        leap61 = 0x00000001,
        leap59 = 0x00000002,
        currentUtcOffsetValid = 0x00000004,
        ptpTimescale = 0x00000008,
        timeTraceable = 0x00000010,
        frequencyTraceable = 0x00000020,
    }
}
