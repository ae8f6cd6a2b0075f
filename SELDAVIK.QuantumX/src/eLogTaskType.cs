using System;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// The log task that SELDAVIK_XUTIL_ParamLogfile parameterizes (its Type argument). The numbers
    /// follow eLogType: ComPort = Comlog, Error = ErrorLog, Debug = DebugLog.
    /// </summary>
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLogTaskType
    {
        ComPort = 0,
        Error = 1,
        Debug = 2,
    }
}
