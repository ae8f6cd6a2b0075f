/*
 * Wavelength value type choices, RELATIVE (0) or ABSOLUTE (1), shown through a localized
 * converter.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    [TypeConverter(typeof(LocalizedEnumConverter<eWavelengthValueTypes>))]
    public enum eWavelengthValueTypes
    {
        RELATIVE = 0,
        ABSOLUTE,
    }
}
