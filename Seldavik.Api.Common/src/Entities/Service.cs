using System;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// Type for Service.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Transfer protocol (http, https)
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// Port on the device.
        /// </summary>
        public int Port { get; set; }
    }
}
