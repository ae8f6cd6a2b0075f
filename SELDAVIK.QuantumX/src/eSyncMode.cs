namespace SELDAVIK.QuantumX 
{
    using SELDAVIK.DeviceComponents;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Defines type of iteration to sync over network.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eSyncMode>))]
    public enum eSyncMode
    {
        /// <summary>
        /// Unknown is -1 and hidden from browsing, so a value that has not been read yet stays
        /// apart from the valid modes 0 to 3.
        /// </summary>
        [Browsable(false)]
        Unknown = -1,
        Leader = 0,
        Follower = 1,
        Single = 2,
        NotUsed = 3,

        /// <summary>
        /// Master and Slave reuse the values 0 and 1, so they are aliases of Leader and Follower,
        /// and parsing either name gives the same value.
        /// </summary>
        [Obsolete("Please use Leader from now on in the spirit of anti-discrimination.")]
        Master = 0,
        [Obsolete("Please use Follower from now on in the spirit of anti-discrimination.")]
        Slave = 1,
    }
}
