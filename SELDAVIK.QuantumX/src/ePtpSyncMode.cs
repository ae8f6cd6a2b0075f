/*
 * PTP sync role of a device, shown through a localized type converter. UNKNOWN is -1 and is hidden
 * from property grids.
 */
namespace SELDAVIK.QuantumX 
{
    using SELDAVIK.DeviceComponents;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [TypeConverter(typeof(LocalizedEnumConverter<ePtpSyncMode>))]
    public enum ePtpSyncMode
    {
        [Browsable(false)]
        UNKNOWN = -1,
        FOLLOWER = 0,
        LEADER = 1,

        /// <summary>
        /// SLAVE and MASTER reuse the values 0 and 1, so they are aliases, and ToString on such a
        /// value may return either name.
        /// </summary>
        [Obsolete("Please use FOLLOWER from now on, in the spirit of anti-discrimination.")]
        SLAVE = 0,
        [Obsolete("Please use LEADER from now on, in the spirit of anti-discrimination.")]
        MASTER = 1,
    }
}
