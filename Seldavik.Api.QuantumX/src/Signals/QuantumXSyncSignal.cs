/*
 * Sync signal whose settings the analog input and FbgSignal types can copy through their
 * constructors. It adds position, reference, description, name origin and acquisition flags, and
 * Json.NET restores the marked members through their internal setters.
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
    public class QuantumXSyncSignal : SyncSignal, IQuantumXSignal, IQuantumXIsochronousSignal
    {
        #region Constructors

        public QuantumXSyncSignal()
            : base()
        { }

        #endregion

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
        /// Returns the reference as the identity. A null or whitespace reference yields the empty
        /// string, so all such signals share one ID.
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
