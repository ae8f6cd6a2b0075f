/*
 * Pairs a dependent signal's identifier with a filter, as the per-signal entry listed by
 * SignalFilterChange.
 */
using Seldavik.Api.Common.Entities.Filters;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class DependentSignalFilter : SignalChange
    {
        public DependentSignalFilter(string signalId, Filter signalFilter) : base(signalId)
        {
            Filter = signalFilter;
        }

        public Filter Filter { get; }
    }
}
