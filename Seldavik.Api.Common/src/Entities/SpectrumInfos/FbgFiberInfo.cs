/*
 * Holds a minimum band width and a minimum band gap for a fiber.
 */
namespace Seldavik.Api.Common.Entities.SpectrumInfos
{
    public class FbgFiberInfo
    {
        public double MinBandWidth { get; set; }
        public double MinBandGap { get; set; }
    }
}
