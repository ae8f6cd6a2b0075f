/*
 * Overload detection modes for a localized converter; ChannelInvalid is 0, SensorOverload is 2.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    [TypeConverter(typeof(LocalizedEnumConverter<eOverloadDetectionMode>))]
    public enum eOverloadDetectionMode
    {
        /// <summary>
        /// Hidden from designers and code completion; the enum AppendElement overload skips it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        UNKNOWN = -1,

        ChannelInvalid,

        SensorInvalid,

        SensorOverload,
    }
}
