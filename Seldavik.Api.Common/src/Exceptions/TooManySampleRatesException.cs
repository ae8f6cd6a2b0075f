namespace Seldavik.Api.Common.Exceptions
{
    /// <summary>
    ///   Thrown if a new device is added to an aggregated device but the
    ///   total count of available sample rates is too big.
    /// </summary>
    public class TooManySampleRatesException : CommonAPIException
    {
        public TooManySampleRatesException()
        {
        }

        public TooManySampleRatesException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Only this overload fills the four properties; the other constructors leave the strings
        /// null and the limit zero.
        /// </summary>
        public TooManySampleRatesException(string message, string familyName, string uniqueId, string deviceName,
            int maxSupportedSampleRates)
            : base(message)
        {
            DeviceFamily = familyName;
            DeviceUniqueId = uniqueId;
            DeviceName = deviceName;
            MaxSupprtedSampleRates = maxSupportedSampleRates;

        }

        public string DeviceFamily { get; set; }

        public string DeviceUniqueId { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// Set from the maxSupportedSampleRates argument; the property name is spelled this way, so
        /// callers must use it as written.
        /// </summary>
        public int MaxSupprtedSampleRates { get; set; }
    }
}
