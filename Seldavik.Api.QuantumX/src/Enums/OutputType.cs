namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// The output type of a QuantumX signal, i.e. the type related to its output connectors.
    /// </summary>
    public enum OutputType
    {
        /// <summary>
        /// The signal outputs electric voltage.
        /// </summary>
        Voltage,
    }
}
