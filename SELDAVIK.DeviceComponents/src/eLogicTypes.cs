using System.Windows.Forms;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// determines logic operation to be performed with res of fkt 1 and 2
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eLogicTypes>))]
    public enum eLogicTypes
    {
        /// <summary>
        /// And operation
        /// </summary>
        AND = 0,

        /// <summary>
        /// Or operation
        /// </summary>
        OR,

        /// <summary>
        /// Xor operation
        /// </summary>
        XOR,

    }
}
