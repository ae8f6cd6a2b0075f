/*
 * CAN input signal extended with position, reference, description and acquisition flags.
 * Description and IsDaqAvailable are marked so that Json.NET can set them through their internal
 * setters, while IsIsochronous is publicly settable. GetUniqueID returns SignalReference, or the
 * empty string when it is null or whitespace.
 */
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.QuantumX;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXCanInSignal : CanInSignal, IQuantumXIsochronousSignal, IQuantumXSignal
    {
        public int Position { get; internal set; }

        public string SignalReference { get; internal set; }

        [JsonProperty]
        public string Description { get; internal set; }

        [JsonProperty]
        public bool IsDaqAvailable { get; internal set; }

        public bool IsIsochronous { get; set; }

        public override string GetUniqueID()
        {
            if (!string.IsNullOrWhiteSpace(SignalReference))
            {
                return SignalReference;
            }
            return string.Empty;
        }
    }
}
