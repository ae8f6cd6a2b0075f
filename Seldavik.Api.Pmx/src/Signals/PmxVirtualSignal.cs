using System;
using System.Xml.Serialization;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Signals
{
    /// <summary>
    /// Represents a virtual signal of PMX devices.
    /// </summary>
    public class PmxVirtualSignal : VirtualSignal, IPmxSignal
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
            // Both values must be at least 1, or the id is empty. The "ch" prefix and dot
            // separator keep these ids apart from the comma form of analog ids. Slot 4, position 7
            // gives "ch4.7".
            return Position < 1 || Slot < 1 ? String.Empty : String.Format("ch{0}.{1}", Slot, Position);
        }
        #endregion properties
    }
}
