using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Where the name of a channel comes from; written to XML as its number.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eOriginOfNameTypes>))]
    public enum eOriginOfNameTypes
    {
        /// <summary>
        /// Not read yet; hidden in the editor and not written.
        /// </summary>
        [Browsable(false)]
        UNKNOWN = -1,

        /// <summary>
        /// The device's default name.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Given by the user.
        /// </summary>
        User = 1,

        /// <summary>
        /// Taken from the sensor's TEDS.
        /// </summary>
        Teds = 2,
    }
}
