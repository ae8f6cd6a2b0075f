/*
 * Internal choice of whether the obsolete log grows without limit or is restricted.
 */
namespace SELDAVIK.QuantumX
{
    using System;

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLogSizeMode
    {
        Infinity,
        Restricted,
    }
}
