namespace Seldavik.Api.Common.Messaging
{
    using System.Collections.Generic;

    using Seldavik.Api.Common.Enums;

    /// <summary>Event type for device connector state changes.</summary>
    public class ConnectorsEventArgs : DeviceEventArgs
    {
        /// <summary>Initializes a new instance of the ConnectorsEventArgs class.</summary>
        /// <param name="uniqueDeviceID">Unique device ID.</param>
        /// <param name="uniqueConnectorIDs">Collection of unique connector IDs.</param>
        /// <param name="reason">Event origin reason.</param>
        public ConnectorsEventArgs(
            string uniqueDeviceID,
            List<string> uniqueConnectorIDs,
            ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            // The list reference is kept as given: no copy, no null check and no removal of
            // duplicate IDs, so consumers must handle null or repeated entries.
            this.UniqueConnectorIDs = uniqueConnectorIDs;
        }

        /// <summary>Gets unique connector IDs.</summary>
        public List<string> UniqueConnectorIDs { get; }
    }
}
