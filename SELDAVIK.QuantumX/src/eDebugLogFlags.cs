/*
 * Bit flags that choose which internal debug sources the obsolete logging system records. Flags
 * combine with bitwise OR.
 */
namespace SELDAVIK.QuantumX
{
    using System;

    [Flags]
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eDebugLogFlags : uint
    {
        DBGSRC_MTXS         = 0x00000001,
        DBGSRC_MEMFIXALLOC  = 0x00000002,
        DBGSRC_MEMDYNALLOC  = 0x00000004,
        DBGSRC_STLALLOC     = 0x00000008,
        DBGSRC_CATMANDRV    = 0x00000010,
        DBGSRC_COMMSGHNDLR  = 0x00000020,
        DBGSRC_HAL          = 0x00000040,
        DBGSRC_SYS          = 0x00000080,
        DBGSRC_THREADS      = 0x00000100,
        /// <summary>
        /// DBGSRC_ALL sets all 32 bits, which includes the nine named sources and every unnamed
        /// bit.
        /// </summary>
        DBGSRC_ALL          = 0xffffffff
    };
}
