namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Defines the connector type of the Quantum X device
    /// connector list (='PlugIn')
    /// </summary>
    public enum ConnectorType
    {
        /// <summary>
        /// Channel slot of the AnalogueIn connector will be always 1 channel
        /// </summary>
        AnalogInChannel = 0,

        /// <summary>
        /// Channel slot of the CanBus connector variable (depending of Firemare)
        /// </summary>
        CanBus,

        /// <summary>
        /// Same as <see cref="AnalogInChannel"/>.
        /// </summary>
        Analog = AnalogInChannel,

        /// <summary>
        /// Same as <see cref="AnalogInChannel"/>.
        /// </summary>
        AnalogIn = AnalogInChannel
    }
}
