/*
 * Busy status of the whole device: every source part is null, so it shares a source only with
 * statuses that have the same original ID and no connector, channel or signal.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class DeviceBusyStatus : DeviceStatus
    {
        public DeviceBusyStatus(int originalId, DeviceBusyValueType value) : base(originalId, null, null, null)
        {
            Value = value;
            StatusType = StatusType.DeviceBusy;
        }
        public DeviceBusyValueType Value { get; internal set; }


        /// <summary>
        /// Equal when the source matches and Value agrees; a status of another type gives false.
        /// </summary>
        public override bool IsEqual(DeviceStatus status)
        {
            if (status.HasSameSource(this))
            {
                var statusCasted = status as DeviceBusyStatus;
                if (statusCasted != null)
                {
                    return (Value == statusCasted.Value);
                }
            }
            return false;
        }
    }
}
