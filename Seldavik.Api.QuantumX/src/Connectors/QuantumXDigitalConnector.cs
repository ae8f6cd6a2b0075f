using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Connectors
{
    /// <summary>
    /// Digital connector of the Quantum X device (= 'Digital I/O')
    /// </summary>
    public class QuantumXDigitalConnector : DigitalConnector, IQuantumXConnector
    {
        #region Public Properties

        /// <summary>
        /// Digital connector position for Quantum device
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Connector type
        /// </summary>
        public XmlViewType XmlView { get; set; }

        /// <summary>
        /// Position number defined in the address (alsoused
        /// for identification pin)
        /// </summary>
        public int XmlAddressPosition { get; set; }

        /// <summary>
        /// Identification pin number used in manager address
        /// </summary>
        public int Pin 
        {
            // Pin has no storage of its own and always mirrors XmlAddressPosition, so changing the
            // address position changes the pin too.
            get { return XmlAddressPosition; }
        }
        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Only a positive position yields an ID, e.g. 2 gives "2"; zero or negative means
            // unassigned.
            if (Position > 0)
            {
                return Position.ToString();
            }

            // An empty string, not null, signals that no ID can be built yet.
            return string.Empty;
        }

        #endregion Public Methods
    }
}
