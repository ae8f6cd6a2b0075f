using System;

namespace Seldavik.Api.Common.Entities.Filters
{
    /// <summary>
    /// Base type for filters
    /// </summary>
    [Serializable]
    public abstract class Filter
    {
        /// <summary>
        /// Cut-Off Frequency in Hz
        /// </summary>
        public decimal Frequency { get; set; }
    }
}
