using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Logical level of a digital output.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eLogicalStates>))]
    public enum eLogicalStates
    {
        LOG_0 = 0,

        LOG_1 = 1,
    }
}
