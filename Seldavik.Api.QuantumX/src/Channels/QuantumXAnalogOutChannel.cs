using System;
using Seldavik.Api.Common.Entities.Channels;

namespace Seldavik.Api.QuantumX.Channels
{
    /// <summary>
    /// Analog output channel for a Quantum X device (supports RS send)
    /// </summary>
    public class QuantumXAnalogOutChannel : AnalogOutChannel, IQuantumXChannel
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
        /// Indentifier
        /// </summary>
        public string Indentifier { get; set; }

        /// <summary>
        /// Date and time of last calibration
        /// </summary>
        public DateTime? CalibrationDate { get; set; }

        /// <summary>
        /// Date and time of calibration expiration
        /// </summary>
        public DateTime? CalibrationExpirationDate { get; set; }

        /// <summary>
        /// Calibrated by
        /// </summary>
        public string CalibratedBy { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // Both positions must be positive; if either is zero or negative the channel is
            // treated as unplaced and gets no ID.
            if (ConnectorPosition > 0 && Position > 0)
            {
                // The ID is "connector,channel", e.g. connector 2 and channel 1 give "2,1".
                // XmlAddressPosition plays no part in it.
                return $"{ConnectorPosition},{Position}";
            }

            return string.Empty;
        }

        #endregion Public Methods
    }
}
