using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Pmx.Enums;
using Newtonsoft.Json;

namespace Seldavik.Api.Pmx.Channels {
    /// <summary>
    /// entity containing special properties of a digital channel
    /// </summary>
    public class PmxDigitalChannel : DigitalChannel, IPmxChannel, ISlot {
        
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
        /// optional slot number.
        /// unique if used in combination with position and pin number.
        /// </summary>
        public int Slot { get; internal set; }

        /// <summary>
        /// optional connector position.
        /// unique if used in combination with slot and pin number.
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// optional connector pin number.
        /// unique if used in combination with position and slot.
        /// </summary>
        [JsonProperty()]
        public int Pin { get; internal set; }
         

        /// <summary>
        /// returns a unique id for a PMX channel
        /// </summary>
        /// <returns></returns>
        public override string GetUniqueID() {
            // Unlike the digital connector, the pin must also be at least 1 here; otherwise the ID
            // is empty.
            if (Position < 1 || Slot < 1 || Pin < 1) 
                return string.Empty;
            else 
                return string.Format("{0},{1},{2}", Slot, Position, Pin);
        }
    }
}
