/*
 * Holds a wavelength window as a low and a high bound.
 */
namespace Seldavik.Api.Common.Entities
{
    public class DetectionRange
    {
        public double WavelengthLow { get; set; }
        public double WavelengthHigh { get; set; }
    }
}
