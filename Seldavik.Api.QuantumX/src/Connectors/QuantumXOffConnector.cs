using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Connectors
{
    /// <summary>
    /// Off connector (no hardware connector) of the Quantum X device
    /// </summary>
    public class QuantumXOffConnector : Connector, IQuantumXConnector
    {
        #region Public Properties

        /// <summary>
        /// Off connector position for Quantum device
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
            // Even a connector with no hardware gets a position-based ID, such as "5", once its
            // slot is set.
            if (Position > 0)
            {
                return Position.ToString();
            }

            // An unset or non-positive position leaves the ID empty.
            return string.Empty;
        }

        #endregion Public Methods
    }
}
