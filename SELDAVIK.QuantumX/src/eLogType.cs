/*
 * Internal enum that names the three obsolete log kinds, with fixed values 0, 1 and 2.
 */
using System;

namespace SELDAVIK.QuantumX
{
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLogType
    {
        Comlog = 0,
        ErrorLog = 1,
        DebugLog = 2
    }
}
