/*
 * Error stating that no device could be connected with a given ConnectionInfo; its message embeds
 * ConnectionInfo.ToString().
 */
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using System;
using Seldavik.Api.Utils.Helpers;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class ConnectionNotSupportedError : Error
    {
        public override string Message { get { return GetMessage(); } }
        public ConnectionInfo ConnectionInfo { get; set; }
        public ConnectionNotSupportedError(Device device, SettingType settingType, ConnectionInfo connectionInfo) : base(device, settingType)
        {
            // Stores what CloningHelper.DeepClonePublicMembers returns for the argument, not the
            // argument itself.
            ConnectionInfo = CloningHelper.DeepClonePublicMembers(connectionInfo);
        }

        private string GetMessage()
        {
            try
            {
                // A null ConnectionInfo throws here and ends in the catch below, which returns the
                // fallback text.
                return "No device could be connected using current ConnectionInfo (" + ConnectionInfo.ToString() + ")";
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the ConnectionNotSupportedError message:(" + ex.Message + ")";
            }
        }
    }
}
