/*
 * Reads a spectrum description out of a device's XML element tree into a SpectrumInfo entity.
 * FillSpectrumInfo looks for a "Spectrum" child under the given root and copies into the target
 * object the X range, point count, the X and Y unit texts and the signal references. The target
 * must also implement IQuantumXSpectrumInfo, because the two signal references can only be set
 * through that interface.
 */
using Seldavik.Api.Common.Entities.SpectrumInfos;
using Seldavik.Api.QuantumX.SpectrumInfos;
using Seldavik.Api.QuantumX.Utils;
using System.Xml.Linq;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    internal class XmlSpectrumInfoDataManager : XmlDataManager
    {
        #region constructor

        /// <summary>
        ///     constructor
        /// </summary>
        /// <param name="device">the device which holds the element tree</param>
        internal XmlSpectrumInfoDataManager(QuantumXDevice device) : base(device)
        {
        }

        #endregion

        #region public

        internal void FillSpectrumInfo(XElement spectrumRootElement, SpectrumInfo spectrumInfo)
        {
            var spectrumElement = spectrumRootElement.Element("Spectrum");

            // Returns and leaves spectrumInfo unchanged when the Spectrum element is missing or
            // the object is not a QuantumX type, so no field is filled halfway.
            if (spectrumElement == null || !(spectrumInfo is IQuantumXSpectrumInfo))
            {
                return;
            }

            spectrumInfo.StartX = spectrumElement.GetElementValue<decimal>("StartX");
            spectrumInfo.EndX = spectrumElement.GetElementValue<decimal>("EndX");
            spectrumInfo.Count = spectrumElement.GetElementValue<int>("Count");

            var unitXElement = spectrumElement.Element("UnitX");
            spectrumInfo.UnitX = unitXElement.GetElementValue<string>("UnitText");

            var unitYElement = spectrumElement.Element("UnitY");
            spectrumInfo.UnitY = unitYElement.GetElementValue<string>("UnitText");

            ((IQuantumXSpectrumInfo)spectrumInfo).SpectrumSignalReference =
                spectrumElement.GetElementValue<string>("SignalReference");
            // Peaks is optional; when it is absent, PeaksSignalReference is set to empty instead
            // of being skipped, so a reused object does not keep an earlier value.
            var peaksElement = spectrumElement.Element("Peaks");
            if (peaksElement != null)
            {
                ((IQuantumXSpectrumInfo)spectrumInfo).PeaksSignalReference =
                    peaksElement.GetElementValue<string>("SignalReference");
            }
            else
            {
                ((IQuantumXSpectrumInfo)spectrumInfo).PeaksSignalReference = string.Empty;
            }
        }
        #endregion
    }
}
