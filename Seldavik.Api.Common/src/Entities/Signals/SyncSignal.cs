using Seldavik.Api.Common.Entities.Filters;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Represent a signal that has been synchronously (e.g. measurement signals from AnalogInChannels
    /// or bridge signals from FBG sensors). 
    /// </summary>
    /// <remarks>
    /// Provides the "standard" filter used for situations when no filter is explicitly configured.
    /// </remarks>
    public abstract class SyncSignal : Signal, IFilterable
    {
        /// <summary>
        /// Reference to the filter configured in the signal, used if <code>UseAutoFilter</code> is set
        /// to false.
        /// </summary>
        /// <example>
        /// A bridge signal could have no filter configured explicitely, but <code>UseAutoFilter</code> can be
        /// set to true for automatically choosing the "standard" filter from the SensorDB-Sensor, 
        /// i.e. the <code>Filter</code> is ignored.
        /// </example>
        public Filter SelectedFilter { get; set; }

        /// <summary>
        /// Indicates whether the "standard" filter should be used for FBG signals processing instead of the
        /// signal's local filter.
        /// </summary>
        public bool UseAutoFilter { get; set; }
    }
}
