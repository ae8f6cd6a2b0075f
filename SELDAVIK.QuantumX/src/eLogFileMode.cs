/*
 * Output mode choices for the obsolete logging system, with fixed values 0 to 2.
 */
namespace SELDAVIK.QuantumX
{
    using System;

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eLogFileMode
    {
        Console = 0,
        Ascii = 1,
        LogViewer = 2,
    }
}
