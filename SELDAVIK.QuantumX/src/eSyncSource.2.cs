namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// Source for module sync signal.
    /// </summary>
    public enum eSyncSource
    {
        /// <summary>
        /// Internal sync signal
        /// </summary>
        Internal = 0,
        /// <summary>
        /// Sync signal received through firewire socket at the back.
        /// </summary>
        FireWireBack = 1,
        /// <summary>
        /// Not used for this module family
        /// </summary>
        FireWireFront = 2,
        /// <summary>
        /// Sync signal provided by NTP protocol
        /// </summary>
        NTP = 3,
        /// <summary>
        /// Sync signal provided by PTP protocol
        /// </summary>
        PTP = 4,
        /// <summary>
        /// Sync signal provided by IRIG sensor
        /// </summary>
        IRIG = 5,
        /// <summary>
        /// Not used for this module family
        /// </summary>
        EtherCAT = 6,
    }
}
