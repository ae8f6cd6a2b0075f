using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Digital channel for a Quantum X device
    /// </summary>
    public class QuantumXDigitalChannel : DigitalChannel, IQuantumXChannel, IInputSignalReference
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
        /// Output modification (0==Off)
        /// </summary>
        public bool IsInverted { get; set; }

        /// <summary>
        /// Default signal value
        /// </summary>
        public DigitalValueType DefaultValue { get; set; }

        /// <summary>
        /// Unique identification of the referenced <see cref="IInputModule"/>
        /// </summary>
        public string InputModuleReference { get; set; }

        /// <summary>
        /// Unique identification of the referenced <see cref="IInputChannel"/>
        /// </summary>
        public string InputSignalReference { get; set; }
        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Neither position may be zero or negative, otherwise the ID stays empty.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // Gives "connector,channel", e.g. "1,2". Other channels can refer to this one by
                // that string through their own reference properties.
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
