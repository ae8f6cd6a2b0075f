namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// Ways a device can acquire data.
    /// </summary>
    public enum DataAcquisitionMode
    {
        /// <summary>
        /// Measuring under control of the user or the API.
        /// </summary>
        UserMode = 0, Api = UserMode,

        /// <summary>
        /// Continuous streaming of the measurement values.
        /// </summary>
        ContinuousMode = 1, Streaming = ContinuousMode,

        /// <summary>
        /// Frames taken on the synchronised trigger of the devices.
        /// </summary>
        FrameScanMode = 2,

        /// <summary>
        /// The device measures on its own, or as a slave of another device.
        /// </summary>
        StandAlone = 3, Slave = 4,

        /// <summary>
        /// Timestamps are ticks relative to the start instead of NTP times.
        /// </summary>
        Relative_Tick = 5,

        /// <summary>
        /// Values read live from the device, or taken offline from recorded data.
        /// </summary>
        Live = 6, Offline = 7
    }
}
