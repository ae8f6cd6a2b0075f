namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// How a channel uses the TEDS of its sensor.
    /// </summary>
    public enum TedsUsageMode
    {
        /// <summary>
        /// The channel has no TEDS.
        /// </summary>
        NotSupported = -1,

        /// <summary>
        /// The TEDS is ignored.
        /// </summary>
        Off = 0, NoTeds = Off,

        /// <summary>
        /// The TEDS is used if one is connected, when the channel is assigned.
        /// </summary>
        AUTOMATIC_AT_ASSIGNMENT = 1, Default = AUTOMATIC_AT_ASSIGNMENT,

        /// <summary>
        /// The TEDS is required and used on request.
        /// </summary>
        MANUAL = 2,

        /// <summary>
        /// The TEDS is used only while no device is connected.
        /// </summary>
        OnNoDevice = 3,

        /// <summary>
        /// No mode is given, so the device keeps its current one.
        /// </summary>
        Undefined = 100, NOT_SET = Undefined, NoChange = Undefined
    }
}
