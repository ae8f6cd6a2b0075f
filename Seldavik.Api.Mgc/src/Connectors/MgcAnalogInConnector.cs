#region Using

using Newtonsoft.Json;
using System;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Mgc.Enums;

#endregion

namespace Seldavik.Api.Mgc.Connectors
{
    /// <summary>Represents an analog input connector of an mgc plus device.</summary>
    public class MgcAnalogInConnector : AnalogInConnector, IMgcConnector, ISlot
    {
        #region Properties

        /// <summary>The slot number of this analog input connector.</summary>
        public int Slot
        {
            get;
            internal set;
        }

        /// <summary>The position number of this analog input connector.</summary>
        public int Position
        {
            get;
            internal set;
        }

        /// <summary>Gets the amplifier type.</summary>
        public AmplifierType AmplifierType
        {
            get;
            internal set;
        }

        /// <summary>Gets the name of the amplifier type.</summary>
        public String AmplifierTypeName
        {
            // The name follows the enum member, so renaming a member changes this text.
            get { return AmplifierType.ToString(); }
        }

        /// <summary>Gets the serial number of the amplifier.</summary>
        public string AmplifierSerialNumber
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
        /// Gets a unique identifier of this connector.
        /// This identifier MUST NOT be changed after.
        /// </summary>
        /// <returns>
        /// The unique identifier.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">If no unique identifier is set.</exception>
        public override string GetUniqueID()
        {
            // Slot and position count from 1, so a zero or negative value in either means the
            // connector was never placed and has no valid identifier.
            if (Position < 1 || Slot < 1)// Slot == 0 means that the connector was not configured correctly
            {
                // Throwing rather than returning an empty string keeps an unplaced connector from
                // sharing one identifier with every other unplaced connector.
                throw new InvalidOperationException(string.Format("Connector of type {0} has no unique connector id set.", GetType().Name));
            }

            // Two connectors may not agree on this
            return string.Format("{0},{1}", this.Slot, this.Position);
        }

        #endregion

    }
}
