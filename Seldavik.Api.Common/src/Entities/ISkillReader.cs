using System.Collections.Generic;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// Tells which settings the devices of a family support, without asking the device. Each
    /// driver may bring one; DeviceDriver.plugins names it, and DaqEnvironment.GetSkillReader
    /// hands it out by family name.
    /// </summary>
    public interface ISkillReader
    {
        /// <summary>
        /// Lowest firmware version the family supports.
        /// </summary>
        string MinimumFirmwareVersionSupported { get; }

        /// <summary>
        /// Reads the skills; false when they could not be read.
        /// </summary>
        bool Init();

        List<SensorType> GetSupportedSensorTypes(Device device, Channel channel);

        List<decimal> GetSupportedFilterFrequencies(Device device, Signal signal);

        List<decimal> GetSupportedSampleRates(Device device, Signal signal);

        List<ScalingType> GetSupportedScalingTypes(Device device, Channel channel);

        List<Filter> GetSupportedFilters(Device device, Signal signal);

        List<string> GetSupportedPhysicalUnits(Device device, Channel channel);

        string GetSupportedJackType(Device device, Signal signal);

        List<int> GetSupportedCanBitRates(Device device);

        bool SupportsChangingConnectorType(Device device);
    }
}
