namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Id of a module status entry.
    /// </summary>
    public enum eModuleStatus : uint
    {
        /// <summary>
        /// Parameter state of a module; its value has bit 0x40 set while parameters are not up to date.
        /// </summary>
        ReadyParam = 0x00000040,
    }
}
