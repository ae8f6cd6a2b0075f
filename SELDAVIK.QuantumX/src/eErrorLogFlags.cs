/*
 * Bit flags that choose which error areas the obsolete logging system records. Areas combine with
 * bitwise OR, for example ERRLVL_COM | ERRLVL_DAQ gives 0x22.
 */
namespace SELDAVIK.QuantumX
{
    using System;

    [Flags]
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eErrorLogFlags : uint
    {
        ERRLVL_DEBUG    = 0x00000001,
        ERRLVL_COM      = 0x00000002,
        ERRLVL_SRV      = 0x00000004,
        ERRLVL_MTHD     = 0x00000008,
        ERRLVL_HAL      = 0x00000010,
        ERRLVL_DAQ      = 0x00000020,
        ERRLVL_PAR      = 0x00000040,
        ERRLVL_CTRL     = 0x00000080,
        ERRLVL_MEAS     = 0x00000100,
        ERRLVL_MEM      = 0x00000200,
        ERRLVL_TEDS     = 0x00000400,
        /// <summary>
        /// ERRLVL_ALL sets all 32 bits, which covers the eleven named areas and any unnamed bits.
        /// </summary>
        ERRLVL_ALL      = 0xffffffff
    };
}
