/*
 * Time source that uses PTP; it holds the delay mechanism and transport mode given at
 * construction. Both stay settable, and TimeSource.ToString prints them.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.TimeSources
{
    /// <summary>
    /// Type for time source
    /// </summary>
    public class PtpTimeSource : TimeSource
    {
        public PtpTimeSource(DelayMechanism delayMechanism, TransportMode transportMode)
        {
            DelayMechanism = delayMechanism;
            TransportMode = transportMode;
        }
        public DelayMechanism DelayMechanism { get; set; }

        public TransportMode TransportMode { get; set; }
    }
}
