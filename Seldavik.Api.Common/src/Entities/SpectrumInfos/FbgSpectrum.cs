using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.SpectrumInfos
{
	/// <summary>
	/// Stores spectrum values for Peak or Fiber spectra of a single signal. The structure is the same for all spectra types, but the FBG type may vary.
	/// Spectra can only be retrieved by a subset (1 to 4) of signals in a single channel at a time. It is not possible to retrieve spectra for all signals in a device.
	/// </summary>
	public class FbgSpectrum
	{
		/// <summary>
		/// Defaults to an empty Fiber spectrum; with no amplitudes, Start and Delta describe no
		/// points.
		/// </summary>
		public FbgSpectrum()
		{
			SpectrumType = FbgSpectrumType.Fiber;
			Amplitudes = new double[0];
			Start = 0;
			Delta = 0;
		}

		/// <summary>
		/// Wavelength of point i is Start + i * Delta; for example Start 1500, Delta 0.5 and 3
		/// amplitudes cover 1500, 1500.5 and 1501 nm.
		/// </summary>
		public FbgSpectrumType SpectrumType { get; set; }
		/// <summary>
		/// Wavelength of first spectral value. [nm]
		/// </summary>
		public double Start { get; set; }
		/// <summary>
		/// Wavelength distance between two adjacent spectral values. [nm]
		/// </summary>
		public double Delta { get; set; }
		/// <summary>
		/// Array of amplitudes, starting with first value at wavelength Start and ending with last value at wavelength [Start + (numberOfValues-1) * Delta]
		/// </summary>
		public double[] Amplitudes { get; set; }
	}
}
