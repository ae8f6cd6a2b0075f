#region Using

using Newtonsoft.Json;
using System;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Mgc.Enums;

#endregion

namespace Seldavik.Api.Mgc.Channels
{
    /// <summary>Represents an analog input channel of an mgc plus device.</summary>
    public class MgcAnalogInChannel : AnalogInChannel, IMgcChannel, ISlot
    {
        #region Properties

        /// <summary>Gets the amplifier type.</summary>
        public AmplifierType AmplifierType
        {
            get;
            internal set;
        }

        /// <summary>Gets the name of the amplifier type.</summary>
        public String AmplifierTypeName
        {
            get { return AmplifierType.ToString(); }
        }

        /// <summary>Gets the serial number of the amplifier.</summary>
        public string AmplifierSerialNumber
        {
            get;
            internal set;
        }

        /// <summary>
        /// Counts from 1; zero means the channel has no slot and yields an empty identifier.
        /// </summary>
        public int Slot
        {
            get;
            internal set;
        }

        /// <summary>
        /// Counts from 1 within the slot; slot 4, position 1 gives the identifier "4,1".
        /// </summary>
        public int Position
        {
            get;
            internal set;
        }

        /// <summary>The connection board type.</summary>
        public ConnectionBoardType ConnectionBoardType
        {
            get;
            internal set;
        }

        /// <summary>The serial number of this connection board.</summary>
        public string ConnectionBoardSerialNumber
        {
            get;
            internal set;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Gets a unique identifier of this channel. 
        /// </summary>
        /// <returns>
        /// The unique identifier.
        /// </returns>
        public override string GetUniqueID()
        {
            // virtual channels might not have a unique id. in this case, return an empty string
            if (Position < 1 || Slot < 1)// Slot == 0 means that the channel was not configured correctly
            {
                // Unlike the connectors this does not throw, so callers must treat an empty
                // identifier as none, since every unplaced channel returns the same value.
                return string.Empty;
            }

            // Two channels may not agree on this
            return string.Format("{0},{1}", this.Slot, this.Position);
        }

        #endregion
    }
}
