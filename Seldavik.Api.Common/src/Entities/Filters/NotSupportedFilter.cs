using System;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Used when a Type is read from a device which is not supported by the api.
    /// </summary>
    [Serializable]
    public class NotSupportedFilter : Filter
    {
        /// <summary>
        /// Initializes a new instance of the NotSupportedFilter class.
        /// </summary>
        public NotSupportedFilter()
        {
            // The frequency is set to zero because an unknown filter carries no usable cut-off;
            // ToString ignores it and returns a fixed text.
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
            return "Not supported";
        }
    }
}
