using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Scalings;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Represent a signal from AnalogOutChannel
    /// Provides all measured values and the special signal related attributes
    /// </summary>
    public abstract class AnalogOutSignal : Signal, IFilterable
    {
        public AnalogOutSignal()
        {
            // An analog output only drives values and has nothing to acquire.
            IsMeasurable = false;
        }

        /// <summary>
        /// Configured Scaling for the signal
        /// </summary>
        /// <remarks>Default : null</remarks>
        public OutputScaling Scaling { get; set; }

        /// <summary>
        /// Reference to the analog filter associated with the analog output signal.
        /// </summary>
        public Filter SelectedFilter { get; set; }
    }
}
