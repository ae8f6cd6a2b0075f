using System;
using System.Globalization;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents a Bessel filter.
    /// </summary>
    [Serializable]
    public class BesselFilter : Filter
    {
        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture with at most two decimals; for example 0.5 becomes "Bessel, 0.5
            // Hz" on every system culture.
            return string.Format("{0}, {1} Hz", "Bessel", Frequency.ToString("0.##", CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
