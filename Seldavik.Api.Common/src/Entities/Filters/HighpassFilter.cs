using System;
using System.Globalization;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents a highpass filter.
    /// </summary>
    [Serializable]
    public class HighpassFilter : Filter
    {
        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture with at most two decimals; for example 0.125 becomes "Highpass,
            // 0.13 Hz".
            return string.Format("{0}, {1} Hz", "Highpass", Frequency.ToString("0.##", CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
