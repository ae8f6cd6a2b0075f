using System.ComponentModel;
using System.Windows.Forms;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// analog out behaviour mode on any error condition
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eAnalogOutOnErrorMode>))]
    public enum eAnalogOutOnErrorMode
    {
        /// <summary>
        /// at error analog out delivers max value +-10/10V
        /// </summary>
        MaxValue,

        /// <summary>
        /// at error analog out assumes configured fix value
        /// </summary>
        FixValue,

        /// <summary>
        /// at error analog out holds last value
        /// </summary>
        Freeze,
    }
}
