/*
 * Message reporting whether a device is busy; the device identifier is fixed, while IsBusy can be
 * reassigned after construction.
 */
namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class DeviceBusyStateChange
    {
        public DeviceBusyStateChange(string deviceId, bool isBusy)
        {
            DeviceUniqueId = deviceId;
            IsBusy = isBusy;
        }

        public string DeviceUniqueId { get; }

        public bool IsBusy { get; set; }

    }
}
