using System;
using System.Globalization;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents a Butterworth FIR filter.
    /// </summary>
    [Serializable]
    public class ButterworthFirFilter : Filter
    {
        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture and "0.##" keep a dot separator and at most two decimals; for
            // example 12.345 becomes "Butterworth FIR, 12.35 Hz".
            return string.Format("{0}, {1} Hz", "Butterworth FIR", Frequency.ToString("0.##", CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
