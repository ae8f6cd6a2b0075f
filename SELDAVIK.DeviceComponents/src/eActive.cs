using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// On/off state of a channel or signal; written to XML as its number.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eActive>))]
    public enum eActive
    {
        /// <summary>
        /// Not read yet; hidden in the editor.
        /// </summary>
        [Browsable(false)]
        UNKNOWN = -1,

        INACTIVE = 0,

        ACTIVE = 1,
    }
}
