using System;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Represents the absence of a filter.
    /// </summary>
    [Serializable]
    public class NoFilter : Filter
    {
        /// <summary>
        /// Initializes a new instance of the NoFilter class.
        /// </summary>
        public NoFilter()
        {
            // The frequency is zero because no filter means no cut-off; ToString returns "None"
            // regardless of this value.
            Frequency = decimal.Zero;
        }

        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        /// <returns>
        /// A System.String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return "None";
        }
    }
}
