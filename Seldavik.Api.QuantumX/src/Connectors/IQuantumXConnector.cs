using System.Collections.Generic;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.QuantumX.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Connectors
{
    /// <summary>
    /// Defines the requested properties of a Quantum X connector
    /// </summary>
    public interface IQuantumXConnector
    {
        /// <summary>
        /// Connector position for an Quantum X device
        /// </summary>
        [JsonProperty]
        int Position { get; set; }

        /// <summary>
        /// Connector type
        /// </summary>
        [JsonProperty]
        XmlViewType XmlView { get; set; }

        /// <summary>
        /// Connector position number that is define in the address
        /// </summary>
        [JsonProperty]
        int XmlAddressPosition { get; set; }

        /// <summary>
        /// Channels of the connector
        /// </summary>
        List<Channel> Channels { get; set; }

        /// <summary>
        /// Unique id of the connector
        /// </summary>
        string GetUniqueID();
    }
}
