using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.QuantumX.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// CAN output channel for an Quantum X device (in many cave a reference to an <see cref="IInputSignalReference"/> is needed)
    /// </summary>
    public class QuantumXCanOutChannel : CanOutChannel, IQuantumXChannel, IInputSignalReference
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

        /// <summary>
        /// Unique identification of the referenced <see cref="IInputModule"/>
        /// </summary>
        public string InputModuleReference { get; set; }

        /// <summary>
        /// Unique identification of the referenced <see cref=" IInputChannel"/>
        /// </summary>
        public string InputSignalReference { get; set; }
        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Both positions must be set above zero before an ID can be formed.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // The comma-separated pair "connector,channel", e.g. "2,4", is the form other code
                // can store as a reference to this channel. The two reference properties hold such
                // IDs as plain strings and are not checked here.
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
