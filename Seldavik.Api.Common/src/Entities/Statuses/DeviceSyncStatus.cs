/*
 * Status carrying a device's sync state, typed StatusType.DeviceInSync whatever its Value,
 * including NotInSync.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class DeviceSyncStatus : DeviceStatus
    {
        public DeviceSyncStatus(int originalId, DeviceSyncValueType value) 
            : base(originalId)
        {
            this.Value = value;
            this.StatusType = StatusType.DeviceInSync;
        }

        public DeviceSyncValueType Value { get; internal set; }

        /// <summary>
        /// Equal only for another DeviceSyncStatus that passes HasSameSource and holds the same
        /// Value.
        /// </summary>
        public override bool IsEqual(DeviceStatus status)
        {
            if (this.HasSameSource(status))
            {
                if (status is DeviceSyncStatus networkStatus)
                {
                    return this.Value == networkStatus.Value;
                }
            }

            return false;
        }
    }
}
