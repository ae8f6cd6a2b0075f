/*
 * Internal identifiers for the obsolete log kinds. They start at 5002 rather than zero and must be
 * kept exactly as written.
 */
using System;

namespace SELDAVIK.QuantumX
{
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLoggingType
    {
        LOGID_COMMUNICATION = 5002,
        LOGID_ERROR = 5003,
        LOGID_DEBUG = 5004,
    }
}
