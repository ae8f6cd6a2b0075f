using System;
using System.Text;
using System.Xml.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// xml reader handling detection range data.
    /// </summary>
    internal class XmlDetectionRangeDataManager : XmlDataManager
    {
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="device"></param>
        internal XmlDetectionRangeDataManager(QuantumXDevice device) : base(device)
        {
        }

        /// <summary>
        /// reads the detection range data.
        /// </summary>
        /// <param name="channelRootElement"></param>
        /// <returns></returns>
        internal DetectionRange ReadDetectionRange(XElement channelRootElement)
        {
            // The element is not checked for null, so a channel without a DetectionRange element
            // fails when its values are read.
            var currentElement = channelRootElement.Element("DetectionRange");

            return new DetectionRange
            {
                WavelengthHigh = currentElement.GetElementValue<double>("WavelengthHigh"),
                WavelengthLow = currentElement.GetElementValue<double>("WavelengthLow")
            };
        }

        /// <summary>
        /// generates the xml request to set the detection range for a fbg channel
        /// </summary>
        /// <param name="detectionRange"></param>
        /// <returns></returns>
        internal string GenerateDetectionRangeXml(DetectionRange detectionRange)
        {
            if (detectionRange == null)
            {
                throw new ArgumentNullException(nameof(detectionRange));
            }

            var requestXml = new StringBuilder();
            requestXml.Append(TagConverter.ToStartTag("DetectionRange"));
            // The low wavelength is written before the high one, the reverse of the read order;
            // keep this order if the device expects it.
            requestXml.Append(TagConverter.ToElement<double>("WavelengthLow", detectionRange.WavelengthLow));
            requestXml.Append(TagConverter.ToElement<double>("WavelengthHigh", detectionRange.WavelengthHigh));
            requestXml.Append(TagConverter.ToEndTag("DetectionRange"));

            return requestXml.ToString();
        }
    }
}
