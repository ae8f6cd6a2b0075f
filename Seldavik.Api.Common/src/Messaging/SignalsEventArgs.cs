/*
 * Device event arguments naming the signals of one device that an event concerns, with the reason
 * defaulting to Unspecific when omitted.
 */
using Seldavik.Api.Common.Enums;
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    public class SignalsEventArgs : DeviceEventArgs
    {
        public SignalsEventArgs(string uniqueDeviceID, List<string> uniqueSignalIDs, ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            UniqueSignalIDs = uniqueSignalIDs;
        }

        public List<string> UniqueSignalIDs { get; }
    }
}
