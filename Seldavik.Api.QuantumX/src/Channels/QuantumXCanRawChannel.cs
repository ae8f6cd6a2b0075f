using Seldavik.Api.Common.Entities.Channels;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// CAN Raw output channel for an Quantum X device (with raw defined in certificate)
    /// </summary>
    public class QuantumXCanRawChannel : CanRawChannel, IQuantumXChannel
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
            // A zero or negative connector or channel position yields an empty ID.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // Connector 3 and channel 2 give "3,2".
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
