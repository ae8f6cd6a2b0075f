using Seldavik.Api.Common.Entities.Channels;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Represents one channel of a Quantum X FBG connector 
    /// </summary>
    public class QuantumXFbgChannel : FbgChannel, IQuantumXChannel
    {
        #region Public Properties
        /// <summary>
        /// Channel position of Channel in connector
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Position of Channel in Connector
        /// </summary>
        public int ConnectorPosition { get; set; }

        /// <summary>
        /// Channel position defined in the address of a manager query
        /// </summary>
        public int XmlAddressPosition { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Without positive connector and channel positions there is no ID.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // Connector 2 and channel 5 give "2,5".
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }
        #endregion Public Methods
    }
}
