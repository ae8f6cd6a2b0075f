/*
 * CAN FD protocol choices, shown through a localized enum converter.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDAVIK.DeviceComponents
{
    [TypeConverter(typeof(LocalizedEnumConverter<eCanFDProtocol>))]
    public enum eCanFDProtocol
    {
        /// <summary>
        /// Hidden from property grids; the enum AppendElement overload skips it.
        /// </summary>
        [Browsable(false)]
        UNKNOWN = -1,
        ISO = 0,
        NON_ISO = 1,
    }
}
