/*
 * Adds the two QuantumX signal references to the common fiber, etalon and gas cell spectrum info
 * types. Each subclass implements IQuantumXSpectrumInfo on top of its base, so the XML reader can
 * fill any of them through one cast, and JsonProperty marks the references for JSON serialization.
 */
using Seldavik.Api.Common.Entities.SpectrumInfos;
using Newtonsoft.Json;

namespace Seldavik.Api.QuantumX.SpectrumInfos
{
    /// <summary>
    /// SpectrumSignalReference is read from the Spectrum element, and PeaksSignalReference from its
    /// optional Peaks child, which leaves it empty when Peaks is missing.
    /// </summary>
    public interface IQuantumXSpectrumInfo
    {
        [JsonProperty]
        string SpectrumSignalReference { get; set; }

        [JsonProperty]
        string PeaksSignalReference { get; set; }
    }

    public class QuantumXFiberSpectrumInfo : FiberSpectrumInfo, IQuantumXSpectrumInfo
    {
        [JsonProperty]
        public string SpectrumSignalReference { get; set; }

        [JsonProperty]
        public string PeaksSignalReference { get; set; }
    }

    public class QuantumXEtalonSpectrumInfo : EtalonSpectrumInfo, IQuantumXSpectrumInfo
    {
        [JsonProperty]
        public string SpectrumSignalReference { get; set; }

        [JsonProperty]
        public string PeaksSignalReference { get; set; }
    }

    public class QuantumXGasCellSpectrumInfo : GasCellSpectrumInfo, IQuantumXSpectrumInfo
    {
        [JsonProperty]
        public string SpectrumSignalReference { get; set; }

        [JsonProperty]
        public string PeaksSignalReference { get; set; }
    }
}
