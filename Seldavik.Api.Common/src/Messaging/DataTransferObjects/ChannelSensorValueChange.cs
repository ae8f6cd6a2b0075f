/*
 * Message for a channel whose sensor value changed, carrying the sensors that its dependent
 * channels held before the change, stored by the list reference passed in.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class ChannelSensorValueChange : ChannelChange
    {
        public ChannelSensorValueChange(string channelId, List<DependentChannelSensor> dependentChannelsOldSensors) : base(channelId)
        {
            OldSensorsOfDependentChannels = dependentChannelsOldSensors;
        }

        public List<DependentChannelSensor> OldSensorsOfDependentChannels { get; }
    }
}
