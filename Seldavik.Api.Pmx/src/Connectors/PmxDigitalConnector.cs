using System;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Pmx.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Connectors {
    /// <summary>
    /// entity containing special properties of a digital connector
    /// </summary>
    public class PmxDigitalConnector : DigitalConnector, IPmxConnector, ISlot {

        /// <summary>
        /// optional slot number.
        /// unique if used in combination with position and pin number.
        /// </summary>
        public int Slot { get; internal set; }

        /// <summary>
        /// optional connector position. unique if used in combination with slot and pin number.
        /// </summary>
        public int Position { get; internal set; }
        
        /// <summary>
        /// special amplifier type
        /// </summary>
        public AmplifierType AmplifierType { get; internal set; }

        /// <summary>
        /// special amplifier name
        /// </summary>
        public string AmplifierTypeName { get { return AmplifierType.ToString(); } }


        /// <summary>
        /// special amplifier serial.
        /// not unique.
        /// </summary>
        public string AmplifierSerialNumber { get; internal set; }

        /// <summary>
        /// only for internal purpose to serialize the channel
        /// </summary>
        [JsonProperty()]
        public int Pin { get; internal set; }

        /// <summary>
        /// returns a unique connector id for a PMX device
        /// </summary>
        /// <returns>returns a string containing slot, position and pin number separated by comma</returns>
        /// <exception cref="InvalidOperationException">if the unique connector id could not be generated</exception>
        public override string GetUniqueID() {
            // Only slot and position are checked; the pin is not, so a pin of 0 still yields an ID
            // such as "2,3,0".
            if (Position < 1 || Slot < 1) throw new InvalidOperationException(string.Format("Connector of type {0} has no unique connector id set.", GetType().Name));
            // The pin is added as a third part so that several pins on one slot and position get
            // distinct IDs, for example slot 2, position 3, pin 4 gives "2,3,4".
            return string.Format("{0},{1},{2}", Slot, Position, Pin);
        }

    }
}
