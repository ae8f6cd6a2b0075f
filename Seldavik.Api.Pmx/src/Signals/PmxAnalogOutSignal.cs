using System;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Signals;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Signals
{
    /// <summary>
    /// Represents an analog output signal of PMX devices.
    /// </summary>
    public class PmxAnalogOutSignal : AnalogOutSignal, IPmxSignal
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
            // Same rule as analog inputs: both values must be at least 1, or the id is empty. Slot
            // 2, position 1 gives "2,1", so the id has the same form as an analog input id.
            return Position < 1 || Slot < 1 ? String.Empty : String.Format("{0},{1}", Slot, Position);
        }
        #endregion properties
    }
}
