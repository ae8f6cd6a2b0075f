using System.Windows.Forms;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Speed modes for Cannel Based or ADC samplerate.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eSampleRateSpeedModes>))]
    public enum eSampleRateSpeedModes
    {
        /// <summary>
        /// Unknown speed mode
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        UNKNOWN = -1,


        /// <summary>
        /// Normal is hidden from the property grid and editors, so only High and Low can be chosen,
        /// though 0 is a valid stored value.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        Normal = 0,

        High,

        Low, 
    }
}
