/*
 * Reports a sample rate change on a signal, together with the sample rates its dependent signals
 * had before the change.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class SignalSampleRateChange : SignalChange
    {
        public SignalSampleRateChange(string signalId, List<DependentSignalSampleRate> dependentSignalsOldSampleRatesValues) 
            : base(signalId)
        {
            // The list reference is stored as passed, so a null list, or one the caller later
            // changes, shows through the property as it is.
            DependentSignalsOldSampleRatesValues = dependentSignalsOldSampleRatesValues;
        }

        public List<DependentSignalSampleRate> DependentSignalsOldSampleRatesValues { get; }
    }
}
