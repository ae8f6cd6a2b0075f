using System;
using System.Xml.Serialization;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Signals
{
    /// <summary>
    /// Represents a digital input signal of PMX devices.
    /// </summary>
    public class PmxDigitalSignal : DigitalCompressedSignal, IPmxSignal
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
        /// The pin number this signal is assigned to; 0-7.
        /// </summary>
        [JsonProperty]
        public int Pin { get; internal set; }

        /// <summary>
        /// Get the unique id of this signal.
        /// </summary>
        /// <response>Unique id of this signal or empty String.</response>
        public override string GetUniqueID()
        {
            // Slot only gates validity and never appears in the id. Position 1 marks an input and
            // any other valid position an output, and the pin goes into the name. Pin 5 at
            // position 1 gives "DigInput5", at position 2 "DigOutput5".
            return Position < 1 || Slot < 1 ? String.Empty : Position == 1 ? String.Format("DigInput{0}", Pin) : String.Format("DigOutput{0}", Pin);
        }
        #endregion properties
    }
}
