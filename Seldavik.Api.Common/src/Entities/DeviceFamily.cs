using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// The entry of a device driver. Core/DeviceFamilyPluginManager creates the first concrete
    /// subclass of each driver assembly listed in DeviceDriver.plugins through its public
    /// parameterless constructor and sets its SkillReader.
    /// </summary>
    public abstract class DeviceFamily
    {
        /// <summary>
        /// Name of the family, the same as the FamilyName of its devices.
        /// </summary>
        public abstract string FamilyName { get; }

        /// <summary>
        /// Skill reader of the family; null when none is configured or it could not be created.
        /// </summary>
        public ISkillReader SkillReader { get; set; }

        /// <summary>
        /// Scans for the devices of the family.
        /// </summary>
        /// <returns>The devices found; empty when there are none.</returns>
        public abstract List<Device> Scan();

        /// <summary>
        /// Scans for one device of the family.
        /// </summary>
        /// <param name="id">The id the driver finds its devices by (UUID or name).</param>
        /// <returns>The device, or null when it is not found.</returns>
        public abstract Device ScanForDevice(string id);
    }
}
