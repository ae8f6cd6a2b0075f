using System;
using System.Globalization;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents a linear phase filter.
    /// </summary>
    [Serializable]
    public class LinearPhaseFilter : Filter
    {
        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture and "0.##" give a culture-independent string; for example 50
            // becomes "LinearPhase, 50 Hz" without trailing zeros.
            return string.Format("{0}, {1} Hz", "LinearPhase", Frequency.ToString("0.##", CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
