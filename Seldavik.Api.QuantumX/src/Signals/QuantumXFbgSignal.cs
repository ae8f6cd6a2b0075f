/*
 * FbgSignal subtype that carries position, reference, description, name origin and acquisition
 * flags. One of its constructors takes its settings from an existing sync signal. Json.NET can
 * restore the marked members through their internal setters, and GetUniqueID reports the reference
 * string.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.SensorDB.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seldavik.Api.QuantumX.Signals
{
    public class QuantumXFbgSignal : FbgSignal, IQuantumXSignal, IQuantumXIsochronousSignal
    {
        /// <summary>
        /// Copies every shared setting from the sync signal, including inherited ones such as
        /// SynchronousMode, SampleRate and SelectedFilter. The new signal therefore keeps the same
        /// reference and the same unique ID. Passing null throws NullReferenceException.
        /// </summary>
        public QuantumXFbgSignal(QuantumXSyncSignal qxSyncSignal)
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

        public QuantumXFbgSignal()
            : base()
        {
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
        public  OriginOfNameType OriginOfName { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// A null or whitespace reference gives the empty string.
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
