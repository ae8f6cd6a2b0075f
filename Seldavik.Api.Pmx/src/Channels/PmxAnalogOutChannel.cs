using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Pmx.Enums;

namespace Seldavik.Api.Pmx.Channels {
    /// <summary>
    /// entity containing a special analog out channel
    /// </summary>
    public class PmxAnalogOutChannel : AnalogOutChannel, IPmxChannel, ISlot {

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
        /// unique if used in combination with position
        /// </summary>
        public int Slot { get; internal set; }

        /// <summary>
        /// optional connector position. unique if used in combination with slot
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// returns a unique id for a PMX channel
        /// </summary>
        /// <returns></returns>
        public override string GetUniqueID() {
            // Unlike the connectors, which throw, a channel without slot or position returns an
            // empty string, so callers must check for an empty ID.
            if (Position < 1 || Slot < 1)
                return string.Empty;
            else
                return string.Format("{0},{1}", Slot, Position);
        }
    }
}
