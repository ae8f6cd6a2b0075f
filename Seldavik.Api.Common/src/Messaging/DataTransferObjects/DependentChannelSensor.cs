/*
 * Pairs a dependent channel's identifier with a sensor, as the per-channel entry listed by
 * ChannelSensorValueChange.
 */
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class DependentChannelSensor : ChannelChange
    {
        public DependentChannelSensor(string channelId, Sensor sensor) : base(channelId)
        {
            ChannelSensor = sensor;
        }

        public Sensor ChannelSensor { get; }
    }
}
