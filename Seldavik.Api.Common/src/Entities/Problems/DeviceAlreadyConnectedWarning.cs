/*
 * Warning for a device that is already connected, always tied to the whole device with
 * SettingType.Device and no property name.
 */
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Utils;
using Seldavik.Api.Utils.Attributes;
using System;
using System.ComponentModel;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class DeviceAlreadyConnectedWarning : Warning
    {
        /// <summary>
        /// Only the device can be given; no connector, channel, signal or sensor overload exists.
        /// </summary>
        public DeviceAlreadyConnectedWarning(Device device) : base(device, SettingType.Device, null)
        {
        }

        private string GetMessage()
        {
            try
            {
                return string.Format("The device is already connected {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the Error message:(" + ex.Message + ")";
            }
        }
    }
}
