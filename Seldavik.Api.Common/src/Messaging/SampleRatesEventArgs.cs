using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using Enums;
    using DataTransferObjects;

    /// <summary>
    /// Event data for a sample rate change: the base keeps the device id, signal ids and reason,
    /// and this class adds previous sample rates as SignalSampleRateChange entries.
    /// </summary>
    public class SampleRatesEventArgs : SignalsEventArgs
    {
        public SampleRatesEventArgs(string uniqueDeviceID, List<SignalSampleRateChange> dependentSignalsOldSampleRates, List<string> uniqueSignalIDs , ChangeReason reason)
            : base(uniqueDeviceID, uniqueSignalIDs, reason)
        {
            // The constructor parameter dependentSignalsOldSampleRates is exposed under the
            // property name OldValueByUniqueSignalIDs, without copying the list.
            OldValueByUniqueSignalIDs = dependentSignalsOldSampleRates;
        }

        /// <summary>
        /// A list holding the old values and the corresponding
        /// signal ids
        /// </summary>
        public List<SignalSampleRateChange> OldValueByUniqueSignalIDs { get; }
    }
}
