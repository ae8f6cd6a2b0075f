using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using DataTransferObjects;
    using Enums;

    /// <summary>
    /// Event data for a filter change on signals: the base keeps the device id, affected signal ids
    /// and reason, and this class adds each signal's previous filter.
    /// </summary>
    public class FiltersEventArgs : SignalsEventArgs
    {
        /// <summary>
        /// Reason has no default here, unlike DeviceEventArgs, so callers must always supply one.
        /// </summary>
        public FiltersEventArgs(string uniqueDeviceID,
                               List<SignalFilterChange> oldFiltersByUniqueSignalIDs,
                               List<string> uniqueSignalIDs, ChangeReason reason)
            : base(uniqueDeviceID, uniqueSignalIDs, reason)
        {
            // Old filter values are kept as SignalFilterChange entries separate from the signal id
            // list, so the two lists need not match in length.
            OldFiltersByUniqueSignalIDs = oldFiltersByUniqueSignalIDs;
        }

        /// <summary>
        /// A list holding the old values and the corresponding
        /// signal ids
        /// </summary>
        public List<SignalFilterChange> OldFiltersByUniqueSignalIDs { get; }
    }
}
