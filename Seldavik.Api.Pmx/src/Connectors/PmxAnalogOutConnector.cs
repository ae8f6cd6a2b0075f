using System;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Pmx.Enums;

namespace Seldavik.Api.Pmx.Connectors {
    /// <summary>
    /// Analog output of a PMX device, identified by slot and position.
    /// </summary>
    public class PmxAnalogOutConnector : AnalogOutConnector, IPmxConnector, ISlot {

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
        /// returns a unique connector id for a PMX device
        /// </summary>
        /// <returns>returns a string containing slot and position separated by comma</returns>
        /// <exception cref="InvalidOperationException">if the unique connector id could not be generated</exception>
        public override string GetUniqueID() {
            // Slot and position default to 0 when unset, so any value below 1 counts as missing
            // and the ID cannot be built.
            if (Position < 1 || Slot < 1) throw new InvalidOperationException(string.Format("Connector of type {0} has no unique connector id set.",GetType().Name));
            // Slot 2, position 3 gives "2,3".
            return string.Format("{0},{1}", Slot, Position);
        }
    }
}
