/*
 * Reads and writes a channel's zero-balance settings (target, offset and inhibit flag) as a
 * ZeroOffset XML element. It also builds the XPath strings that locate that element. Reading
 * starts from the channel's root element. Writing produces the ZeroOffset fragment through
 * TagConverter. Analog-in paths encode the connector number in the element name, while FBG paths
 * select the connector and fiber channel by their address attributes.
 */
namespace Seldavik.Api.QuantumX.Core.Xml
{
    using System.Xml.Linq;
    using global::Seldavik.Api.Common.Entities;
    using global::Seldavik.Api.QuantumX.Connectors;
    using global::Seldavik.Api.QuantumX.Utils;
    using global::Seldavik.Api.QuantumX.Core.Xml.Converter;

    internal class XmlZeroBalanceDataManager : XmlDataManager
    {
        #region Constructors

        internal XmlZeroBalanceDataManager(QuantumXDevice device)
            : base(device)
        {
        }

        #endregion

        #region Methods

        internal Seldavik.Api.Common.Entities.Zero ReadZeroBalance(XElement channelRootElement)
        {
            XElement zeroBalanceElement = channelRootElement.Element("ZeroOffset");
            return new Seldavik.Api.Common.Entities.Zero
            {
                Target = zeroBalanceElement.GetElementValue<double>("Target"),
                Offset = zeroBalanceElement.GetElementValue<double>("Offset"),
                IsZeroBalancingInhibited = zeroBalanceElement.GetElementValue<bool>("Inhibit")
            };
        }

        internal string GenerateZeroBalancingXml(Zero zero)
        {
            if (zero == null)
            {
                throw new System.ArgumentNullException("zero");
            }

            var builder = new System.Text.StringBuilder();

            builder.Append(TagConverter.ToStartTag("ZeroOffset"));

            // Target and Offset go through TagConverter's double branch. For example, 1.0 is
            // written as 1.000000 and 0.5 as 5.000000e-001.
            builder.Append(TagConverter.ToElement("Target", zero.Target));
            builder.Append(TagConverter.ToElement("Offset", zero.Offset));
            // The inhibit flag is written as 1 or 0.
            builder.Append(TagConverter.ToElement("Inhibit", zero.IsZeroBalancingInhibited));

            builder.Append(TagConverter.ToEndTag("ZeroOffset"));

            return builder.ToString();
        }

        /// <summary>
        /// For example, position 3 gives /Amplifier/Connector3/Mode/AnalogInChannel/ZeroOffset.
        /// </summary>
        internal string GetZeroBalancingXPath(int connectorPosition)
        {
            return string.Format(
               "/{0}/{1}{2}/{3}/{4}/{5}",
               "Amplifier",
               "Connector",
               connectorPosition,
               "Mode",
               "AnalogInChannel",
               "ZeroOffset");
        }

        /// <summary>
        /// Builds the same path shape as GetZeroBalancingXPath, but takes the number from the
        /// connector's XmlAddressPosition.
        /// </summary>
        internal string GetAnalogInZeroBalancingXPath(IQuantumXConnector connector)
        {
            return string.Format(
               "/{0}/{1}{2}/{3}/{4}/{5}",
               "Amplifier",
               "Connector",
               connector.XmlAddressPosition,
               "Mode",
               "AnalogInChannel",
               "ZeroOffset");
        }

        internal string GetFbgZeroBalancingXPath(IQuantumXConnector connector, Seldavik.Api.QuantumX.Channels.IQuantumXChannel channel)
        {
            return string.Format(
               "/{0}/{1}[@{5}=\"{6}\"]/{2}/{3}/{4}[@{5}=\"{7}\"]",
               "AdditionalConnector",
               "Connector",
               "Mode",
               "Fiber",
               "FiberChannel",
               "address",
               connector.XmlAddressPosition,
               channel.XmlAddressPosition);
        }

        #endregion
    }
}
