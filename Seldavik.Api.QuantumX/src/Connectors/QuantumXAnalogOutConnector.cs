/*
 * Extends the common analog-out connector with the same position, XML view and XML address
 * settings as the analog-in connector, plus an output type. It builds the unique ID from the
 * position.
 */
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.QuantumX.Constants;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.Connectors
{
    using Enums;

#pragma warning disable 1591 // disable missing documentation
    public class QuantumXAnalogOutConnector : AnalogOutConnector, IQuantumXConnector
    {
        #region properties

        public int Position { get; set; }
        public XmlViewType XmlView { get; set; }

        #region QuantumXAbstract
        public int XmlAddressPosition { get; set; }
        #endregion

        /// <summary>
        /// [JsonProperty] lets Json.NET fill OutputType during deserialization even though its
        /// setter is internal, so code outside this assembly can only read it.
        /// </summary>
        [JsonProperty]
        public OutputType OutputType { get; internal set; }

        public override string GetUniqueID()
        {
            // Position 5 gives "5", while zero or a negative position gives an empty string.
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
#pragma warning restore 1591  // restore missing documentation warnings
}
