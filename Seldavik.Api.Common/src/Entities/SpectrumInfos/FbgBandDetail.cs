/*
 * Describes one detected FBG band; the constructor zeroes the numbers and creates a
 * DetectionRange, so that property is not null after construction.
 */
namespace Seldavik.Api.Common.Entities.SpectrumInfos
{
	public class FbgBandDetail
	{
		public FbgBandDetail()
		{
			PositionIndex = 0;
			DetectionRange = new DetectionRange();
			ReferenceWavelength = 0;
			Amplitude = 0;
		}
		public int PositionIndex { get; set; }
		public DetectionRange DetectionRange { get; set; }
		public double ReferenceWavelength { get; set; }
		public double Amplitude { get; set; }
	}
}
