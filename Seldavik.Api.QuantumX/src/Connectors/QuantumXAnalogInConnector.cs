/*
 * Extends the common analog-in connector with a position, an XML view setting and an XML address
 * position. It builds the connector's unique ID from the position alone.
 */
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Constants;

namespace Seldavik.Api.QuantumX.Connectors
{
    using Enums;

    public class QuantumXAnalogInConnector : AnalogInConnector, IQuantumXConnector
    {
        #region properties

        public int Position { get; set; }
        public XmlViewType XmlView { get; set; }

        #region QuantumXAbstract
        public int XmlAddressPosition { get; set; }
        #endregion

        public override string GetUniqueID()
        {
            // Only a positive position yields an ID. Position 3 gives "3", while 0 or a negative
            // value gives an empty string.
            if (this.Position > 0)
            {
                return this.Position.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
