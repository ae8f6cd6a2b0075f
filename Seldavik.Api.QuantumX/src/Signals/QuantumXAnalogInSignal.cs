/*
 * Analog input signal that adds position, reference, description, name origin and acquisition
 * flags, and can be built from a sync signal's settings. Json.NET can restore the members marked
 * [JsonProperty] through their internal setters, and GetUniqueID exposes the reference string as
 * the signal's identity.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Properties;
using Seldavik.Api.SensorDB.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXAnalogInSignal : AnalogInSignal, IQuantumXIsochronousSignal, IQuantumXSignal
    {
        public QuantumXAnalogInSignal()
            :base()
        { }

        /// <summary>
        /// Copies position, naming, rate, filter, reference, description and flags from an existing
        /// sync signal, so a sync entry can be re-created as an analog input. A null argument
        /// throws NullReferenceException on the first read.
        /// </summary>
        public QuantumXAnalogInSignal(QuantumXSyncSignal qxSyncSignal)
            : base()
        {
            Position = qxSyncSignal.Position;
            this.SynchronousMode = qxSyncSignal.SynchronousMode;
            this.Name = qxSyncSignal.Name;
            this.OriginOfName = qxSyncSignal.OriginOfName;
            this.SampleRate = qxSyncSignal.SampleRate;
            this.SelectedFilter = qxSyncSignal.SelectedFilter;
            this.SignalReference = qxSyncSignal.SignalReference;
            this.Description = qxSyncSignal.Description;
            this.IsDaqAvailable = qxSyncSignal.IsDaqAvailable;
            this.IsIsochronous = qxSyncSignal.IsIsochronous;
        }

        #region Properties

        public int Position { get; internal set; }

        public string SignalReference { get; internal set; }

        [JsonProperty]
        public string Description { get; internal set; }

        [JsonProperty]
        public bool IsDaqAvailable { get; internal set; }

        public bool IsIsochronous { get; set; }

        [JsonProperty]
        public OriginOfNameType OriginOfName { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// A null reference and a whitespace-only one both become the empty string, for example "
        /// " yields "".
        /// </summary>
        public override string GetUniqueID()
        {
            if (!string.IsNullOrWhiteSpace(SignalReference))
            {
                return SignalReference;
            }
            return string.Empty;
        }

        #endregion


    }
}
