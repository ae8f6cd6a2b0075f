using Seldavik.Api.Common.Entities.Channels;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Represents a virtual channel of a Quantum X device
    /// </summary>
    internal class QuantumXVirtualChannel : VirtualChannel, IQuantumXChannel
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

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // A virtual channel gets an ID only when it has positive connector and channel
            // positions.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // The same "connector,channel" format as the hardware channels, e.g. "6,1", so a
                // virtual channel's ID can be the same as a hardware channel's ID.
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
