using System.Collections.Generic;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Connectors
{
    /// <summary>
    /// CAN connector of the Quantum X device
    /// </summary>
    public class QuantumXCanConnector : CanConnector, IQuantumXConnector
    {
        /// <inheritdoc />
        public QuantumXCanConnector()
        {
            // Starts with an empty list so callers can add ECUs without a null check; the setter
            // can still replace it, including with null.
            Ecus = new List<CanConnectorEcu>();
        }

        #region Public Properties

        /// <summary>
        /// CAN connector position for Quantum X device
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Connector type
        /// </summary>
        public XmlViewType XmlView { get; set; }

        /// <summary>
        /// Connector position number that is define in the address
        /// </summary>
        public int XmlAddressPosition { get; set; }

        /// <summary>
        /// <see cref="CanConnectorEcu"/> elements that are 
        /// connected to this CAN connector.
        /// </summary>
        public List<CanConnectorEcu> Ecus { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Zero or a negative position means the slot is not yet assigned, so no ID is produced
            // rather than "0" or "-1".
            if (Position <= 0)
            {
                return string.Empty;
            }

            // The ID is the connector position alone, e.g. position 3 gives "3", so two connectors
            // with the same position produce the same ID.
            return Position.ToString();
        }

        #endregion Public Methods
    }
}
