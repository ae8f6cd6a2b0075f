/*
 * Event data naming a device, connector and channel by unique id; it derives from EventArgs
 * directly, not DeviceEventArgs, so it carries no Reason.
 */
using System;

namespace Seldavik.Api.Common.Messaging
{
    public class FbgChannelsUpdatedEventArgs : EventArgs
    {
        #region Constructor
        public FbgChannelsUpdatedEventArgs(string uniqueDeviceId,
            string uniqueConnectorId,
            string uniqueChannelId)
        {
            UniqueDeviceId = uniqueDeviceId;

            UniqueConnectorId = uniqueConnectorId;

            UniqueChannelId = uniqueChannelId;
        }
        #endregion

        /// <summary>
        /// Get-only auto properties, so each id is fixed at construction.
        /// </summary>
        public string UniqueDeviceId { get; }

        public string UniqueConnectorId { get; }

        public string UniqueChannelId { get; }
    }
}
