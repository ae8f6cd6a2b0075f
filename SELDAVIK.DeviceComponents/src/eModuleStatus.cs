namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Id of a module status entry.
    /// </summary>
    public enum eModuleStatus : uint
    {
        /// <summary>
        /// Status bits of a connector (one entry per connector); its value has bit 0x40 set while the
        /// connector's parameters are not up to date.
        /// </summary>
        ReadyParam = 0x00008000,
    }
}
