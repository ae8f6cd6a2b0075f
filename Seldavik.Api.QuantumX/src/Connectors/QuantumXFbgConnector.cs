using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Connectors
{
    /// <summary>
    /// Fibre-optic connector; its ID is built from its slot position in the same way as the other
    /// connectors.
    /// </summary>
    public class QuantumXFbgConnector : FbgConnector, IQuantumXConnector
    {
        #region Public Properties

        /// <summary>
        /// FBG connector position for Quantum device
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Connector type
        /// </summary>
        public XmlViewType XmlView { get; set; }

        /// <summary>
        /// Position number defined in the address
        /// </summary>
        public int XmlAddressPosition { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // A position of zero or less means unassigned, so the ID is empty.
            if (Position <= 0)
            {
                return string.Empty;
            }

            // Position 4 gives the ID "4".
            return Position.ToString();
        }
        #endregion Public Methods
    }
}
