/*
 * Groups a Threshold and BandWidth with the detected bands; DetectedBands starts as an empty list
 * rather than null.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities.SpectrumInfos
{
	public class FbgBandsDetectionResult
	{
		public FbgBandsDetectionResult()
		{
			Threshold = 0;
			BandWidth = 0;
			DetectedBands = new List<FbgBandDetail>();
		}
		public double Threshold { get; set; }
		public double BandWidth { get; set; }
		public List<FbgBandDetail> DetectedBands { get; set; }
	}
}
