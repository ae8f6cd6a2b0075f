/*
 * Message for a signal whose filter changed, carrying the filters its dependent signals held
 * before the change, stored by the list reference passed in.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class SignalFilterChange : SignalChange
    {
        public SignalFilterChange(string signalId, List<DependentSignalFilter> dependentSignalsOldFilterValue) : base(signalId)
        {
            DependentSignalsOldFilterValue = dependentSignalsOldFilterValue;
        }

        public List<DependentSignalFilter> DependentSignalsOldFilterValue { get; }
    }
}
