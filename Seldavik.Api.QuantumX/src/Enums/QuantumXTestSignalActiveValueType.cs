namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for evaluating module function "SignalConditioningReference.Activation"
    /// </summary>
    public enum QuantumXTestSignalActiveValueType
    {
        /// <summary>
        /// The device returns "NOTSUPPORTED" when reading a component of a type that does not support reading
        /// the signal conditioning activation state.
        /// </summary>
        NotSupported = -1,

        /// <summary>
        /// Test signal is inactive.
        /// </summary>
        NotActive = 0,

        /// <summary>
        /// Test signal is active.
        /// </summary>
        Active = 1,

        /// <summary>
        /// Same as <see cref="NotActive"/>.
        /// </summary>
        ChannelHasNoActiveTestSignal = NotActive,

        /// <summary>
        /// Same as <see cref="Active"/>.
        /// </summary>
        ChannelHasActiveTestSignal = Active,
    }
}
