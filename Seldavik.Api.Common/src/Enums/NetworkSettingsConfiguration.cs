namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// How a network adapter gets its IP address.
    /// </summary>
    public enum NetworkSettingsConfiguration
    {
        /// <summary>
        /// A fixed address; DHCP hands the address out.
        /// </summary>
        Static = 0, DynamicHostConfigurationProtocol = 1
    }
}
