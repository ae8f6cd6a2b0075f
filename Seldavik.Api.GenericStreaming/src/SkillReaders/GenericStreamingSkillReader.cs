using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.GenericStreaming.SkillReaders
{
    /// <summary>
    /// Skills of a GenericStreaming device. Its signals are taken as the stream delivers them and
    /// nothing of them can be set, so the only choice offered is what a signal already has.
    /// </summary>
    public class GenericStreamingSkillReader : ISkillReader
    {
        /// <summary>
        /// Every firmware is supported.
        /// </summary>
        public string MinimumFirmwareVersionSupported
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Needs no configuration, so it is always ready.
        /// </summary>
        public bool Init()
        {
            return true;
        }

        public List<SensorType> GetSupportedSensorTypes(Device device, Channel channel)
        {
            return new List<SensorType>();
        }

        public List<decimal> GetSupportedFilterFrequencies(Device device, Signal signal)
        {
            return new List<decimal>();
        }

        /// <summary>
        /// The sample rate the signal streams with.
        /// </summary>
        public List<decimal> GetSupportedSampleRates(Device device, Signal signal)
        {
            return signal != null && signal.HasSampleRate ? new List<decimal> { signal.SampleRate } : new List<decimal>();
        }

        public List<ScalingType> GetSupportedScalingTypes(Device device, Channel channel)
        {
            return new List<ScalingType>();
        }

        public List<Filter> GetSupportedFilters(Device device, Signal signal)
        {
            return new List<Filter>();
        }

        /// <summary>
        /// The unit the channel streams in.
        /// </summary>
        public List<string> GetSupportedPhysicalUnits(Device device, Channel channel)
        {
            return channel is IUnit unitChannel && !string.IsNullOrEmpty(unitChannel.Unit) ? new List<string> { unitChannel.Unit } : new List<string>();
        }

        public string GetSupportedJackType(Device device, Signal signal)
        {
            return string.Empty;
        }

        public List<int> GetSupportedCanBitRates(Device device)
        {
            return new List<int>();
        }

        public bool SupportsChangingConnectorType(Device device)
        {
            return false;
        }
    }
}
