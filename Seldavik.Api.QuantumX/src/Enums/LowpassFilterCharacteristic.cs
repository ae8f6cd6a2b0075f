namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.LowpassFilterCharacteristic"/>.
    /// </summary>
    internal enum LowpassFilterCharacteristic
    {
        /// <summary>
        /// Bessel.
        /// </summary>
        Bessel = 1,

        /// <summary>
        /// Butterworth.
        /// </summary>
        Butterworth = 2,

        /// <summary>
        /// Linear phase.
        /// </summary>
        LinearPhase = 3,

        /// <summary>
        /// Butterworth FIR.
        /// </summary>
        ButterworthFir = 4
    }
}
