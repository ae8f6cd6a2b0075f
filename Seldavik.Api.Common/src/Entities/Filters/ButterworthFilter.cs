using System;
using System.Globalization;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents a Butterworth filter.
    /// </summary>
    [Serializable]
    public class ButterworthFilter : Filter
    {
        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture and "0.##" keep the output stable; for example 1000.004 becomes
            // "Butterworth, 1000 Hz".
            return string.Format("{0}, {1} Hz", "Butterworth", Frequency.ToString("0.##", CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
