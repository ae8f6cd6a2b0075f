using System;
using System.Xml.Serialization;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Signals
{
    /// <summary>
    /// Represents an analog input signal of PMX devices.
    /// </summary>
    public class PmxAnalogInSignal : AnalogInSignal, IPmxSignal
    {
        #region properties

        /// <summary>
        /// The slot number of the PMX device module related to this signal.
        /// </summary>
        public int Slot { get; internal set; }

        /// <summary>
        /// The position of the signal within a module.
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// Get the unique id of this signal.
        /// </summary>
        /// <response>Unique id of this signal or empty String.</response>
        public override string GetUniqueID()
        {
            // Slot and Position are 1-based; if either is below 1 (such as the default 0 before
            // both are set) the signal has no id. Otherwise the id is "slot,position", e.g. slot
            // 3, position 2 gives "3,2".
            return Position < 1 || Slot < 1 ? String.Empty : String.Format("{0},{1}", Slot, Position);
        }
        #endregion properties
    }
}
