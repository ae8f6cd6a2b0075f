using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.QuantumX.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// CAN input channel for an Quantum X device (includes pure input and input state)
    /// </summary>
    public class QuantumXCanInChannel : CanInChannel, IQuantumXChannel
    {
        #region Public Properties

        /// <summary>
        /// Connector position for an Quantum X device
        /// </summary>
        public int ConnectorPosition { get; set; }

        /// <summary>
        /// Position of Channel in connector
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Channel position defined in the address of a manager query
        /// </summary>
        public int XmlAddressPosition { get; set; }

        /// <summary>
        /// Defines where the Signal Name comes from
        /// </summary>
        [JsonProperty]
        public OriginOfNameType OriginOfName { get; internal set; }

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // An ID exists only when both the connector and channel positions are positive.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // Connector 1 and channel 3 give "1,3", in the same format as the other channel
                // types.
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
