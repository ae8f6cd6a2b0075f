using System;
using System.Globalization;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Format providers for text that must read the same on every machine.
    /// </summary>
    public static class IFP
    {
        /// <summary>
        /// Culture-invariant numbers with '.' as decimal point and no group separators.
        /// </summary>
        public static readonly IFormatProvider Point = CultureInfo.InvariantCulture;
    }
}
