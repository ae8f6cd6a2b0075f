using System;

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Status codes received from the device in the response.
    /// </summary>
    [Flags]
    public enum MgcDeviceStatus
    {
        /// <summary>
        /// (NO_ERROR)
        /// </summary>
        NoError = 0,

        /// <summary>
        /// (ERRCOOD_DEVICE_DEPENDENT_ERROR)
        /// </summary>
        DeviceDependentError = 8,

        /// <summary>
        /// (ERRCOOD_PARAMETER_DEFECTIVE)
        /// </summary>
        ParameterDefective = 16,

        /// <summary>
        /// (ERRCOOD_UNKNOWN_COMMAND)
        /// </summary>
        UnknownCommand = 32
    }
}
