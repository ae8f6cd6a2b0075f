/*
 * Device event arguments for one firmware update status report: progress values are plain strings,
 * and two flags mark whether the update process has finished and whether the device is rebooting.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Messaging
{
    public class FirmwareUpdateStatusEventArgs : DeviceEventArgs
    {
        /// <summary>
        /// Passes the device identifier and the reason, which defaults to Unspecific, to the base
        /// class; every other argument is stored unchanged, with no parsing or null checks.
        /// </summary>
        public FirmwareUpdateStatusEventArgs(string overallProgress, string taskName, string uniqueDeviceID,
            string deviceName, string error, string taskProgress, bool updateProcessFinished, bool rebooting, ChangeReason reason= ChangeReason.Unspecific) : base(uniqueDeviceID, reason)
        {
            OverallProgress = overallProgress;
            TaskName = taskName;
            DeviceName = deviceName;
            Error = error;
            TaskProgress = taskProgress;
            UpdateProcessFinished = updateProcessFinished;
            Rebooting = rebooting;
        }

        public string OverallProgress { get; private set; }
        public string TaskName { get; private set; }
        public string DeviceName { get; private set; }
        public string Error { get; private set; }
        public string TaskProgress { get; private set; }
        public bool UpdateProcessFinished { get; private set; }
        public bool Rebooting { get; private set; }
    }
}
