namespace SELDAVIK.QuantumX 
{
    using SELDAVIK.DeviceComponents;

    /// <summary>
    /// Values are explicit: 0 to 4 are usable in configuration and 5 and 6 serve as information
    /// only, so adding a member must not reuse these numbers.
    /// </summary>
    public enum eSyncSource
    {
        #region Local enums
        /// <summary>
        /// Internal is 0, so a default-initialized value selects the internal source.
        /// </summary>
        Internal = 0,

        /// <summary>
        /// Used in the slave device to define which firewire link (back or head) is the master source.
        /// </summary>
        FireWireBack = 1,

        /// <summary>
        /// Used in the slave device to define which firewire link (back or head) is the master source.
        /// </summary>
        FireWireFront = 2,

        /// <summary>
        /// Used in the slave device and in master configuration.
        /// </summary>
        NTP = 3,

        /// <summary>
        /// Used in the slave and in master configuration.
        /// </summary>
        PTP = 4,
        #endregion

        #region Remote enums
        /// <summary>
        /// Used as info remote enum for further information (not used in master and slave configuration).
        /// </summary>
        IRIG = 5,

        /// <summary>
        /// Used as info remote enum for further information (not used in master and slave configuration).
        /// </summary>
        EtherCAT = 6,
        #endregion
    }
}
