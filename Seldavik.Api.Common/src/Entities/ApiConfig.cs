using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// Seldavik.Api configuration
    /// </summary>
    internal class ApiConfig
    {
        /// <summary>
        /// Seldavik.Api version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// List of available device drivers
        /// </summary>
        public List<DriverInformation> DeviceDriverInfos { get; set; }
    }
}
