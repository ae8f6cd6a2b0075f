using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Defines the Interface of a Quantum X Channel
    /// (used to unify common channel properties)
    /// </summary>
    public interface IQuantumXChannel
    {

        /// <summary>
        /// Connector position for an Quantum X device
        /// </summary>
        [JsonProperty]
        int ConnectorPosition { get; set; }

        /// <summary>
        /// Position of Channel in connector
        /// </summary>
        [JsonProperty]
        int Position { get; set; }

        /// <summary>
        /// Channel position defined in the address
        /// </summary>
        [JsonProperty]
        int XmlAddressPosition { get; set; }
    }
}
