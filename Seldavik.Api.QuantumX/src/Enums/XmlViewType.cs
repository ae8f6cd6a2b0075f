namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for type parameter of the "Xml" method of QuantumX modules.
    /// </summary>
    public enum XmlViewType
    {
        /// <summary>
        /// Communication settings and general module information.
        /// </summary>
        ComSettings = 1,

        /// <summary>
        /// System information.
        /// </summary>
        System = 3,

        /// <summary>
        /// Signal overview.
        /// </summary>
        Connector = 5,

        /// <summary>
        /// Additional functions, i.e. test signal states.
        /// </summary>
        AdditionalFunction = 6,

        /// <summary>
        /// Additional connector functions, i.e. internal reference signal states.
        /// </summary>
        AdditionalConnector = 8,

        /// <summary>
        /// All views of the device (same value as CommunicationManager.ALL_VIEWS).
        /// </summary>
        DEVICE_VIEW = 0
    }
}
