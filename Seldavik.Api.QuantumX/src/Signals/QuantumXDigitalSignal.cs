/*
 * Digital signal with the same position, reference, description, name-origin and flag members as
 * the other isochronous signal types here. [JsonProperty] lets Json.NET restore the marked members
 * through their internal setters. GetUniqueID returns SignalReference, falling back to the empty
 * string when it is null or whitespace.
 */
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.QuantumX;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXDigitalSignal : DigitalSignal, IQuantumXSignal, IQuantumXIsochronousSignal
    {
        public int Position { get; internal set; }

        public string SignalReference { get; internal set; }

        [JsonProperty]
        public string Description { get; internal set; }

        [JsonProperty]
        public bool IsDaqAvailable { get; internal set; }

        public bool IsIsochronous { get; set; }

        [JsonProperty]
        public OriginOfNameType OriginOfName { get; internal set; }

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
