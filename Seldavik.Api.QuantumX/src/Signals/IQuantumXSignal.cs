using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Signals
{
    /// <summary>
    /// Represents a QuantumX signal.
    /// </summary>
    public interface IQuantumXSignal
    {
        /// <summary>
        /// The signal position within the signal list.
        /// </summary>
        [JsonProperty]
        int Position { get; }

        /// <summary>
        /// The hierarchical signal reference within the signal tree.
        /// </summary>
        [JsonProperty]
        string SignalReference { get; }
    }
}
