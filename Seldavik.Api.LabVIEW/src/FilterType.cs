using System;

namespace Seldavik.Api.LabVIEW
{
    /// <summary>
    /// Enum representing the filter types available for
    /// analog input channels.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Use the filter setting defined at the device.
        /// </summary>
        PresentFilter = 0x00,

        /// <summary>
        /// Automatically calculated based on the sample rate.
        /// This is a digital halfwave filter with 3dB cut-off 
        /// frequency at half of the present sample rate for 
        /// conventional devices. An automatically calculated
        /// conditioned cutoff frequency is used in 
        /// MX1615B/MX1601B/ML801B and GEN3t+GN613B.
        /// </summary>
        AutoFilter = 0x01,

        /// <summary>
        /// Digital bessel filter
        /// </summary>
        BesselFilter = 0x02,

        /// <summary>
        /// Digital butterworth filter
        /// </summary>
        ButterworthFilter = 0x03,

        /// <summary>
        /// Digital highpass filter
        /// </summary>
        HighpassFilter = 0x04,

        /// <summary>
        /// Digital linear phase filter
        /// </summary>
        LinearPhaseFilter = 0x05,

        /// <summary>
        /// No low pass filter at all; cutoff-frequency always
        /// equal to Nyquist frequency
        /// </summary>
        NoFilter = 0x06
    }
}
