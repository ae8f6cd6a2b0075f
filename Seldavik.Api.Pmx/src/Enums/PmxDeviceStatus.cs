using System;

namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Status bits of the device status query.
    /// </summary>
    [Flags]
    public enum PmxDeviceStatus
    {
        /// <summary>
        /// No status bit set
        /// </summary>
        None = 0,

        /// <summary>
        /// The device is the master of the synchronisation
        /// </summary>
        SyncMaster = 1,

        /// <summary>
        /// The synchronisation messages are faulty
        /// </summary>
        SyncMessageError = 2
    }
}
