/*
 * Bit flags that choose which communication log sources are recorded by the obsolete logging
 * system. Each named source is a single bit, so sources combine with bitwise OR.
 */
namespace SELDAVIK.QuantumX
{
    using System;

    /// <summary>
    /// Because of Flags, combined values are legal, for example COMSRC_IPSOCKET | COMSRC_CONN_IN
    /// gives 0x30, and formatting such a value lists both names.
    /// </summary>
    [Flags]
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eComLogFlags : uint
    {
        COMSRC_INFO         = 0x00000001,
        COMSRC_LOWLVL_IN    = 0x00000002,
        COMSRC_LOWLVL_OUT   = 0x00000004,
        COMSRC_1394_DEV     = 0x00000008,
        COMSRC_IPSOCKET     = 0x00000010,
        COMSRC_CONN_IN      = 0x00000020,
        COMSRC_CONN_OUT     = 0x00000040,
        COMSRC_ADR_RES      = 0x00000080,
        COMSRC_ROUTERTRANS  = 0x00000100,
        COMSRC_RESPTRANS    = 0x00000200,
        COMSRC_REQTRANS     = 0x00000400,
        COMSRC_SERVICE      = 0x00000800,
        COMSRC_SRVDATA_OUT_XML  = 0x00001000,
        COMSRC_SRVDATA_IN_XML   = 0x00002000,
        COMSRC_SRVDATA_IN_MVAL  = 0x00004000,
        COMSRC_SRVDATA_OUT_MVAL = 0x00008000,
        /// <summary>
        /// COMSRC_ALL sets all 32 bits, so it covers the sixteen named sources and also the upper
        /// bits that no member names.
        /// </summary>
        COMSRC_ALL          = 0xffffffff
    };
}
