using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Signals
{
    /// <summary>
    /// Represents a QuantumX signal that can be isochronous or consecutive.
    /// </summary>
    public interface IQuantumXIsochronousSignal : IQuantumXSignal
    {
        /// <summary>
        /// Defines whether the signal may be isochronous.
        /// </summary>
        [JsonProperty]
        bool IsIsochronous { get; set; }
    }
}
