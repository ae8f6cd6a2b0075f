/*
 * Describes a network adapter by name, address, subnet mask and configuration mode, with the
 * services attached to it.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities
{
    public class Adapter
    {
        public Adapter()
        {
            // Services starts empty, so callers can add to it without a null check.
            Services = new List<Service>();
        }

        public string Name { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public Seldavik.Api.Common.Enums.NetworkSettingsConfiguration NetworkConfiguration { get; set; }
        
        public List<Service> Services { get; set; }
    }
}
