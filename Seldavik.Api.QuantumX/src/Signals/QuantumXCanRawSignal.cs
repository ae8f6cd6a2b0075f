/*
 * Raw CAN signal with position, reference and the isochronous and DAQ flags, but no description or
 * name origin. GetUniqueID yields SignalReference, or the empty string when the reference is null
 * or whitespace-only.
 */
using Seldavik.Api.Common.Entities.Signals;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXCanRawSignal : CanRawSignal, IQuantumXIsochronousSignal, IQuantumXSignal
    {
        public int Position { get; internal set; }

        public string SignalReference { get; internal set; }

        public override string GetUniqueID()
        {
            if (!string.IsNullOrWhiteSpace(SignalReference))
            {
                return SignalReference;
            }
            return string.Empty;
        }

        public bool IsIsochronous { get; set; }

        [JsonProperty]
        public bool IsDaqAvailable { get; internal set; }
    }
}
